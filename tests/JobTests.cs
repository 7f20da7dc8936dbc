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
}
