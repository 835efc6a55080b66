/*
 * Tracks whether a Player-tagged and a PlayerBig-tagged collider are inside this trigger, and
 * loads scene 0 on the first frame both are. Exit events clear the flags, so both must be inside
 * at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinController : MonoBehaviour
{
   bool sylvi_placed;
   bool gromm_placed;
    void OnTriggerEnter(Collider other){
        if (other.gameObject.CompareTag("Player")){
            sylvi_placed = true;
        }

        if (other.gameObject.CompareTag("PlayerBig")){
            gromm_placed = true;
        }
    }

    void OnTriggerExit(Collider other){
        if (other.gameObject.CompareTag("Player")){
            sylvi_placed = false;
        }

        if (other.gameObject.CompareTag("PlayerBig")){
            gromm_placed = false;
        }
    }



    void Update(){
        if (gromm_placed && sylvi_placed){
            SceneManager.LoadScene(0);
        }
    }
}
