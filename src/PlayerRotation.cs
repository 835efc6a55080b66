/*
 * While big_golem_ is set, turns this object 180° about Y whenever horizontal input changes sign,
 * using right_ to remember the current facing. The change_character key toggles big_golem_ unless
 * SwapController.duality is on.
 */
using UnityEngine;

public class PlayerRotation : MonoBehaviour
{
    public float horizontal_movement_;

    public bool right_;

    public bool big_golem_;

    [SerializeField] KeyCode change_character;

    void rotateSelf(){
        horizontal_movement_ = Input.GetAxisRaw("Horizontal");

        // right_ true means the last turn was made for negative input.
        if (horizontal_movement_ > 0 && right_){
            right_ = false;
            transform.Rotate(new Vector3(0, 180, 0));
        }

        if (horizontal_movement_ < 0 && right_ == false)
        {
            right_ = true;
            transform.Rotate(new Vector3(0, 180, 0));
        }
    }

    private void Update()
    {
        if (big_golem_) {
            rotateSelf();
        }

        if (Input.GetKeyDown(change_character) && big_golem_ && (!SwapController.duality)) {
            big_golem_ = false;
        }else if(Input.GetKeyDown(change_character) && !big_golem_ && (!SwapController.duality)){
            big_golem_ = true;
        }
    }
}
