using UnityEngine;

/// <summary>
/// Holds the music and sound volumes, both starting at full, 1.
/// </summary>
public class VolumeControl : MonoBehaviour {

    public float musicVol = 1f;
    public float soundVol = 1f;
}
