using UnityEngine;

/// <summary>
/// Holds a single public float, timer.
/// </summary>
public class VideoAdButton : MonoBehaviour {

    public float timer;
}
