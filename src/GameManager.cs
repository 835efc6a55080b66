using UnityEngine;

/// <summary>
/// Keeps masterVolume_ as the single volume source and pushes it to the AudioListener every frame.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by menus, and OpenMenu consumes it to restore timeScale on its next Update.
    /// </summary>
    public static bool fixTime;
    public float masterVolume_ = 1f;

    // Start is called before the first frame update
    void Start()
    {
        masterVolume_ = AudioListener.volume;
    }

    // Update is called once per frame
    void Update()
    {
        AudioListener.volume = masterVolume_;
    }
}
