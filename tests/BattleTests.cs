using Xunit;

/// <summary>
/// The battle's rules: damage, kills, casualties, earnings, victory and the commander's mods.
/// </summary>
public class BattleTests
{
	private const int Kitana = 0;	// Drones +50% Offense
	private const int KehrErk = 3;	// no offense mods

	// Fighters hold the front; drones, when there are any, the back. Returns the enemy's kills
	// taken in one engagement against the first enemy, 250 drones.
	private static double EnemyLosses(int commander, bool withDrones)
	{
		Scene scene = JobTests.Start();
		GameManager game = scene.manager;
		JobTests.FactoryOf(scene, 1).BuyFree();
		game.AddProducts(40, 1, 100);
		if (withDrones)
		{
			JobTests.FactoryOf(scene, 0).BuyFree();
			game.ChangeFrontFormation(1);
			game.AddProducts(40, 0, 100);
		}
		game.HireCommander(commander);
		game.CalculateBattleResults();
		return 250 - game.GetEnemyCount(0);
	}

	[Fact]
	public void CommanderRaisesTheOffenseOfItsShipTypeWhereverItStands()
	{
		Assert.Equal(EnemyLosses(KehrErk, false), EnemyLosses(Kitana, false));
		Assert.True(EnemyLosses(Kitana, true) > EnemyLosses(KehrErk, true));
	}
}
