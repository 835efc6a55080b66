/*
 * On Escape outside build index 0, opens the pause menu by loading scene 3 additively, freezing
 * time and freeing the cursor. counter_ blocks reopening until EscapeMenu resets it to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenMenu : MonoBehaviour
{
    public static int counter_ = 0;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && counter_ == 0)
        {
            if (SceneManager.GetActiveScene().buildIndex != 0)
            {
                counter_ = 1;
           
                SceneManager.LoadScene(3, LoadSceneMode.Additive);
                Time.timeScale = 0;
                Cursor.lockState = CursorLockMode.None;

            }
        }

        // fixTime is a one-shot request that is consumed here, so time can be frozen again later.
        if (GameManager.fixTime)
        {
            Time.timeScale = 1;
            GameManager.fixTime = false;
        }
    }
}
