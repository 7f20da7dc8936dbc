using UnityEngine;

/// <summary>
/// Plays its source at the sound volume from VolumeControl.
/// </summary>
public class SoundEffect : MonoBehaviour {

    public VolumeControl volume;
    public AudioSource source;

    public void PlaySound()
    {
        source.volume = volume.soundVol;
        source.Play();
    }
}
