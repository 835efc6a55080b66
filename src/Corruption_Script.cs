/*
 * Holds respawn transforms for both golems; Start and Update are empty.
 */
using UnityEngine;

public class Corruption_Script : MonoBehaviour
{

    public Transform respawn_big_golem_;
    public Transform respawn_little_golem_;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
