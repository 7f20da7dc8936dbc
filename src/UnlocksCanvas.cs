using UnityEngine;

/// <summary>
/// Holds the unlocks screen's icon, name, requirement and description slots, eleven of each, and
/// one unlocked text.
/// </summary>
public class UnlocksCanvas : MonoBehaviour {

    // Ten ship types, then the fleet.
    public GameObject[] icon = new GameObject[11];
    public GameObject[] nameText = new GameObject[11];
    public GameObject[] reqText = new GameObject[11];
    public GameObject[] descText = new GameObject[11];
    public GameObject unlockedText;
}
