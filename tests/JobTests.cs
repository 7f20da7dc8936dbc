/*
 * Plays one short job per test through the Scene and the game's own handlers, then checks what the
 * player would see: panel visibility, button interactability, text, image fills and sounds. Each
 * test starts a fresh Scene with Start. Numbers come from the buy rules traced in the comments
 * below: drones cost 100 × 1.05^owned, a drone takes 1000/150 s, and the enemy begins with 250
 * drones that grow by 50 each 150 s cycle. Because Play gives each test class its own save folder,
 * SaveGame and the next Start only see that test's file.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Stores;
using Xunit;

/// <summary>
/// One short test a job (../shared/GAME.md), played through the Scene and the game's own handlers
/// as the example plays it.
/// </summary>
public class JobTests : Play
{
	[Fact]
	public void NewGameAsksForANameAndLoginOpensTheGame()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		// Before login, only the name panel is up, and only the drone factory's first-buy button
		// can be pressed, since the other nine are checked locked.
		Assert.True(game.namePanel.activeSelf);
		Assert.False(game.gamePanel.activeSelf);
		Assert.All(game.menuButtons, b => Assert.False(Interactable(b)));
		Assert.True(Interactable(FactoryOf(scene, 0).firstBuyButton));
		for (int i = 1; i < 10; i++)
		{
			Assert.False(Interactable(FactoryOf(scene, i).firstBuyButton));
		}

		// An empty name is refused: both panels stay as they were.
		Login(scene, "");
		Assert.True(game.namePanel.activeSelf);
		Assert.False(game.gamePanel.activeSelf);

		// A non-empty name closes the name panel and title, opens the game, shows the first
		// tutorial and copies the name into the profile's input field.
		Login(scene, "Ada");
		Assert.False(game.namePanel.activeSelf);
		Assert.False(game.gameTitle.activeSelf);
		Assert.True(game.gamePanel.activeSelf);
		Assert.True(game.tutorialPanel[0].activeSelf);
		Assert.Equal("Ada", game.profileCanvas.GetComponent<ProfileCanvas>().playerName.GetComponent<InputField>().text);
	}

	[Fact]
	public void TutorialsChainAndUnlockTheMenusThenEngage()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		GameObject engage = game.battleCanvas.GetComponent<BattleCanvas>().engageButton;
		Login(scene, "Ada");
		// Closing tutorials 0 to 2 each opens the next in turn.
		for (int i = 0; i < 3; i++)
		{
			game.CloseTutorial(i);
			Assert.False(game.tutorialPanel[i].activeSelf);
			Assert.True(game.tutorialPanel[i + 1].activeSelf);
		}
		// Closing tutorial 3 makes every menu button interactable except index 0.
		game.CloseTutorial(3);
		Assert.False(Interactable(game.menuButtons[0]));
		for (int i = 1; i < game.menuButtons.Length; i++)
		{
			Assert.True(Interactable(game.menuButtons[i]));
		}

		// The battle menu opens tutorial 4. Closing 5 opens 6, and the engage button stays
		// disabled until tutorial 6 is closed.
		game.OpenBattleMenu();
		Assert.True(game.tutorialPanel[4].activeSelf);
		Assert.False(Interactable(engage));
		game.CloseTutorial(4);
		game.CloseTutorial(5);
		Assert.True(game.tutorialPanel[6].activeSelf);
		Assert.False(Interactable(engage));
		game.CloseTutorial(6);
		Assert.True(Interactable(engage));
	}

	[Fact]
	public void TheFirstDroneFactoryIsFreeThenFactoriesCostCredits()
	{
		Scene scene = Start();
		Factory drones = FactoryOf(scene, 0);
		Credits credits = scene.manager.credits.GetComponent<Credits>();
		// BuyFree gives the first drone factory without touching credits. The next cost is 100 ×
		// 1.05^1 = 105.
		drones.BuyFree();
		Assert.Equal(1, drones.amount);
		Assert.Equal(0, credits.credits);
		Assert.False(drones.firstBuyButton.activeSelf);
		Assert.Equal("$105", TextOf(drones.costText));

		credits.SetCredits(1000);
		// Paying 105 from 1000 leaves 895. The next cost is 100 × 1.05^2 = 110.25, shown as
		// "$110".
		drones.BuyButton();
		Assert.Equal(2, drones.amount);
		Assert.Equal("$895", TextOf(scene.manager.credits));
		Assert.Equal("$110", TextOf(drones.costText));

		// Fighters cost 350, Interceptors 850, Bombers 1,000.
		scene.Frame();
		// With 895 credits, Fighters at 350 and Interceptors at 850 become buyable after a frame,
		// while Bombers at 1,000 do not.
		Assert.True(Interactable(FactoryOf(scene, 1).firstBuyButton));
		Assert.True(Interactable(FactoryOf(scene, 2).firstBuyButton));
		Assert.False(Interactable(FactoryOf(scene, 3).firstBuyButton));
		Assert.Equal("Fighters\n$350", TextOf(FactoryOf(scene, 1).firstBuyText));
	}

	[Fact]
	public void BuyModeCyclesOneTenAHundredAndTheCostsFollow()
	{
		Scene scene = Start();
		Factory drones = FactoryOf(scene, 0);
		drones.BuyFree();
		BuyMode buyMode = scene.manager.buyModeButton.GetComponent<BuyMode>();
		string[] labels = { "x 10", "x 100", "x 1" };
		// With one drone factory owned, ten more cost 100 × (1.05^1 + … + 1.05^10) ≈ 1320.68,
		// shown as "$1,320". A hundred cost ≈ 274,052.7, shown as "$274,052". The third switch
		// returns to x1 at 105.
		string[] costs = { "$1,320", "$274,052", "$105" };
		for (int i = 0; i < 3; i++)
		{
			buyMode.SwitchBuyMode();
			// Each switch advances the mode by one, wrapping after 2.
			Assert.Equal((i + 1) % 3, scene.manager.buyMode);
			Assert.Equal(labels[i], TextOf(scene.manager.buyModeButton));
			Assert.Equal(costs[i], TextOf(drones.costText));
		}
	}

	[Fact]
	public void FactoriesMakeShipsEachFrameAndShowTheirProgress()
	{
		Scene scene = Start();
		Factory drones = FactoryOf(scene, 0);
		drones.BuyFree();
		// A drone takes 1000 / 150 seconds.
		scene.Wait(6.5f);
		Assert.Equal(0, scene.manager.GetProducts(0));
		scene.Wait(0.5f);
		Assert.Equal(1, scene.manager.GetProducts(0));
		Assert.Equal("1", TextOf(drones.productsText));
		Assert.Equal("1 units", TextOf(drones.outputText));
		// 0.33 s into the next 6.67 s cycle, about 6.33 s remain, shown as "00:00:06". The
		// progress bar is at 0.33 / 6.67 ≈ 0.05, and the stock bar at 1 of a capacity of 100.
		Assert.Equal("00:00:06", TextOf(drones.progressTimer));
		Assert.Equal(0.05f, drones.progressBar.GetComponent<Image>().fillAmount, 3);
		Assert.Equal(0.01f, drones.productsBar.GetComponent<Image>().fillAmount, 3);
	}

	[Fact]
	public void OwningEnoughFactoriesUnlocksModsWithAnAlertThatFades()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		Factory drones = FactoryOf(scene, 0);
		// Reaching 25 drone factories earns the first drone unlock, which multiplies per-factory
		// capacity by 4.
		drones.BuyFree(25);
		// Drones Unlock 1 adds 3 to the capacity mod of 1.
		Assert.Equal(100 * 4 * 25, drones.GetTotalCap());

		// The unlock alert appears on the next frame at full alpha, and both panel and text have
		// faded to zero by 5.2 s.
		scene.Frame();
		Assert.Equal("Drones Unlock 1", TextOf(game.alertTitle));
		Assert.Equal("Capacity +3", TextOf(game.alertDesc));
		Assert.Equal("01_drone", game.alertIcon.GetComponent<Image>().overrideSprite.name);
		Assert.Equal(1f, game.alertPanel.GetComponent<Image>().alpha);
		scene.Wait(5.2f);
		Assert.Equal(0f, game.alertPanel.GetComponent<Image>().alpha);
		Assert.Equal(0f, game.alertDesc.GetComponent<Text>().alpha);

		game.OpenUnlocksMenu();
		UnlocksCanvas menu = game.unlocksCanvas.GetComponent<UnlocksCanvas>();
		Assert.True(Shown(game.unlocksCanvas));
		// The menu counts 1 of 1100 unlocks. Its drone row now shows the next requirement, 50,
		// while the fleet row at index 10 still needs 25 of every type.
		Assert.Equal("1/1100", TextOf(menu.unlockedText));
		Assert.Equal("Drones", TextOf(menu.nameText[0]));
		Assert.Equal("50", TextOf(menu.reqText[0]));
		Assert.Equal("Output +2", TextOf(menu.descText[0]));
		Assert.Equal("Fleet", TextOf(menu.nameText[10]));
		Assert.Equal("25", TextOf(menu.reqText[10]));
		Assert.True(game.tutorialPanel[7].activeSelf);
	}

	[Fact]
	public void TheUpgradesMenuListsTheNextTenAndPurchasesApplyTheirMods()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		Factory drones = FactoryOf(scene, 0);
		drones.BuyFree();
		// 30,000 credits cover the first upgrade's 27,500, leaving 2,500.
		game.credits.GetComponent<Credits>().SetCredits(30000);
		game.OpenUpgradesMenu();
		UpgradesCanvas menu = game.upgradesCanvas.GetComponent<UpgradesCanvas>();
		Assert.True(Shown(game.upgradesCanvas));
		Assert.True(game.tutorialPanel[8].activeSelf);
		Assert.Equal("Improved Drone Engineering Mk.1", TextOf(menu.nameText[0]));
		Assert.Equal("$27,500", TextOf(menu.priceText[0]));
		Assert.Equal("Drones: Output +2", TextOf(menu.descText[0]));
		Assert.Equal("Improved Dreadnought Engineering Mk.1", TextOf(menu.nameText[9]));

		game.PurchaseUpgrade(0);
		Assert.Equal(2500, game.credits.GetComponent<Credits>().credits);
		// The +2 output raises one drone factory's output from 1 to 3 units.
		Assert.Equal("3 units", TextOf(drones.outputText));
		// After a purchase, the list shifts so the next unbought upgrades fill the ten rows, and
		// the tenth is now a fleet-wide one.
		Assert.Equal("Improved Fighter Engineering Mk.1", TextOf(menu.nameText[0]));
		Assert.Equal("Fleet: Output +2", TextOf(menu.descText[9]));
	}

	[Fact]
	public void CommandersAreListedHiredAndTakeTheirCommission()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		CommandersCanvas menu = game.commandersCanvas.GetComponent<CommandersCanvas>();
		game.OpenCommandersMenu();
		Assert.True(Shown(game.commandersCanvas));
		Assert.True(game.tutorialPanel[9].activeSelf);
		Assert.Equal("The Dorktor", TextOf(menu.nameText[11]));
		Assert.Equal("Takes 7.5% of total earnings per battle", TextOf(menu.commText[3]));
		// Commander 0 is hired from the start. Hiring 3 takes the "Hired" state from 0, so only
		// one commander is hired at a time.
		Assert.Equal("Hired", TextOf(menu.hireText[0]));

		game.HireCommander(3);
		Assert.Equal("Hired", TextOf(menu.hireText[3]));
		Assert.False(Interactable(menu.hireButton[3]));
		Assert.Equal("Hire", TextOf(menu.hireText[0]));
		Assert.True(Interactable(menu.hireButton[0]));

		Engage(scene, 9);
		// Kills are what the enemy's starting 250 drones lost.
		double kills = 250 - game.GetEnemyCount(0);
		Assert.True(kills > 0);
		// Each kill pays 100, less commander 3's 7.5% commission, rounded.
		Assert.Equal(Math.Round(kills * 100 * (1 - 0.075)), game.credits.GetComponent<Credits>().credits);
		game.UpdateBattleMenu();
		Assert.Equal("Frigates, Destroyers, Cruisers +75% Defense", TextOf(game.battleCanvas.GetComponent<BattleCanvas>().commanderDesc));
	}

	[Fact]
	public void InvestorsBuyAShipTypesFactoriesAndPayOutInEachBattle()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		Factory drones = FactoryOf(scene, 0);
		InvestorsCanvas menu = game.investorsCanvas.GetComponent<InvestorsCanvas>();
		drones.BuyFree(10);
		game.OpenInvestorsMenu();
		Assert.True(Shown(game.investorsCanvas));
		Assert.True(game.tutorialPanel[10].activeSelf);
		// Ten drone factories are owned before the menu opens. The confirmation quotes $100 for
		// them, and confirming removes all ten factories.
		Assert.Equal("$0", TextOf(menu.invText[0]));

		game.OpenInvestorsConfirmationPanel(0);
		Assert.True(menu.confirmationPanel.activeSelf);
		Assert.Equal("$100", TextOf(menu.invConfirmText));
		game.ConfirmInvestors(true);
		Assert.False(menu.confirmationPanel.activeSelf);
		Assert.Equal(0, drones.amount);
		Assert.Equal("$100", TextOf(menu.invText[0]));

		// Ten investors at 10 pay 100 for each drone that stands after the battle.
		drones.BuyFree();
		game.AddProducts(50, 0, 100);
		game.itemBonus[1] = 1000;
		// The expected credits are the bounty of 100 per kill plus the investors' 10 × 10 for each
		// of the 50 drones left after the battle.
		game.CalculateBattleResults();
		Assert.Equal(50, game.GetProducts(0));
		double kills = 250 - game.GetEnemyCount(0);
		Assert.Equal(kills * 100 + 10 * 10 * 50, game.credits.GetComponent<Credits>().credits);
	}

	[Fact]
	public void BattleEngagesWinsCoolsDownAndTheEnemyReinforces()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		BattleCanvas battle = game.battleCanvas.GetComponent<BattleCanvas>();
		game.OpenBattleMenu();
		// With no ships the battle menu shows a notice instead of opening. Once a drone is owned
		// and tutorial 3 is closed, it opens.
		Assert.True(game.noticePanel.activeSelf);
		Assert.False(Shown(game.battleCanvas));

		FactoryOf(scene, 0).BuyFree();
		game.CloseTutorial(3);
		game.OpenBattleMenu();
		Assert.True(Shown(game.battleCanvas));
		Assert.False(game.noticePanel.activeSelf);
		Assert.Equal("250", TextOf(battle.enemyFrontNumText[0]));
		Assert.Equal("01_drone", battle.armyFrontIcons[0].GetComponent<Image>().overrideSprite.name);

		// One 150 s reinforcement cycle raises the enemy from 250 to 300, and the timer restarts
		// at 2:30.
		scene.Frame(150f);
		Assert.Equal(300, game.GetEnemyCount(0));
		Assert.Equal("2:30", TextOf(battle.reinforceTimer));

		// A thousand drones wipe out the enemy: its bounty, a tenth more as a bonus, and victory.
		game.AddProducts(1000, 0, 1000);
		game.CalculateBattleResults();
		Assert.Equal("-300", TextOf(battle.enemyFrontLossText[0]));
		Assert.True(battle.bonusText.activeSelf);
		Assert.Equal(300 * 100 + 125 * 100 / 10, game.credits.GetComponent<Credits>().credits);
		Assert.True(battle.victoryPanel.activeSelf);
		Assert.Equal("1", TextOf(battle.defeatedText));
		Assert.Equal("300", TextOf(battle.killsText));
		Assert.False(Interactable(battle.engageButton));

		game.CloseVictoryPanel();
		Assert.False(battle.victoryPanel.activeSelf);
		// Closing the victory panel offers the ad. The next enemy needs 4,000, which matches level
		// 2's requirement in RulesTests.
		Assert.True(battle.adConfirmPanel.activeSelf);
		Assert.Equal("0/4,000", TextOf(battle.victoryText));

		// The engage cooldown ends between 14.8 and 15.1 s later. The bonus text clears with it.
		scene.Wait(14.8f);
		Assert.False(Interactable(battle.engageButton));
		scene.Wait(0.3f);
		Assert.True(Interactable(battle.engageButton));
		Assert.False(battle.bonusText.activeSelf);
	}

	[Fact]
	public void FormationMovesShipsBetweenTheLines()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		BattleCanvas battle = game.battleCanvas.GetComponent<BattleCanvas>();
		for (int i = 0; i < 3; i++)
		{
			FactoryOf(scene, i).BuyFree();
		}
		// Moving front slot 1 (fighters, id 1) to the back leaves -1, an empty slot, at the end of
		// the front line. The remaining ships close up, and the third front panel hides.
		game.ChangeFrontFormation(1);
		Assert.Equal(new[] { 0, 2, -1 }, new[] { game.formation[0, 0], game.formation[0, 1], game.formation[0, 2] });
		Assert.Equal(1, game.formation[1, 0]);
		Assert.True(battle.armyBackPanel[0].activeSelf);
		Assert.Equal("02_fighter", battle.armyBackIcons[0].GetComponent<Image>().overrideSprite.name);
		Assert.False(battle.armyFrontPanel[2].activeSelf);

		// Moving back slot 0 forward puts the fighters into the first empty front slot, index 2,
		// and empties the back line.
		game.ChangeBackFormation(0);
		Assert.Equal(new[] { 0, 2, 1 }, new[] { game.formation[0, 0], game.formation[0, 1], game.formation[0, 2] });
		Assert.Equal(-1, game.formation[1, 0]);
		Assert.False(battle.armyBackPanel[0].activeSelf);
		Assert.Equal("02_fighter", battle.armyFrontIcons[2].GetComponent<Image>().overrideSprite.name);
	}

	[Fact]
	public void TheProfileShowsTotalsAndThisSession()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		ProfileCanvas profile = game.profileCanvas.GetComponent<ProfileCanvas>();
		// Nine drones against the starting enemy: 4 kills at 100 give 400 earnings, and all 9
		// drones are lost. The 40 victory points and the 9 built are checked as well.
		Engage(scene, 9);
		game.OpenProfileMenu();
		Assert.True(Shown(game.profileCanvas));
		Assert.Equal("4", TextOf(profile.sessionKills));
		Assert.Equal("4", TextOf(profile.totalKills));
		Assert.Equal("9", TextOf(profile.sessionLosses));
		Assert.Equal("9", TextOf(profile.totalUnitsLost[0]));
		Assert.Equal("4", TextOf(profile.totalUnitsKilled[0]));
		Assert.Equal("9", TextOf(profile.totalUnitsBuilt[0]));
		Assert.Equal("400", TextOf(profile.sessionEarnings));
		Assert.Equal("40", TextOf(profile.totalVPoints));
		Assert.Equal("0", TextOf(profile.sessionWins));
	}

	[Fact]
	public void SaveOnceTutorialThreeIsDoneAndLoadWithTheTimeAway()
	{
		// The file name is the one Away writes, inside this test's own folder.
		string path = folder + "/savedGame01.gd";
		Scene scene = Start();
		GameManager game = scene.manager;
		Login(scene, "Ada");
		FactoryOf(scene, 0).BuyFree();
		// Saving before tutorial 3 is closed writes no file.
		game.SaveGame();
		Assert.False(File.Exists(path));

		game.CloseTutorial(3);
		game.credits.GetComponent<Credits>().SetCredits(1234);
		scene.volume.musicVol = 0.25f;
		scene.volume.soundVol = 0.5f;
		// Escape requests a quit and saves on the next frame. The test resets the flag so later
		// frames run normally.
		Input.PressKey(KeyCode.Escape);
		scene.Frame();
		Assert.True(Application.quitRequested);
		Application.quitRequested = false;
		Assert.True(File.Exists(path));

		// 100 seconds away make 15 drones at 150 a second and 1000 a drone.
		Away(100);
		Scene loaded = Start();
		game = loaded.manager;
		Assert.False(game.namePanel.activeSelf);
		Assert.True(game.gamePanel.activeSelf);
		Assert.Equal(1234, game.credits.GetComponent<Credits>().credits);
		Assert.Equal(0.25f, loaded.volume.musicVol);
		Assert.Equal(0.5f, loaded.volume.soundVol);
		Assert.Equal("Ada", game.profileCanvas.GetComponent<ProfileCanvas>().playerName.GetComponent<InputField>().text);
		Assert.Equal(1, FactoryOf(loaded, 0).amount);
		Assert.Equal(15, game.GetProducts(0));
	}

	[Fact]
	public void RewardsAdsRelicsAddedTimeAndItemBonuses()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		Factory drones = FactoryOf(scene, 0);
		drones.BuyFree();

		// Five minutes: 45 drones, and two enemy reinforcements of 50.
		game.AddTime(300);
		scene.Frame();
		Assert.Equal(45, game.GetProducts(0));
		Assert.Equal(350, game.GetEnemyCount(0));

		// Under the reward the drone timer gains 300 in one second, double the usual 150. After
		// 901 s more, rewardMultiplier is back to 1.
		game.GiveReward();
		float timer = drones.timer;
		scene.Frame(1f);
		Assert.Equal(timer + 300, drones.timer, 2);
		scene.Frame(900f);
		scene.Frame();
		Assert.Equal(1f, game.rewardMultiplier);

		game.ShowAd();
		// ShowAd brings relics to 3. Adding 5 and subtracting 2 gives 6, which the store and relic
		// shop both show when opened.
		Assert.Equal("3", game.relicText.text);
		game.AddRelics(5);
		game.SubtractRelics(2);
		Assert.Equal(6, game.GetRelics());
		game.OpenStore(scene.Find("store"));
		Assert.True(scene.Find("store").activeSelf);
		Assert.Equal("6", scene.Find("store").GetComponent<Store>().relicText.text);
		game.OpenRelicShop(scene.Find("relicShop"));
		Assert.Equal("6", scene.Find("relicShop").GetComponent<RelicShop>().relicText.text);

		game.itemBonus[2] = 2;
		// A bonus with a timer of 1 survives 0.5 s and has reverted to 1 by 1.1 s.
		game.itemTimers[2] = 1;
		scene.Frame(0.5f);
		Assert.Equal(2, game.itemBonus[2]);
		scene.Frame(0.6f);
		Assert.Equal(1, game.itemBonus[2]);
	}

	[Fact]
	public void TheInfoPanelShowsAShipsStockCapacityOffenseAndDefense()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		FactoryOf(scene, 1).BuyFree();
		// Fighters hold 7 units against a capacity of 50, with base offense 5 and defense 15.
		game.AddProducts(7, 1, 50);
		game.UpdateInfoPanel(1);
		Assert.Equal("7", game.numInfo.text);
		Assert.Equal("50", game.capacityInfo.text);
		Assert.Equal("5", game.offenseInfo.text);
		Assert.Equal("15", game.defenseInfo.text);
	}

	[Fact]
	public void MenusHideTheMarketButtonsAndPanelsOpenAndClose()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		FactoryOf(scene, 0).BuyFree();
		// Opening a menu hides the credits panel and every factory's buy buttons, and disables the
		// profile and buy-mode buttons.
		game.OpenMenu(game.upgradesCanvas);
		Assert.True(Shown(game.upgradesCanvas));
		Assert.False(Interactable(game.profileButton));
		Assert.False(Interactable(game.buyModeButton));
		Assert.False(game.creditsPanel.activeSelf);
		Assert.All(game.factories, f => Assert.False(f.GetComponent<Factory>().buyButton.activeSelf));
		Assert.All(game.factories, f => Assert.False(f.GetComponent<Factory>().firstBuyButton.activeSelf));

		// Closing the menu restores them. First-buy buttons come back only for unowned factories,
		// so the owned drone factory's stays hidden.
		game.CloseMenu(game.upgradesCanvas);
		Assert.False(Shown(game.upgradesCanvas));
		Assert.True(Interactable(game.profileButton));
		Assert.True(Interactable(game.buyModeButton));
		Assert.All(game.factories, f => Assert.True(f.GetComponent<Factory>().buyButton.activeSelf));
		Assert.False(FactoryOf(scene, 0).firstBuyButton.activeSelf);
		Assert.True(FactoryOf(scene, 1).firstBuyButton.activeSelf);

		game.OpenPanel(game.creditsPanel);
		Assert.True(game.creditsPanel.activeSelf);
		game.ClosePanel(game.creditsPanel);
		Assert.False(game.creditsPanel.activeSelf);

		BattleCanvas battle = game.battleCanvas.GetComponent<BattleCanvas>();
		battle.OpenBattleTutorial();
		Assert.True(battle.battleTutorialPanel.activeSelf);
		battle.CloseBattleTutorial();
		Assert.False(battle.battleTutorialPanel.activeSelf);
	}

	[Fact]
	public void SoundsAndMusicPlayAtTheirVolumes()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		scene.volume.soundVol = 0.3f;
		scene.volume.musicVol = 0.6f;
		game.OpenBattleMenu();
		Login(scene, "Ada");
		FactoryOf(scene, 0).BuyFree(25);
		scene.Frame();
		// Each of these objects, the notice, the first tutorial, a buy button and the unlock
		// alert, should have played its SoundEffect at the sound volume.
		GameObject[] sounded = { game.noticePanel, game.tutorialPanel[0], FactoryOf(scene, 0).buyButton, game.alertPanel };
		foreach (GameObject o in sounded)
		{
			AudioSource source = o.GetComponent<SoundEffect>().source;
			Assert.True(source.isPlaying, o.name);
			Assert.Equal(0.3f, source.volume);
		}

		game.AddProducts(9, 0, 100);
		// A battle plays the engage button's sound and one of its battle sounds. Victory switches
		// the music to the "victory" clip at the music volume.
		game.CalculateBattleResults();
		BattleSoundEffect battle = game.battleCanvas.GetComponent<BattleCanvas>().engageButton.GetComponent<BattleSoundEffect>();
		Assert.True(battle.buttonSource.isPlaying);
		Assert.True(battle.source.isPlaying);
		Assert.Equal(0.3f, battle.source.volume);
		Assert.Contains(battle.source.clip, battle.sounds);

		game.ShowVictoryPanel();
		AudioSource music = game.musicPlayer.GetComponent<MusicPlayer>().source;
		Assert.True(music.isPlaying);
		Assert.Equal("victory", music.clip.name);
		Assert.Equal(0.6f, music.volume);
	}

	[Theory]
	[InlineData(1024, 768, 0f, 0.125f, 1f, 0.75f)]
	[InlineData(2000, 1000, 0.0556f, 0f, 0.8889f, 1f)]
	public void TheCameraFitsTheViewToSixteenByNineWithBars(int width, int height, float x, float y, float w, float h)
	{
		Screen.width = width;
		Screen.height = height;
		Rect rect = Start().Find("camera").GetComponent<Camera>().rect;
		// The screen size is restored before the asserts, so a failing assert still leaves later
		// tests at 1920×1080.
		Screen.width = 1920;
		Screen.height = 1080;
		Assert.Equal(x, rect.x, 3);
		Assert.Equal(y, rect.y, 3);
		Assert.Equal(w, rect.width, 3);
		Assert.Equal(h, rect.height, 3);
	}
}
