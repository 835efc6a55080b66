/*
 * Moves and aims the camera between the big and little golem transforms. For the first 8 seconds,
 * Update pins the camera to a fixed position. After that, the q key or SwapController's static
 * flags choose a follow target by setting camera_target_, look_at_camera_ and move_cam_.
 * FixedUpdate aims at that transform and eases toward it after a 1.2 s delay. It also writes
 * switch_character_, which PlayerBasic reads to pick the controlled golem.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    float lerp_time_ = 0.015f;
    public Transform big_golem_, little_golem_;
    Transform look_at_camera_;
    Vector3 camera_target_;
    /// <summary>
    /// Static and shared. It is true while the big golem is followed (move_cam_ 1) and false for
    /// the little golem (move_cam_ 2), and FixedUpdate rewrites it every step from move_cam_.
    /// </summary>
    public static bool switch_character_;
    public PlayerRotation Ply_rotation_;

     /// <summary>
     /// Delay before the follow lerp starts after a target change; each switch resets it to 1.2 s.
     /// </summary>
     float till_big_golem_move_ = 1.2f;
     float till_little_golem_move_ = 1.2f;

    // Start is called before the first frame update
    void Start()
    {
        Ply_rotation_ = FindObjectOfType<PlayerRotation>();
        camera_target_ = new Vector3(big_golem_.position.x, big_golem_.position.y + 10, big_golem_. position.z - 15);
        move_cam_ = 1;
        switch_character_ = true;
        transform.Rotate(transform.rotation.x + 20, transform.rotation.y, transform.rotation.z);

    }

     float time_left_cinematic_camera_ = 8;
    public int move_cam_;
    // Update is called once per frame
    void Update()
    {
        // While this is positive, the fixed position overwrites wherever FixedUpdate moved the
        // camera.
        time_left_cinematic_camera_ -= Time.deltaTime;
        if (time_left_cinematic_camera_ > 0){
            transform.position = new Vector3(-25.68f, 4.69f, -21.65f);
        }
        // This activate the Golem_Solo follow, when setted, only the player one is follow //
        if (Input.GetKeyDown("q") && !switch_character_ && !SwapController.duality && time_left_cinematic_camera_ <= 0) {
            camera_target_ = new Vector3(big_golem_.position.x, big_golem_.position.y + 8, big_golem_.position.z - 15);
            look_at_camera_ = big_golem_;
            move_cam_ = 1;
            till_big_golem_move_ = 1.2f;
        }

        // When setted, only the player two (little golem) is follow //
        if (Input.GetKeyDown("q") && switch_character_ && !SwapController.duality && time_left_cinematic_camera_ <= 0) { 
            // switch_character_ only changes in FixedUpdate, so at most one of the two q branches
            // fires in a frame.
            camera_target_ = new Vector3(little_golem_.position.x, little_golem_.position.y + 8, little_golem_. position.z - 15);
            look_at_camera_ = little_golem_;
            move_cam_ = 2;
            till_little_golem_move_ = 1.2f;
        }


        // This activate the camera Golem_Montado, when setted, the camera only follow the player one (big golem)
        if (SwapController.duality && !switch_character_) {
            camera_target_ = new Vector3(big_golem_.position.x, big_golem_.position.y + 8, big_golem_. position.z - 15);
            look_at_camera_ = big_golem_;
            move_cam_ = 1;
            till_big_golem_move_ = 1.2f;
        }


         // switch_camera_ is a one-shot request set by SwapController on separation. Clearing it
         // here makes the refocus happen once.
         if (SwapController.switch_camera_){
            camera_target_ = new Vector3(little_golem_.position.x, little_golem_.position.y + 8, little_golem_.position.z - 15);
            look_at_camera_ = little_golem_;
            move_cam_ = 2;
            till_little_golem_move_ = 1.2f;
            SwapController.switch_camera_ = false;
        }
    }

    private void FixedUpdate()
    {
        transform.LookAt(look_at_camera_);

        if (move_cam_ == 1) {
            till_big_golem_move_ -= Time.deltaTime;
            if (till_big_golem_move_ <= 0){
                // A factor of 0.125 per physics step closes an eighth of the remaining gap each
                // step.
                transform.position = Vector3.Lerp(transform.position, new Vector3(big_golem_.position.x, big_golem_.position.y + 7, big_golem_.position.z - 15), 0.125f);
            }
        switch_character_ = true;
    }

    if (move_cam_ == 2) {
            till_little_golem_move_ -= Time.deltaTime; 
            if (till_little_golem_move_ <= 0){
                transform.position = Vector3.Lerp(transform.position, new Vector3(little_golem_.position.x, little_golem_.position.y + 7, little_golem_.position.z - 15), 0.125f);
            }
        switch_character_ = false;
    }

    // This lerp runs every step whatever move_cam_ is. The camera therefore blends between the
    // live follow point (y + 7) and camera_target_ (y + 8), which holds the position recorded when
    // the target was last set.
    transform.position = Vector3.Lerp(transform.position, camera_target_, lerp_time_);
    }
}
