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
        // Random.Range with int bounds excludes the maximum, so only the first three clips can be
        // picked.
        source.clip = sounds[Random.Range(0, 3)];
        // The delay lets the clip start shortly after the triggering action.
        source.PlayDelayed(0.3f);
    }
}
