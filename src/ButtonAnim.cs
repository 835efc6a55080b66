/*
 * Component whose Start and Update are empty, so it has no behaviour yet.
 */
using UnityEngine;

public class ButtonAnim : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
