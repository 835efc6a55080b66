using UnityEngine;

/// <summary>
/// Holds the lives and puts both golems back at the respawn points that Corruption_Script holds.
/// </summary>
public class DeadController : MonoBehaviour
{
    public int lifes;
    public Transform big_golem_, little_golem_;
    public Corruption_Script corruption_;

    public void respawn()
    {
        big_golem_.position = corruption_.respawn_big_golem_.position;
        little_golem_.position = corruption_.respawn_little_golem_.position;
    }
}
