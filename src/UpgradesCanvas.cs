using UnityEngine;

public class UpgradesCanvas : MonoBehaviour {

    public GameObject[] icon = new GameObject[10];
    public GameObject[] nameText = new GameObject[10];
    public GameObject[] priceText = new GameObject[10];
    public GameObject[] descText = new GameObject[10];
    // The upgrade list index shown in each slot.
    public int[] num = new int[10];
}
