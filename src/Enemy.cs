/*
 * Models the opposing fleet as a list of unit types, with per-slot capacity and regeneration
 * output and a two-row formation. The army, capacity and output share indices, and formation cells
 * hold an army index. The constructor starts with a single drone line. CreateNewEnemy raises the
 * level, rolls a new army from the ten enemy types and rebuilds the formation. UpdateEnemy
 * regenerates unit counts toward capacity, and ChangeFormation reshuffles the units into slots.
 */
using System.Collections.Generic;

public class Enemy
{
	public double victoryReq;
	public int level = 1;
	public List<Products> army = new List<Products>();
	public double[] capacity = new double[10];
	public double[] output = new double[10];
	/// <summary>
	/// Row 0 is the front line and row 1 the back line; -1 marks an empty slot, and any other value
	/// is an index into army.
	/// </summary>
	public int[,] formation = new int[2, 10];

	public List<Products> enemyTypes = new List<Products>();

	public Enemy()
	{
		army.Add(new Products("Drones", "01_drone", 1, 3, 5, 50, 500, 100));

		InitializeEnemyTypes();

		for (int x = 0; x < 10; x++)
		{
			formation[0, x] = -1;
			formation[1, x] = -1;
		}

		formation[0, 0] = 0;

		capacity[0] = army[0].capacity;
		output[0] = army[0].output;
		// The opening enemy starts at half its capacity.
		army[0].num = army[0].capacity / 2;
		victoryReq = 1000;
	}

	private static System.Random rng = new System.Random();

	private void InitializeEnemyTypes()
	{
		enemyTypes.Add(new Products("Drones", "01_drone", 1, 3, 5, 100, 1000, 100));
		enemyTypes.Add(new Products("Fighters", "02_fighter", 2, 5, 15, 50, 500, 350));
		enemyTypes.Add(new Products("Interceptors", "03_interceptor", 3, 10, 35, 40, 400, 850));
		enemyTypes.Add(new Products("Bombers", "04_bomber", 4, 30, 20, 35, 350, 1000));
		enemyTypes.Add(new Products("Gunships", "05_gunship", 5, 75, 250, 25, 250, 7500));
		enemyTypes.Add(new Products("Corvettes", "06_corvette", 6, 50, 350, 20, 200, 10000.0));
		enemyTypes.Add(new Products("Frigates", "07_frigate", 7, 250, 1250, 10, 100, 38500.0));
		enemyTypes.Add(new Products("Destroyers", "08_destroyer", 8, 1000, 2000, 5, 50, 1e5));
		enemyTypes.Add(new Products("Cruisers", "09_cruiser", 9, 750, 3500, 3, 30, 1.5e5));
		enemyTypes.Add(new Products("Dreadnoughts", "10_dreadnought", 10, 2500, 10000, 1, 10, 5e5));
	}

	public void CreateNewEnemy(bool recreate = false)
	{
		Products choice;
		// Types drawn for this enemy are removed from this copy, so no type appears twice in one
		// army while enemyTypes keeps all ten.
		List<Products> tempTypes = new List<Products>(enemyTypes);

		if (!recreate) { level++; }

		army.Clear();
		// The upper bound is exclusive, so at level 5 this rolls 1 to 4 lines.
		int enemyLines = rng.Next(1, System.Math.Min(level, 11));

		if (level < 4)
		{
			// Early levels use a fixed count; levels 1 to 3 all give one line.
			enemyLines = System.Math.Max(1, level / 2);
		}

		for (int x = army.Count; x < enemyLines; x++)
		{
			// Only the first max(1, level / 2) remaining types can be drawn, so stronger types
			// appear at higher levels; for example, level 6 draws from the first 3.
			int draw = rng.Next(0, System.Math.Max(1, System.Math.Min(System.Math.Max(1, level / 2), tempTypes.Count)));
			choice = tempTypes[draw];
			tempTypes.RemoveAt(draw);

			// The modifier scale grows with the type's rank and with every five levels; for
			// example, rank 3 at level 10 gives mod 6, so offense and defense each roll 3 to 5.
			int mod = choice.level * System.Math.Max(1, level / 5);
			choice.offenseMod = rng.Next(mod / 2, mod);
			choice.defenseMod = rng.Next(mod / 2, mod);

			army.Add(choice);

			// The base is the smaller of a level-scaled quarter of capacity and an even share per
			// line, plus a random bonus that grows with level; a new line starts full at this
			// capacity.
			capacity[x] = System.Math.Round(System.Math.Min(choice.capacity / 4 * level, choice.capacity / enemyLines) + GetRandomDouble(choice.capacity / enemyLines * (System.Math.Max(1, level / 2) - 1), choice.capacity / enemyLines * (level - 1) / 10));
			output[x] = System.Math.Round(System.Math.Min(choice.output / 4 * level, choice.output / enemyLines) + GetRandomDouble(choice.output / enemyLines * (System.Math.Max(1, level / 2) - 1), choice.output / enemyLines * (level - 1)) / 10);
			army[x].num = capacity[x];
		}	

		// For example, level 3 needs 9000.
		victoryReq = 1000 * level * level;
		ChangeFormation();
	}

	public void UpdateEnemy(int repeats = 1)
	{
		if (army.Count == 0)
		{
			// An empty army is rebuilt at the same level instead of being regenerated.
			CreateNewEnemy(true);
		}
		else
		{
			for (int y = 0; y < repeats; y++)
			{
				for (int x = 0; x < army.Count; x++)
				{
					// A line below a quarter of its capacity is topped up to that quarter at once;
					// any other line gains its output per repeat, capped at capacity and rounded
					// to whole units.
					if (army[x].num < capacity[x] / 4)
					{
						army[x].num = System.Math.Round(capacity[x] / 4, 0);
					}
					else
					{
						army[x].num = System.Math.Round(System.Math.Min(capacity[x], army[x].num + output[x]), 0);
					}
				}
			}
		}
	}

	public void ChangeFormation()
	{
		int line;

		for (int x = 0; x < 10; x++)
		{
			formation[0, x] = -1;
			formation[1, x] = -1;
		}

		// Map units to formation
		for (int x = 0, numArmyTypes = army.Count; x < numArmyTypes; x++)
		{
			// If last unit and the first line is empty
			// Move unit to Front-line
			if (x == numArmyTypes - 1 && formation[0, 0] == -1)
			{
				formation[0, 0] = x;
			}
			else
			{
				// Choose line to place unit
				line = rng.Next(0, 2);

				for (int y = 0; y < 10; y++)
				{
					if (formation[line, y] == -1)
					{
						formation[line, y] = x;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns a uniform value from minimum up to, but not including, maximum.
	/// </summary>
	public double GetRandomDouble(double minimum, double maximum)
	{
		return rng.NextDouble() * (maximum - minimum) + minimum;
	}
}
