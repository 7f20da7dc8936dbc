/*
 * Describes one unlock: its category, level and requirement, the mods it gives, and whether it is
 * unlocked. The description is built once, from the mods that are not zero. Unlocks pass zero
 * offense and defense, so their descriptions name only output, capacity and speed.
 */
using System;
using System.Collections.Generic;

public class Unlocks
{
	public int category, level;
	public string name;
	public int requirement;
	public int outputMod, capMod;
	public float speedMod;
	public bool unlocked;
	public string description;

	public Unlocks(int newCategory, int newLevel, string newName, int newRequirement, int newOutputMod, int newCapMod, float newSpeedMod)
	{
		category = newCategory;
		level = newLevel;
		name = newName;
		requirement = newRequirement;
		outputMod = newOutputMod;
		capMod = newCapMod;
		speedMod = newSpeedMod;
		// Built once here, so changing a mod afterwards leaves the description as it was.
		description = DescribeMods(outputMod, capMod, speedMod, 0, 0);
	}

	/// <summary>
	/// The mods that are not 0, as "Output +2, Capacity +3, Speed +3%". Upgrades share it.
	/// </summary>
	public static string DescribeMods(int outputMod, int capMod, float speedMod, int offenseMod, int defenseMod)
	{
		List<string> mods = new List<string>();
		if (outputMod != 0) { mods.Add("Output +" + outputMod); }
		if (capMod != 0) { mods.Add("Capacity +" + capMod); }
		// speedMod is a fraction, rounded to one decimal place once scaled, so 0.125 gives "Speed
		// +12.5%".
		if (speedMod != 0) { mods.Add("Speed +" + Math.Round(speedMod * 100, 1) + "%"); }
		if (offenseMod != 0) { mods.Add("Offense +" + offenseMod); }
		if (defenseMod != 0) { mods.Add("Defense +" + defenseMod); }
		// When every mod is zero, the result is an empty string.
		return string.Join(", ", mods);
	}
}
