/*
 * Plays the victory clip on its source, at the music volume from VolumeControl.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {

    public VolumeControl volume;
    public AudioSource source;
    public AudioClip victory;

    public void PlayVictory()
    {
        source.volume = volume.musicVol;
        source.clip = victory;
        source.Play();
    }
}
