/*
 * Plain data record for a commander: a name, a commission, offense and defense modifiers for each
 * unit type, a description and an icon path.
 */
using UnityEngine;

public class Commanders
{
	public string name;
	public double commission;
	public float[] offenseMod = new float[10];
	public float[] defenseMod = new float[10];
	public string description, icon;

	public Commanders(string newName, double newComm, float[] newOffenseMod, float[] newDefenseMod, string newDescription, string newIcon)
	{
		name = newName;
		commission = newComm;
		// Copies exactly ten entries, so each input array needs at least ten elements or
		// Array.Copy throws.
		System.Array.Copy(newOffenseMod, offenseMod, 10);
		System.Array.Copy(newDefenseMod, defenseMod, 10);
		description = newDescription;
		icon = newIcon;
	}
}
