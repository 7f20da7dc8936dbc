using System.Linq;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The battle's rules: kills, casualties, earnings, victory, the commander's mods, the lines and
/// the reinforcement clock.
/// </summary>
public class BattleTests : Play
{
	private const int Kitana = 0;	// Drones +50% Offense
	private const int KehrErk = 3;	// no offense mods
	private const int Starbarks = 1;	// Fighters, Interceptors, Bombers +50% Offense
	private const int Kays = 5;	// Frigates +150% Offense/Defense, everything else +50% Offense
	private const int BahnSawlo = 6;	// Gunships, Corvettes +200% Offense/Defense
	private const int Ying = 8;	// Everything +25% Offense/Defense

	// Fighters hold the front; drones, when there are any, the back. Returns the enemy's kills
	// taken in one engagement against the first enemy, 250 drones.
	private static double EnemyLosses(int commander, bool withDrones)
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		FactoryOf(scene, 1).BuyFree();
		game.AddProducts(40, 1, 100);
		if (withDrones)
		{
			FactoryOf(scene, 0).BuyFree();
			game.ChangeFrontFormation(1);
			game.AddProducts(40, 0, 100);
		}
		game.HireCommander(commander);
		game.CalculateBattleResults();
		return 250 - game.GetEnemyCount(0);
	}

	// The enemy's kills taken by that many ships of one type alone, under the commander.
	private static double EnemyLossesTo(int commander, int type, double ships)
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		FactoryOf(scene, type).BuyFree();
		game.AddProducts(ships, type, ships);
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

	// As the description says, so many ships under the commander kill as many as that many times
	// its offense mod do under a commander with no offense mods.
	[Theory]
	[InlineData(Starbarks, 0, 40, 40)]
	[InlineData(Ying, 0, 40, 50)]
	[InlineData(Kays, 6, 1, 2.5)]
	[InlineData(BahnSawlo, 4, 2, 6)]
	[InlineData(BahnSawlo, 1, 40, 40)]
	public void ACommandersOffenseModIsTheOneItsDescriptionGives(int commander, int type, double ships, double unledShips)
	{
		Assert.Equal(EnemyLossesTo(KehrErk, type, unledShips), EnemyLossesTo(commander, type, ships));
	}

	[Fact]
	public void ABattleCountsKillsLossesEarningsAndPointsUnderTheRequirement()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		BattleCanvas battle = game.battleCanvas.GetComponent<BattleCanvas>();
		Engage(scene, 9);
		// 9 drones deal 25 pips, 4 kills over five passes; the 250 enemy drones destroy all 9.
		Assert.Equal("-4", TextOf(battle.enemyFrontLossText[0]));
		Assert.Equal("246", TextOf(battle.enemyFrontNumText[0]));
		Assert.Equal("-9", TextOf(battle.armyFrontLossText[0]));
		Assert.Equal("0", TextOf(battle.armyFrontNumText[0]));
		Assert.Equal("+$400", TextOf(battle.earningsText));
		Assert.Equal("40/1,000 V.Points", TextOf(battle.victoryText));
		Assert.Equal(0.04f, battle.victoryBar.GetComponent<Image>().fillAmount, 3);
		Assert.False(battle.victoryPanel.activeSelf);
		Assert.False(battle.bonusText.activeSelf);

		// With no ships left there is no fight.
		game.CalculateBattleResults();
		Assert.Equal(246, game.GetEnemyCount(0));
		Assert.Equal(400, game.credits.GetComponent<Credits>().credits);
	}

	[Fact]
	public void VictoryComesWhenThePointsReachTheRequirement()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		BattleCanvas battle = game.battleCanvas.GetComponent<BattleCanvas>();
		// 150 drones make exactly 100 kills: 1,000 V.Points of 1,000.
		Engage(scene, 150);
		Assert.Equal("100", TextOf(battle.killsText));
		Assert.True(battle.victoryPanel.activeSelf);
		Assert.False(battle.bonusText.activeSelf);
	}

	[Fact]
	public void LinesOfOneShipEachSwap()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		FactoryOf(scene, 0).BuyFree();
		game.ChangeFrontFormation(0);
		Assert.Equal(0, game.formation[0, 0]);
		Assert.Equal(-1, game.formation[1, 0]);

		FactoryOf(scene, 1).BuyFree();
		game.ChangeFrontFormation(1);
		game.ChangeFrontFormation(0);
		Assert.Equal(1, game.formation[0, 0]);
		Assert.Equal(0, game.formation[1, 0]);
		game.ChangeBackFormation(0);
		Assert.Equal(0, game.formation[0, 0]);
		Assert.Equal(1, game.formation[1, 0]);
		Assert.Equal(-1, game.formation[0, 1]);
	}

	[Fact]
	public void SellingATypeFromAFullFrontLineShiftsTheRestAndEmptiesTheLastSlot()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		for (int i = 0; i < 10; i++)
		{
			FactoryOf(scene, i).BuyFree();
		}
		game.OpenInvestorsConfirmationPanel(0);
		game.ConfirmInvestors(true);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, -1 }, Enumerable.Range(0, 10).Select(i => game.formation[0, i]));

		// Selling a type that stands in neither line leaves the lines as they are.
		game.ConfirmInvestors(true);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, -1 }, Enumerable.Range(0, 10).Select(i => game.formation[0, i]));
	}

	[Fact]
	public void TheReinforcementClockShowsMinutesAndPaddedSecondsWhileTheBattleIsOpen()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		Text clock = game.battleCanvas.GetComponent<BattleCanvas>().reinforceTimer.GetComponent<Text>();
		game.OpenMenu(game.battleCanvas);
		scene.Frame(24.85f);
		Assert.Equal("2:05", clock.text);
		scene.Frame(15f);
		Assert.Equal("1:50", clock.text);
		game.CloseMenu(game.battleCanvas);
		scene.Frame(60f);
		Assert.Equal("1:50", clock.text);
	}
}
