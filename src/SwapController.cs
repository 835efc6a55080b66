/*
 * Switches between separate and mounted golem models through the static duality flag. A
 * Player-tagged collider entering the trigger sets duality while the camera follows the little
 * golem, and leaving clears it. With duality on, Update shows GolemMontado and hides GolemSolo and
 * Sylvie. Space then calls Separate, which places Sylvie at Ptracking, launches her upward and
 * requests a camera switch.
 */
using UnityEngine;

public class SwapController : MonoBehaviour
{
    public GameObject GolemSolo, Sylvie, GolemMontado, Ptracking, Necktracking;
    public static bool duality;
    public Rigidbody SylvieRigid;
    public static bool switch_camera_;

    CameraController cm_;
    public float lil_jump_force_;

    // Start is called before the first frame update
    void Start()
    {
        cm_ = FindObjectOfType<CameraController>();
        duality = false;
        lil_jump_force_ = 25;

        GolemSolo.SetActive(true);
        GolemMontado.SetActive(false);
        Sylvie.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Space) && duality) {
            Separate();
            switch_camera_ = true;
        }


    if (duality == true) {
            // This runs only while duality is still on, so the request set by Separate earlier in
            // the same frame survives.
            switch_camera_ = false;
            GolemSolo.SetActive(false);
            GolemMontado.SetActive(true);

            Sylvie.SetActive(false);
        }
    else {
            GolemSolo.SetActive(true);
            GolemMontado.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "Player" && cm_.move_cam_ == 2){
            duality = true;
        }
    }

    private void OnTriggerExit(Collider col) {
        if (col.gameObject.tag == "Player"){
            duality = false;
        }
    }

    private void Separate() {
        duality = false;
        Sylvie.SetActive(true);
        Sylvie.transform.position = Ptracking.transform.position;
        SylvieRigid.AddForce(transform.up * lil_jump_force_, ForceMode.Impulse);
    }


}
