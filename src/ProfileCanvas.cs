/*
 * Holds the profile screen's slots: built, lost and killed counts for ten types, session and total
 * figures, the name, the portrait, and the sprites to pick from.
 */
using UnityEngine;

public class ProfileCanvas : MonoBehaviour {

    public GameObject[] totalUnitsBuilt = new GameObject[10];
    public GameObject[] totalUnitsLost = new GameObject[10];
    public GameObject[] totalUnitsKilled = new GameObject[10];
    public GameObject sessionEarnings, sessionKills, sessionLosses, sessionVPoints, sessionWins;
    public GameObject totalEarnings, totalKills, totalLosses, totalVPoints, totalWins;
    public GameObject playerName;
    public GameObject portrait;
    // The index of the chosen portrait in icons.
    public int currentIcon;
    public Sprite[] icons;
}
