using UnityEngine;

/// <summary>
/// Holds a joint reference only, with no behaviour.
/// </summary>
public class backpack_trigger : MonoBehaviour
{
    public FixedJoint fx_golems_;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
