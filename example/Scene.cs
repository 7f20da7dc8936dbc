using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Stores;

/// <summary>
/// What the game's scene holds, built in code (the scene is not written): the Manager object with
/// GameManager, and every object that its fields and the fields of the behaviours on them reach,
/// each named after where it sits, as "factories[0].costText".
/// </summary>
public class Scene
{
	public Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	public GameObject managerObject;
	public GameManager manager;
	public VolumeControl volume;

	public Scene()
	{
		managerObject = Add("Manager", null);
		manager = managerObject.AddComponent<GameManager>();
		volume = managerObject.AddComponent<VolumeControl>();
		manager.volume = volume;

		// Starting credits of 0.
		manager.credits = Add("credits", managerObject);
		manager.credits.AddComponent<Text>();
		manager.credits.AddComponent<Credits>();

		for (int i = 0; i < manager.factories.Length; i++)
		{
			GameObject factoryObject = Add("factories[" + i + "]", managerObject);
			Factory factory = factoryObject.AddComponent<Factory>();
			factory.manager = manager;
			factory.credits = manager.credits;
			Fill(factory, factoryObject);
			Sound(factory.buyButton);
			manager.factories[i] = factoryObject;
		}

		manager.unlocksCanvas = Menu<UnlocksCanvas>("unlocksCanvas");
		manager.upgradesCanvas = Menu<UpgradesCanvas>("upgradesCanvas");
		manager.commandersCanvas = Menu<CommandersCanvas>("commandersCanvas");
		manager.investorsCanvas = Menu<InvestorsCanvas>("investorsCanvas");
		manager.profileCanvas = Menu<ProfileCanvas>("profileCanvas");
		manager.battleCanvas = Menu<BattleCanvas>("battleCanvas");

		InvestorsCanvas investors = manager.investorsCanvas.GetComponent<InvestorsCanvas>();
		Sound(investors.confirmationPanel).gameObject.SetActive(false);

		ProfileCanvas profile = manager.profileCanvas.GetComponent<ProfileCanvas>();
		profile.playerName.AddComponent<InputField>();
		profile.icons = new Sprite[4];
		for (int i = 0; i < profile.icons.Length; i++)
		{
			profile.icons[i] = Resources.Load<Sprite>("Portraits/" + i);
		}

		BattleCanvas battle = manager.battleCanvas.GetComponent<BattleCanvas>();
		BattleSoundEffect battleSound = battle.engageButton.AddComponent<BattleSoundEffect>();
		battleSound.volume = volume;
		battleSound.source = battle.engageButton.AddComponent<AudioSource>();
		battleSound.buttonSource = battle.engageButton.AddComponent<AudioSource>();
		for (int i = 0; i < battleSound.sounds.Length; i++)
		{
			battleSound.sounds[i] = new AudioClip { name = "battle" + i };
		}
		battle.earningsText.SetParent(battle.earningsPanel);
		battle.victoryPanel.SetActive(false);
		battle.adConfirmPanel.SetActive(false);
		battle.battleTutorialPanel.SetActive(false);
		battle.bonusText.SetActive(false);

		Fill(manager, managerObject);

		BuyMode buyMode = manager.buyModeButton.AddComponent<BuyMode>();
		buyMode.manager = managerObject;
		manager.buyModeButton.AddComponent<Text>().text = "x 1";

		MusicPlayer music = manager.musicPlayer.AddComponent<MusicPlayer>();
		music.volume = volume;
		music.source = manager.musicPlayer.AddComponent<AudioSource>();
		music.victory = new AudioClip { name = "victory" };

		manager.videoAdButton.AddComponent<VideoAdButton>();

		foreach (GameObject panel in manager.tutorialPanel)
		{
			Sound(panel).gameObject.SetActive(false);
		}
		Sound(manager.noticePanel).gameObject.SetActive(false);
		Sound(manager.alertPanel).gameObject.SetActive(false);
		manager.alertTitle.SetParent(manager.alertPanel);
		manager.alertIcon.SetParent(manager.alertPanel);
		manager.alertDesc.SetParent(manager.alertPanel);

		// A new game shows the name panel and the title; the game panel waits for Login.
		manager.gamePanel.SetActive(false);
		Add("nameInput", manager.namePanel).AddComponent<InputField>();

		Shop<Store>("store");
		Shop<RelicShop>("relicShop");

		GameObject camera = Add("camera", null);
		camera.AddComponent<Camera>();
		camera.AddComponent<ControllingCameraAspectScript>();
	}

	public GameObject Find(string name)
	{
		objects.TryGetValue(name, out GameObject found);
		return found;
	}

	/// <summary>
	/// Runs one frame of the engine's player loop over the scene.
	/// </summary>
	public void Frame(float deltaTime = 0.1f)
	{
		PlayerLoop.RunFrame(objects.Values, deltaTime);
	}

	public void Wait(float seconds)
	{
		for (float t = 0f; t < seconds - 0.001f; t += 0.1f)
		{
			Frame();
		}
	}

	private GameObject Add(string name, GameObject parent)
	{
		GameObject o = new GameObject(name);
		if (parent != null)
		{
			o.SetParent(parent);
		}
		objects[name] = o;
		return o;
	}

	private GameObject Menu<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject canvas = Add(name, managerObject);
		canvas.AddComponent<Canvas>();
		Fill(canvas.AddComponent<T>(), canvas);
		return canvas;
	}

	private void Shop<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject panel = Add(name, managerObject);
		Fill(panel.AddComponent<T>(), panel);
		panel.SetActive(false);
	}

	private SoundEffect Sound(GameObject o)
	{
		SoundEffect sound = o.AddComponent<SoundEffect>();
		sound.volume = volume;
		sound.source = o.AddComponent<AudioSource>();
		return sound;
	}

	/// <summary>
	/// Gives each empty GameObject, GameObject[] and Text field of the behaviour a new object
	/// below its own; a field named manager points at the Manager object.
	/// </summary>
	private void Fill(MonoBehaviour behaviour, GameObject owner)
	{
		string prefix = owner == managerObject ? "" : owner.name + ".";
		foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(GameObject) && field.GetValue(behaviour) == null)
			{
				field.SetValue(behaviour, field.Name == "manager" ? managerObject : Widget(prefix + field.Name, field.Name, owner));
			}
			else if (field.FieldType == typeof(Text) && field.GetValue(behaviour) == null)
			{
				field.SetValue(behaviour, Widget(prefix + field.Name, field.Name, owner).GetComponent<Text>());
			}
			else if (field.FieldType == typeof(GameObject[]))
			{
				GameObject[] array = (GameObject[])field.GetValue(behaviour);
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = array[i] ?? Widget(prefix + field.Name + "[" + i + "]", field.Name, owner);
				}
			}
		}
	}

	/// <summary>
	/// An icon, bar, portrait, panel or button is an Image (a button is a Button too); any other
	/// widget is a Text.
	/// </summary>
	private GameObject Widget(string name, string field, GameObject parent)
	{
		GameObject o = Add(name, parent);
		string kind = field.ToLowerInvariant();
		if (kind.Contains("icon") || kind.Contains("bar") || kind.Contains("portrait") || kind.Contains("panel") || kind.Contains("button"))
		{
			o.AddComponent<Image>();
		}
		else
		{
			o.AddComponent<Text>();
		}
		if (kind.Contains("button"))
		{
			o.AddComponent<Button>();
		}
		return o;
	}
}
