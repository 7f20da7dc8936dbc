using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state (the save, the engine's clock and keys), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the Scene, as the example does. Each test class derives from it, so each
/// test has a save folder of its own.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string folder = Directory.CreateTempSubdirectory("fleet").FullName;

	protected Play()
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

	public static string TextOf(GameObject o)
	{
		return o.GetComponent<Text>().text;
	}

	public static bool Interactable(GameObject o)
	{
		return o.GetComponent<Button>().interactable;
	}

	public static bool Shown(GameObject canvas)
	{
		return canvas.GetComponent<Canvas>().enabled;
	}

	/// <summary>
	/// Takes the free drone factory, stocks it with that many drones and engages the enemy.
	/// </summary>
	public static void Engage(Scene scene, int drones)
	{
		FactoryOf(scene, 0).BuyFree();
		scene.manager.AddProducts(drones, 0, drones);
		scene.manager.CalculateBattleResults();
	}

	public static void Login(Scene scene, string name)
	{
		scene.Find("nameInput").GetComponent<InputField>().text = name;
		scene.manager.Login(scene.Find("nameInput"));
	}

	/// <summary>
	/// Moves the save's clock back as if the player had been away that long.
	/// </summary>
	public static void Away(double seconds)
	{
		GameManager.save.lastPlayedTime = DateTime.Now.AddSeconds(-seconds);
		using (FileStream file = File.Create(Application.persistentDataPath + "/savedGame01.gd"))
		{
			new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(file, GameManager.save);
		}
	}
}
