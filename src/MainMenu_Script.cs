using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu_Script : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Frees the cursor that ResumeGame locked.
        Cursor.lockState = CursorLockMode.None;
    }

    public void PlayGame()
    {
        // Scene 2 is the game level.
        SceneManager.LoadScene(2);
    }

    public void CloseGame(){
        Application.Quit();
    }
}
