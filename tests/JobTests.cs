using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test a job (../shared/GAME.md), played through the Scene and the game's own handlers
/// as the example plays it. Each test saves into its own folder.
/// </summary>
public class JobTests : IDisposable
{
	private readonly string folder = Directory.CreateTempSubdirectory("fleet").FullName;

	public JobTests()
	{
		Application.persistentDataPath = folder;
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	public static Scene Start()
	{
		Scene scene = new Scene();
		scene.Frame();
		return scene;
	}

	public static Factory FactoryOf(Scene scene, int id)
	{
		return scene.manager.factories[id].GetComponent<Factory>();
	}

	public static void Login(Scene scene, string name)
	{
		scene.Find("nameInput").GetComponent<InputField>().text = name;
		scene.manager.Login(scene.Find("nameInput"));
	}

	[Fact]
	public void NewGameAsksForANameAndLoginOpensTheGame()
	{
		Scene scene = Start();
		GameManager game = scene.manager;
		Assert.True(game.namePanel.activeSelf);
		Assert.False(game.gamePanel.activeSelf);
		Assert.All(game.menuButtons, b => Assert.False(b.GetComponent<Button>().interactable));
		Assert.True(game.factories[0].GetComponent<Factory>().firstBuyButton.GetComponent<Button>().interactable);
		for (int i = 1; i < 10; i++)
		{
			Assert.False(game.factories[i].GetComponent<Factory>().firstBuyButton.GetComponent<Button>().interactable);
		}

		Login(scene, "");
		Assert.True(game.namePanel.activeSelf);
		Assert.False(game.gamePanel.activeSelf);

		Login(scene, "Ada");
		Assert.False(game.namePanel.activeSelf);
		Assert.False(game.gameTitle.activeSelf);
		Assert.True(game.gamePanel.activeSelf);
		Assert.True(game.tutorialPanel[0].activeSelf);
		Assert.Equal("Ada", game.profileCanvas.GetComponent<ProfileCanvas>().playerName.GetComponent<InputField>().text);
	}

	[Fact]
	public void SaveOnceTutorialThreeIsDoneAndLoadWithTheTimeAway()
	{
		string path = folder + "/savedGame01.gd";
		Scene scene = Start();
		GameManager game = scene.manager;
		Login(scene, "Ada");
		FactoryOf(scene, 0).BuyFree();
		game.SaveGame();
		Assert.False(File.Exists(path));

		game.CloseTutorial(3);
		game.credits.GetComponent<Credits>().SetCredits(1234);
		scene.volume.musicVol = 0.25f;
		scene.volume.soundVol = 0.5f;
		Input.PressKey(KeyCode.Escape);
		scene.Frame();
		Assert.True(Application.quitRequested);
		Application.quitRequested = false;
		Assert.True(File.Exists(path));

		// 100 seconds away make 15 drones at 150 a second and 1000 a drone.
		GameManager.save.lastPlayedTime = DateTime.Now.AddSeconds(-100);
		using (FileStream file = File.Create(path))
		{
			new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(file, GameManager.save);
		}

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
}
