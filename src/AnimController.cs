/*
 * Drives Animator bool parameters for the Gromm, Sylvie and combined models from the movement
 * state in PlayerBasic. Each Update first runs the two status methods. They turn PlayerBasic's
 * control flags, horizontal input and grounded flag into idle, walk, jump and second-idle flags,
 * each character with its own clock. Update then copies those flags into the Animators. The
 * combined model gets only Gromm's flags, and only while SwapController.duality is set. Start must
 * have fetched the three Animators and PlayerBasic before the first Update.
 */
using UnityEngine;

public class AnimController : MonoBehaviour
{
    public GameObject Sylvie;
    public GameObject Gromm;
    public GameObject GrommAndSylvie;
    Animator Anim;
    Animator SAnim;
    Animator GAnim;
    Animator GandSAnim;
    public PlayerBasic player_;

    [Header("Gromm")]
    public bool idle_gromm;
    public bool idle_gromm2;
    public bool walking_gromm;
    public bool jumping_gromm;
    public float timer_gromm_idle;
    /// <summary>
    /// Seconds added up while Gromm stands idle or is not the controlled character. Compared with
    /// timer_gromm_idle to raise idle_gromm2.
    /// </summary>
    float gromm_clock;

    [Header("Sylvi")]
    public bool idle_sylvi;
    public bool idle_sylvi2;
    public bool walking_sylvi;
    public bool jumping_sylvi;
    public float timer_sylvi_idle;
    float sylvi_clock;

    /// <summary>
    /// One of the branches always applies, so each call leaves a single state flag set. The
    /// exception is a controlled Gromm whose idle timer fires, where idle_gromm stays true
    /// alongside idle_gromm2. Walking and jumping do not reset the clock, so idle time adds up
    /// across separate idle spells.
    /// </summary>
    public void statusControlGromm()
    {
        if (player_.Gromm)
        {
            if (player_.horizontal_movement_ == 0 && player_.is_grounded_)
            {
                idle_gromm = true;
                gromm_clock += Time.deltaTime;
                walking_gromm = false;
                jumping_gromm = false;
                idle_gromm2 = false;
                // While controlled, idle2 lasts one frame because the clock resets as soon as it
                // passes the limit. For example, with timer_gromm_idle 5 the flag is true on the
                // first frame past 5 s of idle time and false on the next.
                if (gromm_clock > timer_gromm_idle)
                {
                    idle_gromm2 = true;
                    gromm_clock = 0;
                }
            }
            else if (!player_.is_grounded_)
            {
                idle_gromm = false;
                jumping_gromm = true;
                walking_gromm = false;
                idle_gromm2 = false;
            }
            else if (player_.horizontal_movement_ != 0)
            {
                idle_gromm = false;
                jumping_gromm = false;
                walking_gromm = true;
                idle_gromm2 = false;
            }
        }
        else
        {
            // When Gromm is not the controlled character it always plays idle, then cycles into
            // idle2 for a window before the clock restarts.
            gromm_clock += Time.deltaTime;
            walking_gromm = false;
            jumping_gromm = false;
            idle_gromm = true;
            idle_gromm2 = false;
            if (gromm_clock > timer_gromm_idle)
            {
                idle_gromm2 = true;
                idle_gromm = false;
                // The idle2 window is 3.5 s. With timer_gromm_idle 5, frames from 5 s up to 8.5 s
                // show idle2, and then the clock restarts at zero.
                if (gromm_clock > timer_gromm_idle + 3.5f)
                {
                    gromm_clock = 0;
                }
            }
        }
    }

    public void statusControlSylvi()
    {
        if (player_.Sylvi)
        {
            if (player_.horizontal_movement_ == 0 && player_.is_grounded_)
            {
                idle_sylvi = true;
                sylvi_clock += Time.deltaTime;
                walking_sylvi = false;
                jumping_sylvi = false;
                idle_sylvi2 = false;
                if (sylvi_clock > timer_sylvi_idle)
                {
                    idle_sylvi2 = true;
                    sylvi_clock = 0;
                }
            }
            else if (!player_.is_grounded_)
            {
                idle_sylvi = false;
                jumping_sylvi = true;
                walking_sylvi = false;
                idle_sylvi2 = false;
            }
            else if (player_.horizontal_movement_ != 0)
            {
                idle_sylvi = false;
                jumping_sylvi = false;
                walking_sylvi = true;
                idle_sylvi2 = false;
            }
        }
        else
        {
            sylvi_clock += Time.deltaTime;
            walking_sylvi = false;
            jumping_sylvi = false;
            idle_sylvi = true;
            idle_sylvi2 = false;
            if (sylvi_clock > timer_sylvi_idle)
            {
                idle_sylvi2 = true;
                idle_sylvi = false;
                // Sylvi's uncontrolled idle2 window is 2 s, where Gromm's is 3.5 s.
                if (sylvi_clock > timer_sylvi_idle + 2f)
                {
                    sylvi_clock = 0;
                }
            }
        }
    }

    void Start()
    {
        SAnim = Sylvie.GetComponent<Animator>();
        GAnim = Gromm.GetComponent<Animator>();
        GandSAnim = GrommAndSylvie.GetComponent<Animator>();
        // Replaces any PlayerBasic assigned in the Inspector with the one on this same GameObject.
        player_ = GetComponent<PlayerBasic>();
    }

    /// <summary>
    /// The status methods run first so the Animators receive this frame's flags.
    /// </summary>
    void Update()
    {
        statusControlGromm();
        statusControlSylvi();

        SAnim.SetBool("sylvJump", false);
        SAnim.SetBool("sylvIdle", idle_sylvi);
        SAnim.SetBool("sylvWalk", walking_sylvi);
        SAnim.SetBool("sylvJump", jumping_sylvi);
        SAnim.SetBool("sylvSad", idle_sylvi2);

        GAnim.SetBool("grommIdle", idle_gromm);
        GAnim.SetBool("grommWalk", walking_gromm);
        GAnim.SetBool("grommJump", jumping_gromm);
        GAnim.SetBool("grommSad", idle_gromm2);

        // While duality is off, the combined model's parameters keep their last values.
        if (SwapController.duality)
        {
            GandSAnim.SetBool("grommIdle", idle_gromm);
            GandSAnim.SetBool("grommWalk", walking_gromm);
            GandSAnim.SetBool("grommJump", jumping_gromm);
            GandSAnim.SetBool("grommSad", idle_gromm2);
        }
    }
}
