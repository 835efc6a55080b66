using UnityEngine;

/// <summary>
/// Spawns bullet_ every cadencia_ seconds with the rotation captured at Start.
/// </summary>
public class ShootScript : MonoBehaviour
{
    public float cadencia_; 
    float timer_;

    public GameObject bullet_; 

    Quaternion cannon;
    // Start is called before the first frame update
    void Start()
    {
        // Later turns of the shooter don't change the bullet direction.
        cannon.eulerAngles = transform.rotation.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // timer_ starts at zero, so the first shot comes after cadencia_ seconds, not at once.
        if(timer_ > cadencia_) {
            Instantiate(bullet_ , transform.position, cannon);
            timer_ = 0;
        }
        timer_ += Time.deltaTime;
    }
}
