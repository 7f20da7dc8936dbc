/*
 * Holds the player's money as a double and keeps this object's Text showing it as a dollar amount
 * formatted by NumberNames. Every method that changes the value refreshes the label.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Credits : MonoBehaviour {

    /// <summary>
    /// Public, so writing it directly skips the label refresh that the methods perform.
    /// </summary>
    public double credits;
    public List<string> names = new List<string>();
    NumberNames numbers = new NumberNames();

    private void Awake()
    {
        gameObject.GetComponent<Text>().text = "$" + numbers.GetNames(credits, 2);
    }

    public void UpdateCredits()
    {
        gameObject.GetComponent<Text>().text = "$" + numbers.GetNames(credits, 2);
    }

    public void AddCredits(double add)
    {
        credits += add;
        UpdateCredits();
    }

    public void SubtractCredits(double sub)
    {
        credits -= sub;
        UpdateCredits();
    }

    public void SetCredits(double newCredits)
    {
        credits = newCredits;
        UpdateCredits();
    }

    public double GetCredits()
    {
        return credits;
    }
}
