/// <summary>
/// Describes one buyable upgrade: its cost, category and icon, the unit it applies to, and its
/// mods. Unlike Unlocks, it passes offense and defense mods, and its description starts with the
/// unit name.
/// </summary>
public class Upgrades
{
	public string name;
	public int category;
	public double cost;
	public int outputMod, capMod;
	public float speedMod;
	public int offenseMod, defenseMod;
	public string icon, unitName;
	public bool unlocked;
	public string description;

	public Upgrades(string newName, int newCategory, double newCost, int newOutputMod, int newCapMod, float newSpeedMod, int newOffenseMod, int newDefenseMod, string newIcon, string newUnitName)
	{
		name = newName;
		category = newCategory;
		cost = newCost;
		outputMod = newOutputMod;
		capMod = newCapMod;
		speedMod = newSpeedMod;
		offenseMod = newOffenseMod;
		defenseMod = newDefenseMod;
		icon = newIcon;
		// This must be set before the description below, which reads it.
		unitName = newUnitName;
		// E.g. "Drones: Output +2" or "Fleet: Speed +10%".
		description = unitName + ": " + Unlocks.DescribeMods(outputMod, capMod, speedMod, offenseMod, defenseMod);
	}
}
