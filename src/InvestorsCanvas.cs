using UnityEngine;

public class InvestorsCanvas : MonoBehaviour {

    public GameObject[] icon = new GameObject[10];
    public GameObject[] nameText = new GameObject[10];
    public GameObject[] invText = new GameObject[10];
    public GameObject confirmationPanel;
    public GameObject invConfirmText;
    // The ship type the confirmation panel was opened for.
    public int selection;
}
