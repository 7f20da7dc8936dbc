/*
 * Each call to SwitchBuyMode moves the GameManager's purchase quantity to the next of modes 0, 1
 * and 2. It relabels this object's Text as x 1, x 10 or x 100 to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyMode : MonoBehaviour {

    public GameObject manager;

	public void SwitchBuyMode()
    {
        switch(manager.GetComponent<GameManager>().buyMode)
        {
            case 0:
                manager.GetComponent<GameManager>().ChangeBuyMode(1);
                gameObject.GetComponent<Text>().text = "x 10";
                break;
            case 1:
                manager.GetComponent<GameManager>().ChangeBuyMode(2);
                gameObject.GetComponent<Text>().text = "x 100";
                break;
            // Mode 2, or any value other than 0 or 1, wraps back to single buys.
            default:
                manager.GetComponent<GameManager>().ChangeBuyMode(0);
                gameObject.GetComponent<Text>().text = "x 1";
                break;
        }
    }
}
