/*
 * Flies a projectile forward at speed_ units per second. It is destroyed after timer_ seconds or
 * when it touches a Player or PlayerBig tagged collider.
 */
using UnityEngine;

public class BasicBulletMove : MonoBehaviour
{
    public float speed_;
    public float timer_;

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("PlayerBig")) {

            Destroy(gameObject);
        }
    }

    void Awake()
    {
        Destroy(gameObject, timer_);
    }

    void Update()
    {
        transform.position += transform.forward * Time.deltaTime * speed_;
    }
}
