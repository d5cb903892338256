using UnityEngine;

/// <summary>
/// Plays the game's sound effects on its AudioSource (tagged "SoundsManager").
/// </summary>
public class SoundsManager : MonoBehaviour
{

    public AudioClip GemSound;

    public void PlayGemSound()
    {
        GetComponent<AudioSource>().PlayOneShot(GemSound);
    }
}
