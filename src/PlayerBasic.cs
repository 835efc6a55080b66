/*
 * Moves whichever golem is controlled, chosen through the static
 * CameraController.switch_character_ and SwapController.duality flags. For the first 8 seconds
 * both golems stay inactive. After that they are enabled, the cinematic objects are destroyed, and
 * each frame sets the active Rigidbody, speed, jump force and grounded state for the chosen golem.
 * Update reads input, sets drag and applies jumps, while FixedUpdate applies the movement force.
 * Both golems are pinned to z = 0 every frame. AnimController reads Gromm, Sylvi,
 * horizontal_movement_ and is_grounded_.
 */
using UnityEngine;
using System;

public class PlayerBasic : MonoBehaviour
{
    [Header("Movement Settings")]
    public float ground_drag_ = 6f;
    public float air_drag_ = 3f;
    public float move_speed_;
    public float player_height_;
    public float air_speed_ = 0.1f;
    public float horizontal_movement_;
    public float vertical_movement_;
    public float sprint_clock_;
    public float sprint_time_;
    public bool exhaustion_;
    public bool sprint_;
    public float sprint_speed_;
    [Range(0f, 1f)]
    public float recovery_rate_;
    Vector3 move_direction_;
    public DeadController dc_;
    public Transform big_golem_transform_, little_golem_transform_;
    public GameObject big_golem_go_, little_golem_go_, cinemtic_golem_go_, cinemtic_big_golem_go_;
    public Rigidbody big_golem_rigidbody_, little_golem_rigidbody_;

    /// <summary>
    /// Rigidbody that receives drag, movement and jump forces; Update switches it between the two
    /// golem bodies.
    /// </summary>
    Rigidbody rb_;

    [Header("Jump Settings")]
    public bool is_grounded_;
    public float jump_force_;
    [SerializeField] KeyCode jumpKey;
    [SerializeField] KeyCode sprintKey;

     [Header("Character On")]
     
    public bool Gromm = true;
    public GameObject deadMenuUI;
    public bool Sylvi, Both;
    /// <summary>
    /// Seconds left before the golems are enabled; this matches CameraController's 8 s fixed-camera
    /// period.
    /// </summary>
    float time_left_cinematic_ = 8;

    // Start is called before the first frame update
    void Start()
    {
        // The big golem starts as the controlled body, so rb_ is set before the first Update.
        rb_ = big_golem_rigidbody_;
        rb_.freezeRotation = true;

        exhaustion_ = false;

        dc_.respawn();

        big_golem_go_.SetActive(false);
        little_golem_go_.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

        time_left_cinematic_ -= Time.deltaTime;

        // This stays true every frame after expiry, so the golems are re-activated each frame.
        if (time_left_cinematic_ <= 0){
        big_golem_go_.SetActive(true);
        little_golem_go_.SetActive(true);
        Destroy(cinemtic_golem_go_);
        Destroy(cinemtic_big_golem_go_);
        }

        // Rigidbody and Ground Settings
        if (CameraController.switch_character_ && time_left_cinematic_ <= 0) {
            rb_ = big_golem_rigidbody_;
            move_speed_ = 50;
            player_height_ = 5f;
            jump_force_ = 15;
            // For the big golem, the ray reaches only 0.1 units below its position.
            is_grounded_ = Physics.Raycast(big_golem_transform_.position, Vector3.down, 0.1f);
            Gromm = true;
            Sylvi = false;
        } 

        // When duality is on and switch_character_ is false, neither branch runs and the previous
        // frame's settings stay.
        if (!CameraController.switch_character_ && !SwapController.duality && time_left_cinematic_ <= 0) {
            Gromm = false;
            Sylvi = true;
            rb_ = little_golem_rigidbody_;
            move_speed_ = 80;
            player_height_ = 1f;
            jump_force_ = 28;
            big_golem_rigidbody_.constraints = RigidbodyConstraints.FreezeRotationX;
            big_golem_rigidbody_.constraints = RigidbodyConstraints.FreezeRotation;

            // The ray length is player_height_ * 0.5 + 0.9, which gives 1 * 0.5 + 0.9 = 1.4 units
            // below the little golem.
            if (Physics.Raycast(little_golem_transform_.position, Vector3.down, player_height_ * 0.5f + 0.9f)) {
                is_grounded_ = true;
            } else {
                is_grounded_ = false;
            }

            // switch_character_ is already false inside this branch. Without Both, Sylvi stays
            // selected; with Both, the flags go to Gromm.
            if (!Both){
            if (CameraController.switch_character_) {
                Gromm = true;
                Sylvi = false;
            }else{
                Gromm = false;
                Sylvi = true;
            }
            }else{
                Gromm = true;
                Sylvi = false;
            }

        }


        // Input is skipped while timeScale is 0, so the last horizontal value and direction are
        // kept.
        if (Time.timeScale != 0){
        getInput();
        }
        dragControl();

        // Both blocks jumping, and is_grounded_ comes from this frame's raycast.
        if (Input.GetKeyDown(jumpKey) && is_grounded_ && !Both)
        {
            jump();
        }
         // Zeroing z keeps both golems on one plane, whatever forces pushed them.
         big_golem_transform_.position = new Vector3(big_golem_transform_.position.x, big_golem_transform_.position.y, 0);
        little_golem_transform_.position = new Vector3(little_golem_transform_.position.x, little_golem_transform_.position.y, 0);
    }

    private void dragControl()
    {
        // Drag goes on whichever body rb_ currently names; the other golem keeps its last drag.
        if (is_grounded_)
        {
            rb_.drag = ground_drag_;
        }
        else
        {
            rb_.drag = air_drag_;
        }
    }

    private void getInput()
    {
        horizontal_movement_ = Input.GetAxisRaw("Horizontal");

        // The direction follows this object's right axis, not a world axis.
        move_direction_ = transform.right * horizontal_movement_;
    }

    /// <summary>
    /// Acceleration mode ignores mass. normalized gives length 1, or zero when there is no input.
    /// Airborne force is scaled by air_speed_, for example 50 * 0.1 = 5 for the big golem.
    /// </summary>
    public void navigation()
    {

        if (!sprint_)
        {
            if (is_grounded_)
            {
                rb_.AddForce(move_direction_.normalized * move_speed_, ForceMode.Acceleration);
            } else{
            rb_.AddForce(move_direction_.normalized * move_speed_ * air_speed_, ForceMode.Acceleration);
        }
        }

        if (sprint_)
        {
            if (is_grounded_)
            {
                rb_.AddForce(move_direction_.normalized * sprint_speed_, ForceMode.Acceleration);
            } else {
                rb_.AddForce(move_direction_.normalized * sprint_speed_ * air_speed_, ForceMode.Acceleration);
            } 
        }
    }

    private void FixedUpdate()
    {
        navigation();
    }

    private void jump()
    {
        // Impulse along this object's up axis, with jump_force_ 15 for the big golem and 28 for
        // the little one.
        rb_.AddForce(transform.up * jump_force_ , ForceMode.Impulse);
    }

}
