using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of loading: the time away made up, and the save binder.
/// </summary>
public class SaveTests : Play
{
	[Fact]
	public void LoadMakesUpTheTimeAwayWithRewardTimeTwiceAndWholeEnemyCycles()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		FactoryOf(scene, 0).BuyFree();
		game.CloseTutorial(3);
		game.GiveReward();
		game.SaveGame();
		Away(200);

		game = Start().manager;
		// 200 s at 150 a second, counted twice under the reward: 60 drones.
		Assert.Equal(60, game.GetProducts(0));
		// One 150 s cycle reinforces the enemy by 50; 50 s of the next have passed.
		Assert.Equal(300, game.GetEnemyCount(0));
		Assert.InRange(game.enemyTimer, 99f, 100f);
	}

	[Fact]
	public void ASaveNamingAForeignTypeIsRefused()
	{
		string path = Application.persistentDataPath + "/savedGame01.gd";
		void Write(object foreign)
		{
			using (FileStream file = File.Create(path))
			{
				new BinaryFormatter().Serialize(file, foreign);
			}
		}

		// Start refuses it and begins a new game: the name panel stays up, ship 2 is locked.
		Write(new ArrayList());
		Scene scene = Start();
		GameManager game = scene.manager;
		Assert.True(game.namePanel.activeSelf);
		Assert.False(Interactable(FactoryOf(scene, 1).firstBuyButton));
		foreach (object foreign in new object[] { new ArrayList(), new List<Version>(), new Version[1] })
		{
			Write(foreign);
			Assert.False(game.LoadGame());
		}
		// A corrupt save is refused too.
		File.WriteAllText(path, "garbage");
		Assert.False(game.LoadGame());

		// Each refused file was closed, so the new game saves over it and the next start loads that.
		game.CloseTutorial(3);
		game.SaveGame();
		Assert.False(Start().manager.namePanel.activeSelf);
	}
}
