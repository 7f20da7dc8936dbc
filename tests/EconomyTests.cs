using Xunit;

/// <summary>
/// The rules of factories: costs, capacity, unlocks, upgrades and what selling to investors takes
/// back.
/// </summary>
public class EconomyTests : Play
{
	[Fact]
	public void EachBuyModePaysItsCostForOneTenOrAHundredFactories()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		Factory drones = FactoryOf(scene, 0);
		Credits credits = game.credits.GetComponent<Credits>();
		drones.BuyFree();
		credits.SetCredits(1e6);
		game.ChangeBuyMode(1);
		drones.BuyButton();
		Assert.Equal(11, drones.amount);
		Assert.Equal(1e6 - 1320, credits.credits);

		game.ChangeBuyMode(2);
		Assert.Equal("$446,314", TextOf(drones.costText));
		drones.BuyButton();
		Assert.Equal(111, drones.amount);
		Assert.Equal(1e6 - 1320 - 446314, credits.credits);

		// 100 × 1.05^111
		game.ChangeBuyMode(0);
		Assert.Equal("$22,491", TextOf(drones.costText));
	}

	[Fact]
	public void ProductionStopsAtCapacityAndCountsOnlyWhatFits()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		Factory drones = FactoryOf(scene, 0);
		ProfileCanvas profile = game.profileCanvas.GetComponent<ProfileCanvas>();
		drones.BuyFree();
		drones.timer = 250 * 1000;
		scene.Frame();
		Assert.Equal(100, game.GetProducts(0));
		Assert.Equal(1f, drones.productsBar.GetComponent<UnityEngine.UI.Image>().fillAmount);
		Assert.Equal("100", TextOf(profile.totalUnitsBuilt[0]));

		drones.timer = 5 * 1000;
		scene.Frame();
		Assert.Equal(100, game.GetProducts(0));
		Assert.Equal("100", TextOf(profile.totalUnitsBuilt[0]));
	}

	[Fact]
	public void UnlocksNeedTheirCountFleetUnlocksNeedEveryTypeAndInvestorsTakeThemBack()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		Factory drones = FactoryOf(scene, 0);
		Factory fighters = FactoryOf(scene, 1);
		drones.BuyFree(24);
		Assert.Equal(100 * 24, drones.GetTotalCap());
		drones.BuyFree(1);
		Assert.Equal(100 * 4 * 25, drones.GetTotalCap());

		for (int i = 1; i < 9; i++)
		{
			FactoryOf(scene, i).BuyFree(25);
		}
		FactoryOf(scene, 9).BuyFree(24);
		Assert.Equal(100 * 4 * 25, drones.GetTotalCap());
		// Fleet Unlock 1 adds another 3 to every type's capacity mod.
		FactoryOf(scene, 9).BuyFree(1);
		Assert.Equal(100 * 7 * 25, drones.GetTotalCap());
		Assert.Equal(50 * 7 * 25, fighters.GetTotalCap());

		game.OpenInvestorsConfirmationPanel(0);
		game.ConfirmInvestors(false);
		Assert.Equal(25, drones.amount);

		// Selling the drones takes back their own unlock, and the fleet unlock from every type.
		game.OpenInvestorsConfirmationPanel(0);
		game.ConfirmInvestors(true);
		drones.BuyFree();
		Assert.Equal(100, drones.GetTotalCap());
		Assert.Equal(50 * 4 * 25, fighters.GetTotalCap());
		game.OpenUnlocksMenu();
		Assert.Equal("9/1100", TextOf(game.unlocksCanvas.GetComponent<UnlocksCanvas>().unlockedText));

		// Back at 25 drones, each type has the fleet unlock once again.
		drones.BuyFree(24);
		Assert.Equal(100 * 7 * 25, drones.GetTotalCap());
		Assert.Equal(50 * 7 * 25, fighters.GetTotalCap());
	}

	[Fact]
	public void UpgradesAddToTheirShipTypeOrToTheWholeFleet()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		// Tier 1: engineering 0-10, storage 11-21, production 22-32, weapons 33-42, hull 43-52;
		// the eleventh of each of the first three is the fleet's.
		game.EnableUpgrade(33);
		game.EnableUpgrade(44);
		game.EnableUpgrade(21);
		game.UpdateInfoPanel(0);
		Assert.Equal("4", game.offenseInfo.text);
		Assert.Equal("5", game.defenseInfo.text);
		game.UpdateInfoPanel(1);
		Assert.Equal("5", game.offenseInfo.text);
		Assert.Equal("20", game.defenseInfo.text);

		FactoryOf(scene, 0).BuyFree();
		FactoryOf(scene, 9).BuyFree();
		Assert.Equal(100 * 4, FactoryOf(scene, 0).GetTotalCap());
		Assert.Equal(1 * 4, FactoryOf(scene, 9).GetTotalCap());
	}
}
