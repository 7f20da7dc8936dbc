/*
 * Holds one ship type's stats and count. Offense and defense are the base values plus the mods.
 * The shorter constructor leaves output, capacity and bounty at 0.
 */
using System;

[Serializable]
public class Products
{
	public string name, icon;
	public int level;
	public double num;
	public double output, capacity, bounty;
	public int offense, defense;
	// Upgrades add to these for the player; Enemy draws them for its army.
	public int offenseMod, defenseMod;

	public Products(string newName, string newIcon, int newLevel, int newOffense, int newDefense)
	{
		name = newName;
		icon = newIcon;
		level = newLevel;
		offense = newOffense;
		defense = newDefense;
	}

	public Products(string newName, string newIcon, int newLevel, int newOffense, int newDefense, double newOutput, double newCapacity, double newBounty)
		: this(newName, newIcon, newLevel, newOffense, newDefense)
	{
		output = newOutput;
		capacity = newCapacity;
		bounty = newBounty;
	}

	public int GetIndividualOffense()
	{
		return offense + offenseMod;
	}

	public int GetIndividualDefense()
	{
		return defense + defenseMod;
	}

	public double GetTotalDamage()
	{
		// The offense is an int and num a double, so 3 offense, a mod of 1 and 40 ships give 160.
		return GetIndividualOffense() * num;
	}
}
