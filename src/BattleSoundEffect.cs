/*
 * Plays the click sound for buttons, and for battle events plays a random clip from sounds at the
 * current sound volume, delayed by 0.3 seconds.
 */
using UnityEngine;

public class BattleSoundEffect : MonoBehaviour {

    public VolumeControl volume;
    public AudioSource source;
    public AudioSource buttonSource;
    public AudioClip[] sounds = new AudioClip[4];

    public void PlayButton()
    {
        buttonSource.Play();
    }

    public void PlaySound()
    {
        source.volume = volume.soundVol;
        source.clip = sounds[Random.Range(0, sounds.Length)];
        source.PlayDelayed(0.3f);
    }
}
