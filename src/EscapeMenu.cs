/*
 * Pause menu button handlers. Resume unloads the additively loaded scene 3 and re-locks the
 * cursor. Both resume and return clear OpenMenu.counter_ and set GameManager.fixTime so OpenMenu
 * restores the time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EscapeMenu : MonoBehaviour
{
    public GameObject optionsMenu_;

    public void ResumeGame()
    {
        SceneManager.UnloadSceneAsync(3);
        OpenMenu.counter_ = 0;
        GameManager.fixTime = true;
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void ReturnToMainMenu()
    {
        SceneManager.LoadScene(0);
        OpenMenu.counter_ = 0;
        GameManager.fixTime = true;
    }

    public void OptionsMenu()
    {
        gameObject.SetActive(false);
        optionsMenu_.SetActive(true);
    }
}
