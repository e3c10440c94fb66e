using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While the settings are open the audio slider sets the sound volume.
/// </summary>
public class AudioController : MonoBehaviour {

    public Slider audioSlider;

    // Lobby.OnCloseSettings clears it, which ends the update.
    public bool change;

    public void StartUpdateAudio()
    {
        change = true;
        StartCoroutine(UpdateAudio());
    }

    IEnumerator UpdateAudio()
    {
        while (change)
        {
            AudioListener.volume = audioSlider.value;
            yield return null;
        }
    }
}
