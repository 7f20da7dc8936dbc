/*
 * Holds inspector references for twelve commander slots: hire button, hire text, icon,
 * description, name and commission text, with no behavior of its own.
 */
using UnityEngine;

public class CommandersCanvas : MonoBehaviour {

    public GameObject[] hireButton = new GameObject[12];
    public GameObject[] hireText = new GameObject[12];
    public GameObject[] icon = new GameObject[12];
    public GameObject[] descText = new GameObject[12];
    public GameObject[] nameText = new GameObject[12];
    public GameObject[] commText = new GameObject[12];
}
