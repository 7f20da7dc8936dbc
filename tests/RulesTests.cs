/*
 * Tests the standalone number formatter and the enemy generator without a Scene. The number rules:
 * figures below a million are grouped with commas, larger ones take a scale name with the given
 * number of decimals, and past decillions the formatter switches to scientific notation. The enemy
 * rules: level 1 has 250 drones and needs 1000 to defeat; each new level needs 1000 × level²; and
 * armies stay within a bounded count of distinct lines, each at its capacity.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The rules of the classes that stand alone: number names and the enemy.
/// </summary>
public class RulesTests
{
	[Fact]
	public void NumberNamesGroupsScalesThenGoesScientific()
	{
		NumberNames numbers = new NumberNames();
		Assert.Equal("12,345", numbers.GetNames(12345, 2));
		Assert.Equal("999,999", numbers.GetNames(999999, 3));
		Assert.Equal("1.23 Million", numbers.GetNames(1234567, 2));
		Assert.Equal("4.500 Billion", numbers.GetNames(4.5e9, 3));
		Assert.Equal("2.5 Decillion", numbers.GetNames(2.5e33, 1));
		Assert.Equal("1.50E+036", numbers.GetNames(1.5e36, 2));
	}

	[Fact]
	public void NextEnemyRisesALevelWithItsLinesAndRequirement()
	{
		Enemy enemy = new Enemy();
		Assert.Equal(1000, enemy.victoryReq);
		Assert.Equal(250, enemy.army[0].num);

		enemy.CreateNewEnemy();
		Assert.Equal(2, enemy.level);
		Assert.Single(enemy.army);
		Assert.Equal(4000, enemy.victoryReq);

		for (int level = 3; level <= 12; level++)
		{
			enemy.CreateNewEnemy();
			Assert.Equal(level, enemy.level);
			Assert.Equal(1000.0 * level * level, enemy.victoryReq);
			// Through level 3 the army has one line. After that it has at most level − 1 lines, up
			// to 10.
			Assert.InRange(enemy.army.Count, 1, level < 4 ? 1 : System.Math.Min(level - 1, 10));
			Assert.Equal(enemy.army.Count, enemy.army.Select(unit => unit.name).Distinct().Count());
			for (int x = 0; x < enemy.army.Count; x++)
			{
				Assert.Equal(enemy.capacity[x], enemy.army[x].num);
			}
		}

		// Recreating keeps the level.
		enemy.CreateNewEnemy(true);
		Assert.Equal(12, enemy.level);
	}

	[Fact]
	public void UpdateEnemyRefillsToAQuarterThenGrowsToCapacity()
	{
		Enemy enemy = new Enemy();
		enemy.UpdateEnemy();
		// A normal update adds 50, from 250 to 300.
		Assert.Equal(300, enemy.army[0].num);

		enemy.army[0].num = 10;
		enemy.UpdateEnemy();
		// A depleted line is refilled to 125, a quarter of the 500 capacity it reaches with an
		// argument of 20.
		Assert.Equal(125, enemy.army[0].num);

		enemy.UpdateEnemy(20);
		Assert.Equal(500, enemy.army[0].num);

		enemy.army.Clear();
		// An empty army is replaced by a new level-1 enemy.
		enemy.UpdateEnemy();
		Assert.Equal(1, enemy.level);
		Assert.Single(enemy.army);
	}

	[Fact]
	public void ChangeFormationAlwaysMansTheFrontAndPlacesEachUnitOnce()
	{
		Enemy enemy = new Enemy();
		enemy.level = 20;
		for (int i = 0; i < 30; i++)
		{
			enemy.CreateNewEnemy(true);
			enemy.ChangeFormation();
			Assert.NotEqual(-1, enemy.formation[0, 0]);
			// The 2×10 grid is flattened, empty -1 slots are dropped, and the rest must be each
			// army index exactly once.
			int[] placed = Enumerable.Range(0, 20).Select(s => enemy.formation[s / 10, s % 10]).Where(id => id != -1).OrderBy(id => id).ToArray();
			Assert.Equal(Enumerable.Range(0, enemy.army.Count), placed);
		}
	}
}
