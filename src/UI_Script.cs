using UnityEngine;
using TMPro;

public class UI_Script : MonoBehaviour
{
    public TextMeshProUGUI text_lives_;

    public int n_lives_;

    DeadController d_controller_;

    // Start is called before the first frame update
    void Start()
    {
        d_controller_ = FindObjectOfType<DeadController>();
        // Fails if no DeadController is in the scene.
        n_lives_ = d_controller_.lifes;
    }

    // Update is called once per frame
    void Update()
    {
        n_lives_ = d_controller_.lifes;
        text_lives_.SetText("{0}", n_lives_);

        if (Input.GetKey("m"))
        {
            // The next frame overwrites this from DeadController, so the decrement never shows.
            n_lives_--;
        }
    }
}
