/*
 * Connects a volume slider to GameManager.masterVolume_, which GameManager copies into
 * AudioListener.volume every frame. Start shows the current value on the slider, and ChangeVolume
 * writes slider changes back.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour
{
    public GameObject allOptionsMenu_;
    public Slider VolumeBar1;
    public Slider VolumeBar1Container;
    public GameObject VolumeContainer1;
    public GameManager GM_;
    // Start is called before the first frame update
    void Start()
    {
        // Overrides any Inspector assignment with the first GameManager found.
        GM_ = FindObjectOfType<GameManager>();
        AudioListener.volume = GM_.masterVolume_;
        VolumeBar1.value = AudioListener.volume;
    }

    public void GoBack()
    {
        gameObject.SetActive(false);
        allOptionsMenu_.SetActive(true);
    }

    public void ChangeVolume()
    {
        GM_.masterVolume_ = VolumeBar1.value;
    }
}
