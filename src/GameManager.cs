using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Stores;

public class GameManager : MonoBehaviour {
	
	public GameObject[] factories = new GameObject[10];
	public GameObject[] unlocksProgressBar = new GameObject[10];
	public GameObject[] tutorialPanel = new GameObject[11];
	public GameObject[] menuButtons = new GameObject[6];
	public GameObject credits;
	public GameObject gamePanel;
	public GameObject namePanel;
	public GameObject unlocksCanvas;		//unlocks menu canvas
	public GameObject upgradesCanvas;		//upgrades menu canvas
	public GameObject commandersCanvas;		//commanders menu canvas
	public GameObject investorsCanvas;		//investors menu canvas
	public GameObject battleCanvas;			//battle menu canvas
	public GameObject profileCanvas;		//profile menu canvas
	public GameObject profileButton;
	public GameObject buyModeButton;
	public GameObject noticePanel;
	public GameObject creditsPanel;
	public GameObject alertPanel;
	public GameObject alertTitle;
	public GameObject alertIcon;
	public GameObject alertDesc;
	public GameObject musicPlayer;
	public GameObject portrait;
	public GameObject videoAdButton;
	public GameObject gameTitle;
	public VolumeControl volume;
	public Text offenseInfo;
	public Text defenseInfo;
	public Text numInfo;
	public Text capacityInfo;
	public Text relicText;

	/// <summary>
	/// Length in seconds of one enemy refresh cycle, used by Update, AddTime and the offline
	/// catch-up in LoadData.
	/// </summary>
	private const float updateTime = 150f;
	private string playerName = "Player";

	private const int maxFormation = 10;

	//Formats large numbers into named strings for the UI
	private NumberNames numbers = new NumberNames();

	//Main list of data objects for products which represents the players army on defense
	private List<Products> products = new List<Products>();
	//Main list of data objects for investor names and investment calculations
	private List<Investors> investors = new List<Investors>();
	//Main list of data objects for unlocks names and descriptions
	private List<Unlocks> unlocks = new List<Unlocks>();
	//Main list of data objects for product names, unlock names, and unlock related modifiers
	private List<Upgrades> upgrades = new List<Upgrades>();
	//Main list of data objects for commander names/mods and descriptions
	private List<Commanders> commanders = new List<Commanders>();

	//an instance of the enemy class and related methods
	private Enemy enemy = new Enemy();

	//the variable to store the currently selected commander as an index under "commanders"
	private int commander;
	//stores the index of the last unlock reached per factory, for the progress bars on the main menu screens
	private int[] currentUnlock = new int[10];
	//stores the buy mode: 0, 1 or 2 for buying 1, 10 or 100 factories at a time
	public int buyMode;
	//stores the current number of commanders so that we don't need to call list.count
	private int maxCommanders;
	
	//Time it takes to start a battle in seconds.
	public float battleTime = 15f;
	//Counter ongoing throughout the game that gets set to reset enemy units after they have been defeated, or at regular intervals.
	public float enemyTimer = updateTime;

	/// <summary>
	/// Static, so the last loaded or saved state outlives any single GameManager instance.
	/// </summary>
	public static Saves save = new Saves();

	/// <summary>
	/// The first index is the line, 0 front and 1 back; the second is the slot. Each entry is a
	/// product ID 0–9, or -1 for empty. Each line is kept packed to the left, because the swaps in
	/// ChangeFrontFormation and ChangeBackFormation read slot 0 when a line holds one unit.
	/// </summary>
	public int[,] formation = new int[2,10];
	
	private double[] totalBuilt = new double[10];
	private double[] unitKills = new double[10];
	private double[] unitLosses = new double[10];
	private double victoryPoints;
	private double battleKills;
	private double battleLosses;
	private double currentKills;
	private double currentLosses;
	private double currentEarnings;
	private double currentVPoints;
	private double currentWins;
	
	private double totalKills;
	private double totalLosses;
	private double totalEarnings;
	private double totalVPoints;
	private double totalWins;

	private float fadeTimer;
	private bool faded = true;

	private List<int> unlockAlerts = new List<int>();	//unlocks that should generate an alert over the main menu screen

	//Array of booleans to track if a tutorial panel has already been seen and closed
	public bool[] tutorialDone = new bool[11];

	/// <summary>
	/// Share of incoming firepower each line absorbs: front 75%, back 25%.
	/// </summary>
	static readonly float[] defMod = { 0.75f, 0.25f };
	/// <summary>
	/// Outgoing damage weight per line: front 1.25, back 0.75.
	/// </summary>
	static readonly float[] damageMod = { 1.25f, 0.75f };

	private float rewardTimer;
	/// <summary>
	/// 900 s, or 15 minutes, per reward; GiveReward adds it to whatever remains.
	/// </summary>
	private float rewardTime = 900f;
	public float rewardMultiplier = 1f;

	//An array of doubles for the bonus modifiers applied via Items in the store
	public double[] itemBonus = { 1d, 1d, 1d, 1d, 1d };
	//An array of floats for the timers each item has on how long it will last
	public float[] itemTimers = new float[5];

	//How many seconds the game will autosave
	public float saveTimer = 30f;

	//Whether the game is paused or focused
	public bool paused = false;

	//Names and icons to match up with the index of each ship as they appear in the datafiles
	private static readonly string[] names = { "Drones", "Fighters", "Interceptors", "Bombers", "Gunships", "Corvettes", "Frigates", "Destroyers", "Cruisers", "Dreadnoughts", "Fleet" };
	private static readonly string[] icons = { "01_drone", "02_fighter", "03_interceptor", "04_bomber", "05_gunship", "06_corvette", "07_frigate", "08_destroyer", "09_cruiser", "10_dreadnought", "11_fleet" };

	private int relics;
	
	void Start () {
		AdBuddizBinding.SetAndroidPublisherKey ("YOUR_ANDROID_PUBLISHER_KEY");
		AdBuddizBinding.SetIOSPublisherKey ("TEST_PUBLISHER_KEY_IOS");
		AdBuddizBinding.CacheAds ();
		AdBuddizBinding.RewardedVideo.Fetch ();

		//Need to show the alert panel in order to make it initially transparent since it is disabled by default.
		alertPanel.SetActive (true);
		// A fade time of 0 applies the alpha at once, so both panels start invisible until a later
		// fade brings them in.
		FadeGameObject (alertPanel, 0f, 0f);
		FadeGameObject (battleCanvas.GetComponent<BattleCanvas> ().earningsPanel, 0f, 0f);

		//Initialize IDs for all factory objects index based starting at 0 for drones.
		for (int i = 0; i < maxFormation; i++) {
			// Factory ID i must match the index used by products, investors and the names and
			// icons arrays.
			factories [i].GetComponent<Factory> ().SetID (i);
		}
		//Reset formation back to -1 for default with no units.
		for (int i = 0; i < maxFormation; i++) {
			formation [0, i] = -1;
			formation [1, i] = -1;
		}

		//Populate the lists for of all the products/unlocks/etc
		InitProducts ();
		// InitProducts must run first, because InitUnlocks and InitInvestors read products[i].
		InitUnlocks ();
		InitUpgrades ();
		InitCommanders ();
		InitInvestors ();

		//Keep these menus on by default, but deactivate the canvas component so that the objects all activated by default.  Otherwise things listed don't work well.  Or at least calling GetComponent doesn't work well.
		unlocksCanvas.SetActive (true);
		unlocksCanvas.GetComponent<Canvas> ().enabled = false;
		upgradesCanvas.SetActive (true);
		upgradesCanvas.GetComponent<Canvas> ().enabled = false;
		commandersCanvas.SetActive (true);
		commandersCanvas.GetComponent<Canvas> ().enabled = false;
		investorsCanvas.SetActive (true);
		investorsCanvas.GetComponent<Canvas> ().enabled = false;
		battleCanvas.SetActive (true);
		battleCanvas.GetComponent<Canvas> ().enabled = false;
		profileCanvas.SetActive (true);
		profileCanvas.GetComponent<Canvas> ().enabled = false;

		//If the save file is found then load the game, override the first time play prompts and set the appropriate player name
		if (File.Exists (Application.persistentDataPath + "/savedGame01.gd") && LoadGame ()) {
			ClosePanel(namePanel);
			OpenPanel(gamePanel);
			gameTitle.SetActive(false);
		}
		//Otherwise a new game is being played
		//Need to disable build buttons of Factories besides Drone.
		else {
			// Starts at 1, so on a new game only the drone factory can be bought.
			for (int i = 1; i < maxFormation; i++) {
				factories[i].GetComponent<Factory>().firstBuyButton.GetComponent<Button>().interactable = false;
			}
			//Also disable all the menu buttons until the tutorial unlocks them.
			for (int i = 0; i < menuButtons.Length; i++) {
				// CloseTutorial(3) re-enables these from index 1 upward.
				menuButtons[i].GetComponent<Button>().interactable = false;
			}
		}
	}
	
	//The main update loop that tracks the timers, saving, rewards and enemy updates
	void Update () {
		enemyTimer -= Time.deltaTime;
		fadeTimer -= Time.deltaTime;
		saveTimer -= Time.deltaTime;
	
		// Item timers keep counting below zero, and while a timer is at or below zero its bonus is
		// forced back to 1 every frame.
		for (int i = 0; i < itemTimers.Length; i++) {
			itemTimers[i] -= Time.deltaTime;
			if (itemTimers[i] <= 0f) {
				itemBonus[i] = 1d;
			}
		}

		//if the enemy timer has expired, update the enemy, refresh the battle menu and save
		if (enemyTimer <= 0f) {
			enemyTimer = updateTime;
			enemy.UpdateEnemy(1);
			UpdateBattleMenu ();
			SaveGame();
		}

		// rewardMultiplier stays as set while rewardTimer is positive and returns to 1 once it
		// runs out.
		if (rewardTimer > 0) {
			rewardTimer -= Time.deltaTime;
		}
		else {
			rewardMultiplier = 1f;
		}

		if (saveTimer <= 0f) {
			SaveGame();
		}

		//Quit game when escape key is pressed
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SaveGame();
			Application.Quit ();
		}
			
		ShowUnlockAlert ();
	}

	void OnGUI() {
		if (paused) {
			SaveGame();
		}
	}

	void OnApplicationPause(bool pauseStatus) {
		paused = pauseStatus;
	}

	void OnApplicationFocus(bool hasFocus) {
		paused = !hasFocus;
	}

	//Make a list of All unlocks that can happen in the game and initialize their values
	void InitUnlocks() {
		int level = 1;
		int req = 0;
		int outputMod = 0;
		int capMod = 0;
		float speedMod = 0f;
		UnlocksCanvas temp = unlocksCanvas.GetComponent<UnlocksCanvas>();

		//Load product icons into the unlock UI
		for (int i = 0; i < maxFormation; i++) {
			temp.icon [i].GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> (products [i].icon);
		}
		//Load fleet icon for the overall unlocks
		temp.icon [maxFormation].GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> ("11_fleet");

		// Builds levels 1–100 with eleven entries per level, so the list holds 1,100 unlocks.
		// Entry (level − 1) × 11 + category always sits at the same index. SaveData writes no
		// unlock state.
		while (level <= 100) {
			//Start easy and make unlocks take longer to achieve.
			if (level < 5) {
				// req is cumulative, so each level adds to the one before. Levels 1–4 need 25, 50,
				// 75 and 100; level 5 needs 150; level 10 needs 450; level 25 needs 2,200; level
				// 50 needs 11,100; level 100 needs 36,100.
				req += 25;
				outputMod = 2;
				capMod = 3;
				speedMod = 0.03f;
			} else if (level < 10) {
				req += 50;
				outputMod = 2;
				capMod = 4;
				speedMod = 0.05f;
			} else if (level < 25) {
				req += 100;
				outputMod = 2;
				capMod = 4;
				speedMod = 0.075f;
			} else if (level < 50) {
				req += 350;
				outputMod = 3;
				capMod = 5;
				speedMod = 0.1f;
			} else {
				req += 500;
				outputMod = 4;
				capMod = 10;
				speedMod = 0.2f;
			}

			//produce 11 unlocks for each level that amounts to a full set of every ship that can always be counted on to be correct.
			for (int i = 0; i < 11; i++) {
				// level % 16 picks which values a level passes. Levels 16, 32, 48, 64, 80 and 96
				// fall to the default and pass all three. All eleven categories of one level share
				// the same requirement and mods.
				switch (level % 16) {
					case 1:
						unlocks.Add(new Unlocks(i, level, names[i], req, 0, capMod, 0f));
						break;
					case 2:
						unlocks.Add(new Unlocks(i, level, names[i], req, outputMod, 0, 0f));
						break;
					case 3:
						unlocks.Add(new Unlocks(i, level, names[i], req, 0, 0, speedMod));
						break;
					case 4:
						unlocks.Add(new Unlocks(i, level, names[i], req, outputMod, capMod, 0f));
						break;
					case 5:
						unlocks.Add(new Unlocks(i, level, names[i], req, 0, capMod, 0f));
						break;
					case 6:
						unlocks.Add(new Unlocks(i, level, names[i], req, outputMod, 0, 0f));
						break;
					case 7:
						unlocks.Add(new Unlocks(i, level, names[i], req, 0, 0, speedMod));
						break;
					case 8:
						unlocks.Add(new Unlocks(i, level, names[i], req, 0, capMod, speedMod));
						break;
					case 9:
						unlocks.Add(new Unlocks(i, level, names[i], req, 0, capMod, 0f));
						break;
					case 10:
						unlocks.Add(new Unlocks(i, level, names[i], req, outputMod, 0, 0f));
						break;
					case 11:
						unlocks.Add(new Unlocks(i, level, names[i], req, 0, 0, speedMod));
						break;
					case 12:
						unlocks.Add(new Unlocks(i, level, names[i], req, outputMod, 0, speedMod));
						break;
					case 13:
						unlocks.Add(new Unlocks(i, level, names[i], req, 0, capMod, 0f));
						break;
					case 14:
						unlocks.Add(new Unlocks(i, level, names[i], req, outputMod, 0, 0f));
						break;
					case 15:
						unlocks.Add(new Unlocks(i, level, names[i], req, 0, 0, speedMod));
						break;
					default:
						unlocks.Add(new Unlocks(i, level, names[i], req, outputMod, capMod, speedMod));
						break;
				}
			}
			level++;
		}
	}

	//Make a list of all the upgrade objects
	void InitUpgrades() {
		int i = 1;
		int j = 1;
		double cost = 0;
		double baseCost = 25000;
		double costCoeff = 1.1;
		string[] upg = {"Drone", "Fighter", "Interceptor", "Bomber", "Gunship", "Corvette", "Frigate", "Destroyer", "Cruiser", "Dreadnought", "Overall"};

		// Each tier adds 53 entries: 11 engineering, 11 storage and 11 production (the last of
		// each being the Overall category 10), then 10 weapons and 10 hull. List order is the save
		// format: LoadData reapplies save.upgrades by index, and UpdateUpgradesMenu offers locked
		// entries in this order.
		while (i <= 10)
		{
			for (int k = 0; k < 11; k++)
			{
				// Cost grows with the running counter j times the tier i, so every entry costs
				// more than the one before, and tiers jump sharply. Example: the first Mk.1
				// upgrade costs floor(25,000 × 1.1) = 27,500. The last Mk.1 (j = 53) costs about
				// 3.9 million. The first Mk.2 (j = 54, exponent 108) costs about 740 million.
				cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
				upgrades.Add(new Upgrades("Improved " + upg[k] + " Engineering Mk." + i, k, cost, 2, 0, 0f, 0, 0, icons[k], names[k]));
				j++;
			}
			for (int k = 0; k < 11; k++)
			{
				cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
				upgrades.Add(new Upgrades("Improved " + upg[k] + " Storage Mk." + i, k, cost, 0, 3, 0f, 0, 0, icons[k], names[k]));
				j++;
			}
			for (int k = 0; k < 11; k++)
			{
				cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
				upgrades.Add(new Upgrades("Improved " + upg[k] + " Production Mk." + i, k, cost, 0, 0, 0.1f, 0, 0, icons[k], names[k]));
				j++;
			}
			//weapon
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[0] + " Weapons Mk." + i,  0, cost, 0, 0, 0f, 1, 0, icons[0], names[0]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[1] + " Weapons Mk." + i,  1, cost, 0, 0, 0f, 2, 0, icons[1], names[1]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[2] + " Weapons Mk." + i,  2, cost, 0, 0, 0f, 4, 0, icons[2], names[2]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[3] + " Weapons Mk." + i,  3, cost, 0, 0, 0f, 10, 0, icons[3], names[3]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[4] + " Weapons Mk." + i,  4, cost, 0, 0, 0f, 25, 0, icons[4], names[4]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[5] + " Weapons Mk." + i,  5, cost, 0, 0, 0f, 15, 0, icons[5], names[5]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[6] + " Weapons Mk." + i,  6, cost, 0, 0, 0f, 85, 0, icons[6], names[6]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[7] + " Weapons Mk." + i,  7, cost, 0, 0, 0f, 350, 0, icons[7], names[7]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[8] + " Weapons Mk." + i,  8, cost, 0, 0, 0f, 250, 0, icons[8], names[8]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[9] + " Weapons Mk." + i,  9, cost, 0, 0, 0f, 850, 0, icons[9], names[9]));
			j++;
			//defense
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[0] + " Hull Mk." + i,  0, cost, 0, 0, 0f, 0, 2, icons[0], names[0]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[1] + " Hull Mk." + i,  1, cost, 0, 0, 0f, 0, 5, icons[1], names[1]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[2] + " Hull Mk." + i,  2, cost, 0, 0, 0f, 0, 12, icons[2], names[2]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[3] + " Hull Mk." + i,  3, cost, 0, 0, 0f, 0, 7, icons[3], names[3]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[4] + " Hull Mk." + i,  4, cost, 0, 0, 0f, 0, 85, icons[4], names[4]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[5] + " Hull Mk." + i,  5, cost, 0, 0, 0f, 0, 100, icons[5], names[5]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[6] + " Hull Mk." + i,  6, cost, 0, 0, 0f, 0, 400, icons[6], names[6]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[7] + " Hull Mk." + i,  7, cost, 0, 0, 0f, 0, 750, icons[7], names[7]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[8] + " Hull Mk." + i,  8, cost, 0, 0, 0f, 0, 1250, icons[8], names[8]));
			j++;
			cost = Math.Floor(baseCost * Math.Pow(costCoeff, j * i));
			upgrades.Add(new Upgrades("Improved " + upg[9] + " Hull Mk." + i,  9, cost, 0, 0, 0f, 0, 3500, icons[9], names[9]));
			j++;
			i++;
		}
	}

	//Make a list of all the commander objects
	void InitCommanders() {
		// Modifier arrays are indexed by ship type 0–9, and 1 is neutral. The second argument is
		// the fraction of battle earnings taken as commission. List order is the index saved as
		// the commander.
		commanders.Add(new Commanders("A.I. Kitana", 0.0, new float[]{1.5f,1,1,1,1,1,1,1,1,1}, new float[]{1,1,1,1,1,1,1,1,1,1}, "Drones +50% Offense", "Icons/A_02"));
		commanders.Add(new Commanders("Lieutenant Starbarks", 0.05, new float[]{1,1.5f,1.5f,1.5f,1,1,1,1,1,1}, new float[]{1,1,1,1,1,1,1,1,1,1}, "Fighters, Interceptors, Bombers +50% Offense", "Icons/F_02"));
		commanders.Add(new Commanders("Captain Raynodes", 0.075, new float[]{1,1,1,1,1,1.25f,1.25f,1,1,1}, new float[]{1,1,1,1,1,2,2,1,1,1}, "Corvettes, Frigates +25% Offense, +100% Defense", "Icons/M_02"));
		commanders.Add(new Commanders("Captain Kehr-Erk", 0.075, new float[]{1,1,1,1,1,1,1,1,1,1}, new float[]{1,1,1,1,1,1,1.75f,1.75f,1.75f,1}, "Frigates, Destroyers, Cruisers +75% Defense", "Icons/M_07"));
		commanders.Add(new Commanders("Commander Chepard", 0.1, new float[]{2,1,1,1,1,1,2,1,1,1}, new float[]{2,1,1,1,1,1,2,1,1,1}, "Drones, Frigates +100% Offense/Defense", "Icons/M_08"));
		commanders.Add(new Commanders("Commander Kays", 0.1, new float[]{1.5f,1.5f,1.5f,1.5f,1.5f,1.5f,2.5f,1.5f,1.5f,1.5f}, new float[]{0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,2.5f,0.5f,0.5f,0.5f}, "(Frigates +150% Offense/Defense) (Everything else +50% Offense, -50% Defense)", "Icons/F_11"));
		commanders.Add(new Commanders("General Bahn Sawlo", 0.15, new float[]{1,1,1,1,3,3,1,1,1,1}, new float[]{1,1,1,1,3,3,0.5f,0.5f,0.5f,1}, "(Gunships, Corvettes +200% Offense/Defense) (Frigates, Destroyers, Cruisers -50% Defense)", "Icons/M_01"));
		commanders.Add(new Commanders("Admiral Udama", 0.2, new float[]{1,1.75f,1.75f,1,1,1,1,1,2.5f,1}, new float[]{1,1,1,1,1,1,1,1,2.5f,1}, "(Fighters, Interceptors +75% Offense) (Cruisers +150% Offense/Defense)", "Icons/M_05"));
		commanders.Add(new Commanders("Admiral Ying", 0.2, new float[]{1.25f,1.25f,1.25f,1.25f,1.25f,1.25f,1.25f,1.25f,1.25f,1.25f}, new float[]{1.25f,1.25f,1.25f,1.25f,1.25f,1.25f,1.25f,1.25f,1.25f,1.25f}, "Everything +25% Offense/Defense", "Icons/M_03"));
		commanders.Add(new Commanders("Grand Admiral Blackbar", 0.25, new float[]{1,1.5f,1.5f,1.5f,1,1,1.5f,1.5f,1.5f,1}, new float[]{1,1.5f,1.5f,1.5f,1,1,1.5f,1.5f,1.5f,1}, "Fighters, Interceptors, Bombers, Frigates, Destroyers, Cruisers + 50% Offense/Defense", "Icons/K_02"));
		commanders.Add(new Commanders("Lord Fader", 0.35, new float[]{1,1,3,1,1,1,1,1,1,3}, new float[]{1,1,3,1,1,1,1,1,1,3}, "Interceptors, Dreadnoughts +200% Offense/Defense", "Icons/A_17"));
		commanders.Add(new Commanders("The Dorktor", 0.5, new float[]{0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f,0.5f}, new float[]{2.5f,2.5f,2.5f,2.5f,2.5f,2.5f,2.5f,2.5f,2.5f,2.5f}, "Everything +150% Defense, -50% Offense", "Icons/A_12"));

		maxCommanders = commanders.Count;
		
		CommandersCanvas tempCanvas = commandersCanvas.GetComponent<CommandersCanvas>();
		for (int j = 0; j < maxCommanders; j++) {
			tempCanvas.icon[j].GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(commanders[j].icon);
			tempCanvas.nameText[j].GetComponent<Text>().text = commanders[j].name;
			tempCanvas.descText[j].GetComponent<Text>().text = commanders[j].description;
			// Example: a commission of 0.075 is shown as 7.5%.
			tempCanvas.commText[j].GetComponent<Text>().text = "Takes " + Math.Round(commanders[j].commission*100,1) + "% of total earnings per battle";
		}
		
		//If we saved a commander then set the UI appropriately to look like the commander is hired
		if(commander != -1) {
			tempCanvas.hireButton[commander].GetComponent<Button>().interactable = false;
			tempCanvas.hireText[commander].GetComponent<Text>().text = "Hired";
		}
	}
	
	void InitProducts() {
		//Load the Products and their data in from scratch.
		//Index must correspond to the factory number.
		products.Add(new Products("Drones", "01_drone", 1, 3, 5));
			Factory tempFactory = factories[0].GetComponent<Factory>();
			tempFactory.output = 1;
			tempFactory.capacity = 100;
			tempFactory.speed = 150f;
			tempFactory.SetBaseCost(100);
			tempFactory.coefficient = 1.05;
			tempFactory.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(products[0].icon);
			tempFactory.SetCurrentCosts();
		/****************************************************************/
		products.Add(new Products("Fighters", "02_fighter", 2, 5, 15));
			tempFactory = factories[1].GetComponent<Factory>();
			tempFactory.output = 1;
			tempFactory.capacity = 50;
			tempFactory.speed = 45f;
			tempFactory.SetBaseCost(350);
			tempFactory.coefficient = 1.05;
			tempFactory.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(products[1].icon);
			tempFactory.firstBuyText.GetComponent<Text>().text = products[1].name + "\n$" + tempFactory.GetBaseCostAmounts();
			tempFactory.SetCurrentCosts();
		/****************************************************************/
		products.Add(new Products("Interceptors", "03_interceptor", 3, 10, 35));
			tempFactory = factories[2].GetComponent<Factory>();
			tempFactory.output = 1;
			tempFactory.capacity = 40;
			tempFactory.speed = 37.5f;
			tempFactory.SetBaseCost(850);
			tempFactory.coefficient = 1.05;
			tempFactory.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(products[2].icon);
			tempFactory.firstBuyText.GetComponent<Text>().text = products[2].name + "\n$" + tempFactory.GetBaseCostAmounts();
			tempFactory.SetCurrentCosts();
		/****************************************************************/
		products.Add(new Products("Bombers", "04_bomber", 4, 30, 20));
			tempFactory = factories[3].GetComponent<Factory>();
			tempFactory.output = 1;
			tempFactory.capacity = 35;
			tempFactory.speed = 30f;
			tempFactory.SetBaseCost(1000);
			tempFactory.coefficient = 1.05;
			tempFactory.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(products[3].icon);
			tempFactory.firstBuyText.GetComponent<Text>().text = products[3].name + "\n$" + tempFactory.GetBaseCostAmounts();
			tempFactory.SetCurrentCosts();
		/****************************************************************/
		products.Add(new Products("Gunships", "05_gunship", 5, 75, 250));
			tempFactory = factories[4].GetComponent<Factory>();
			tempFactory.output = 1;
			tempFactory.capacity = 25;
			tempFactory.speed = 7.5f;
			tempFactory.SetBaseCost(7500);
			tempFactory.coefficient = 1.05;
			tempFactory.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(products[4].icon);
			tempFactory.firstBuyText.GetComponent<Text>().text = products[4].name + "\n$" + tempFactory.GetBaseCostAmounts();
			tempFactory.SetCurrentCosts();
		/****************************************************************/
		products.Add(new Products("Corvettes", "06_corvette", 6, 50, 350));
			tempFactory = factories[5].GetComponent<Factory>();
			tempFactory.output = 1;
			tempFactory.capacity =20;
			tempFactory.speed = 6f;
			tempFactory.SetBaseCost(10000);
			tempFactory.coefficient = 1.05;
			tempFactory.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(products[5].icon);
			tempFactory.firstBuyText.GetComponent<Text>().text = products[5].name + "\n$" + tempFactory.GetBaseCostAmounts();
			tempFactory.SetCurrentCosts();
		/****************************************************************/
		products.Add(new Products("Frigates", "07_frigate", 7, 250, 1250));
			tempFactory = factories[6].GetComponent<Factory>();
			tempFactory.output = 1;
			tempFactory.capacity = 10;
			tempFactory.speed = 1.5f;
			tempFactory.SetBaseCost(38500);
			tempFactory.coefficient = 1.05;
			tempFactory.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(products[6].icon);
			tempFactory.firstBuyText.GetComponent<Text>().text = products[6].name + "\n$" + tempFactory.GetBaseCostAmounts();
			tempFactory.SetCurrentCosts();
		/****************************************************************/
		products.Add(new Products("Destroyers", "08_destroyer", 8, 1000, 2000));
			tempFactory = factories[7].GetComponent<Factory>();
			tempFactory.output = 1;
			tempFactory.capacity = 5;
			tempFactory.speed = 0.45f;
			tempFactory.SetBaseCost(100000);
			tempFactory.coefficient = 1.05;
			tempFactory.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(products[7].icon);
			tempFactory.firstBuyText.GetComponent<Text>().text = products[7].name + "\n$" + tempFactory.GetBaseCostAmounts();
			tempFactory.SetCurrentCosts();
		/****************************************************************/
		products.Add(new Products("Cruisers", "09_cruiser", 9, 750, 3500));
			tempFactory = factories[8].GetComponent<Factory>();
			tempFactory.output = 1;
			tempFactory.capacity = 3;
			tempFactory.speed = 0.15f;
			tempFactory.SetBaseCost(150000);
			tempFactory.coefficient = 1.05;
			tempFactory.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(products[8].icon);
			tempFactory.firstBuyText.GetComponent<Text>().text = products[8].name + "\n$" + tempFactory.GetBaseCostAmounts();
			tempFactory.SetCurrentCosts();
		/****************************************************************/
		products.Add(new Products("Dreadnoughts", "10_dreadnought", 10, 2500, 10000));
			tempFactory = factories[9].GetComponent<Factory>();
			tempFactory.output = 1;
			tempFactory.capacity = 1;
			tempFactory.speed = 0.075f;
			tempFactory.SetBaseCost(500000);
			tempFactory.coefficient = 1.05;
			tempFactory.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(products[9].icon);
			tempFactory.firstBuyText.GetComponent<Text>().text = products[9].name + "\n$" + tempFactory.GetBaseCostAmounts();
			tempFactory.SetCurrentCosts();
	}

	//Make a list of all the investor objects
	void InitInvestors() {
		// Order must match products and factories, since both are indexed by ship ID.
		investors.Add(new Investors("Drones", 10));
		investors.Add(new Investors("Fighters", 35));
		investors.Add(new Investors("Interceptors", 85));
		investors.Add(new Investors("Bombers", 100));
		investors.Add(new Investors("Gunships", 750));
		investors.Add(new Investors("Corvettes", 1000));
		investors.Add(new Investors("Frigates", 3850));
		investors.Add(new Investors("Destroyers", 10000));
		investors.Add(new Investors("Cruisers", 15000));
		investors.Add(new Investors("Dreadnoughts", 50000));

		//Load product icons into the investors UI
		InvestorsCanvas temp = investorsCanvas.GetComponent<InvestorsCanvas>();
		for (int i = 0; i < maxFormation; i++) {
			temp.icon [i].GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> (products [i].icon);
			temp.nameText[i].GetComponent<Text>().text = products[i].name;
		}
	}

	public void GetInvestors(int num) {
		// The investor count grows by whatever SellFactories reports as sold.
		double sold = factories[num].GetComponent<Factory>().SellFactories(investors[num].num);
		investors[num].num += sold;
	}

	public void OpenInvestorsConfirmationPanel(int num)
	{
		InvestorsCanvas tempCanvas = investorsCanvas.GetComponent<InvestorsCanvas>();
		tempCanvas.confirmationPanel.SetActive(true);
		tempCanvas.confirmationPanel.GetComponentInParent<SoundEffect>().PlaySound();
		tempCanvas.selection = num;
		// The preview counts only factories beyond those already sold to investors, never below 0.
		tempCanvas.invConfirmText.GetComponent<Text>().text = "$" + numbers.GetNames(investors[num].CalculateInvestments(Math.Max(0, (factories[num].GetComponent<Factory>().amount - investors[num].num))), 2);
	}
	
	public void ConfirmInvestors(bool choice)
	{
		InvestorsCanvas tempCanvas = investorsCanvas.GetComponent<InvestorsCanvas>();
		if(choice){
			GetInvestors(tempCanvas.selection);
			tempCanvas.invText[tempCanvas.selection].GetComponent<Text>().text = "$"+numbers.GetNames(investors[tempCanvas.selection].GetTotalInvestments(),2);
		}
		tempCanvas.confirmationPanel.SetActive(false);
	}
	
	//fades all images within a passed in gameobject
	public void FadeGameObject(GameObject panel, float fade, float time) {
		// Includes the object's own Graphic, and fades follow scaled time.
		Graphic[] tempArray = panel.GetComponentsInChildren<Graphic>();
		for (int i = 0; i < tempArray.Length; i++)
			tempArray [i].CrossFadeAlpha(fade, time, false);
	}
	
	//popup alert (top right of pc screen) for unlocks that have been completed
	public void ShowUnlockAlert() {
		// Alerts are shown first in, first out. Each stays up 5 s, then fades out over 0.5 s
		// before the next is taken, so a burst of unlocks plays out one at a time.
		if (fadeTimer < 0) {
			if (faded == false) {
				fadeTimer = 0.5f;
				FadeGameObject (alertPanel, 0f, 0.5f);
				faded = true;
			} 
			else {
				if (unlockAlerts.Count > 0) {
					int i = unlockAlerts[0];
					unlockAlerts.RemoveAt(0);
					fadeTimer = 5f;
					alertIcon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(icons[unlocks[i].category]);
					alertTitle.GetComponent<Text>().text = unlocks[i].name + " Unlock " + unlocks[i].level;
					alertDesc.GetComponent<Text>().text = unlocks[i].description;
					alertPanel.GetComponent<SoundEffect>().PlaySound();
					FadeGameObject (alertPanel, 1f, 0.5f);
					faded = false;
				}
			}
		}
	}
	public void EnableUnlock(int num, bool alert = true) {
		unlocks[num].unlocked = true;
		int tempCat = unlocks[num].category;
		// Category maxFormation, 10, is the fleet category and applies to all ten factories; zero
		// mods are skipped.
		if (tempCat == maxFormation) {
			for (int i = 0; i < maxFormation; i++) {
				if (unlocks[num].outputMod > 0) {
					factories[i].GetComponent<Factory>().AddOutputMod(unlocks[num].outputMod);
				}
				if (unlocks[num].speedMod > 0) {
					factories[i].GetComponent<Factory>().AddSpeedMod(unlocks[num].speedMod);
				}
				if (unlocks[num].capMod > 0) {
					factories[i].GetComponent<Factory>().AddCapacityMod(unlocks[num].capMod);
				}
			}
		}
		else {
			if (unlocks[num].outputMod > 0) {
				factories[tempCat].GetComponent<Factory>().AddOutputMod(unlocks[num].outputMod);
			}
			if (unlocks[num].speedMod > 0) {
				factories[tempCat].GetComponent<Factory>().AddSpeedMod(unlocks[num].speedMod);
			}
			if (unlocks[num].capMod > 0) {
				factories[tempCat].GetComponent<Factory>().AddCapacityMod(unlocks[num].capMod);
			}
		}
		// Passing alert as false applies the mods without a popup.
		if (alert == true) {
			unlockAlerts.Add (num);
			ShowUnlockAlert ();
		}
	}
	//Called by the main menu button to buy upgrades
	public void PurchaseUpgrade (int index) {
		// The menu slot index is mapped to the list index that UpdateUpgradesMenu recorded.
		int curr = upgradesCanvas.GetComponent<UpgradesCanvas>().num[index];
		// A slot with no locked upgrade left to show holds -1 and sells nothing.
		if (curr == -1) {
			return;
		}
		credits.GetComponent<Credits> ().SubtractCredits (upgrades [curr].cost);
		EnableUpgrade (curr);
	}
	
	//enables the unlock function of a procedural upgrade
	
	public void EnableUpgrade(int num) {
		upgrades[num].unlocked = true;
		int tempCat = upgrades[num].category;
		if (tempCat == maxFormation) {
			for (int i = 0; i < maxFormation; i++) {
				if (upgrades[num].outputMod > 0) {
					factories[i].GetComponent<Factory>().AddOutputMod(upgrades[num].outputMod);
				}
				if (upgrades[num].speedMod > 0) {
					factories[i].GetComponent<Factory>().AddSpeedMod(upgrades[num].speedMod);
				}
				if (upgrades[num].capMod > 0) {
					factories[i].GetComponent<Factory>().AddCapacityMod(upgrades[num].capMod);
				}
				if (upgrades[num].offenseMod > 0) {
					products[i].offenseMod += upgrades[num].offenseMod;
				}
				if (upgrades[num].defenseMod > 0) {
					products[i].defenseMod += upgrades[num].defenseMod;
				}
			}
		}
		else {
			if (upgrades[num].outputMod > 0) {
				factories[tempCat].GetComponent<Factory>().AddOutputMod(upgrades[num].outputMod);
			}
			if (upgrades[num].speedMod > 0) {
				factories[tempCat].GetComponent<Factory>().AddSpeedMod(upgrades[num].speedMod);
			}
			if (upgrades[num].capMod > 0) {
				factories[tempCat].GetComponent<Factory>().AddCapacityMod(upgrades[num].capMod);
			}
			if (upgrades[num].offenseMod > 0) {
				products[tempCat].offenseMod += upgrades[num].offenseMod;
			}
			if (upgrades[num].defenseMod > 0) {
				products[tempCat].defenseMod += upgrades[num].defenseMod;
			}
		}
		UpdateUpgradesMenu ();
		// Schedules an autosave 3 s later. This also happens for every upgrade replayed by
		// LoadData.
		saveTimer = 3f;
	}

	//Enable a commander and load it into a battle
	public void HireCommander(int num) {
		// Hiring takes nothing up front; the commission comes off each battle's earnings.
		commander = num;
		UpdateCommandersMenu();
	}
	
	//Set the data for the factories for when they generate/use resources

	public void AddProducts(double num, int ID, double cap) {
		//If num is greater than the capacity of the storage then set it to that amount.
		double temp = Math.Min(cap, products[ID].num + num);
		//Update amounts generated
		totalBuilt[ID] += temp - products[ID].num;
		//Update UI and used capacity
		products[ID].num = temp;
		// totalBuilt counts only what fit under cap. A stack already above cap is cut down to it,
		// and the difference is subtracted. Example: 90 held, cap 100 and 25 added give 100, with
		// 10 counted as built.
		profileCanvas.GetComponent<ProfileCanvas> ().totalUnitsBuilt [ID].GetComponent<Text>().text = numbers.GetNames (totalBuilt [ID], 0);
		battleCanvas.GetComponent<BattleCanvas>().UpdateArmyByID(ID, numbers.GetNames(products[ID].num,3));
	}

	public double GetProducts(int ID) {
		return products[ID].num;
	}

	public void ResetProducts(int ID) {
		products[ID].num = 0;
		battleCanvas.GetComponent<BattleCanvas>().UpdateArmyByID(ID, numbers.GetNames(products[ID].num, 3));
	}
	
	public void UseCredits(double num) {
		credits.GetComponent<Credits>().SubtractCredits(num);
	}
	
	//Called from the main menu to get access
	public void CreateNewEnemy() {
		enemy.CreateNewEnemy(false);
	}

	//All these functions are used to add and evaluate the total number of units within a stack
	public double GetTotalArmyUnits() {
		double cnt = 0;
		for (int i = 0; i < maxFormation; i++) {
			cnt += products[i].num;
		}
		return cnt;
	}
	
	public double GetTotalEnemyUnits() {
		double cnt = 0;
		for (int i = 0; i < enemy.army.Count; i++) {
			cnt += enemy.army[i].num;
		}
		return cnt;
	}

	//Calculate the results when a battle ends and load them into the UI
	public void CalculateBattleResults() {
		//If for some reason, there are no enemy units, then create some
		if (enemy.army.Count == 0) {
			enemy.CreateNewEnemy(true);
		}
		//Get access to battle canvas UI callbacks
		BattleCanvas tempCanvas = battleCanvas.GetComponent<BattleCanvas>();
		//play a sound effect
		tempCanvas.engageButton.GetComponent<BattleSoundEffect>().PlayButton();
		
		//Set up pip creation byte variables: army normalized damage
		double[] tempArmyDamage = new double[2];
		//Enemy normalized damage
		double[] tempEnemyDamage = new double[2];
		//Total damage on either side
		double armyTotPips = 0;
		double enemyTotPips = 0;
		
		//Create 2D arrays for tracking damage to units
		int[,] enemyFormation = new int[2,maxFormation];
		double[] armyCasualties = new double[maxFormation];
		double[] enemyKills = new double[maxFormation];
		
		//Keep track of the number of units that can attack in the formations
		int[] armyCount = new int[2];
		int[] enemyCount = new int[2];
		
		//Commander modifiers
		double[] eCommanderOffenseMod = new double[maxFormation];
		double[] eCommanderDefenseMod = new double[maxFormation];
		
		//update the counts above based on the strength of the armies.
		double totalArmyUnits = GetTotalArmyUnits();
		double totalEnemyUnits = GetTotalEnemyUnits();
		
		double[] countMods = {1, 1};
		//Army receives more pips (or less) from the correct counter.
		//Not being able to gain more added to the enemy so that it gets changed up
		//when battle is won.
		countMods[0] = Math.Min(1.5, Math.Max(0.5, totalArmyUnits/Math.Max(1, totalEnemyUnits)));
		countMods[1] = Math.Min(1.5, Math.Max(0.5, totalEnemyUnits/Math.Max(1,totalArmyUnits)));
		
		//Initialize arrays
		for (int i = 0; i < 2; i++) {
			for (int j = 0; j < maxFormation; j++) {
				enemyFormation[i,j] = enemy.formation[i,j];
				if (enemyFormation[i,j] != -1) {
					enemyCount[i]++;
				}
				if (formation[i,j] != -1) {
					armyCount[i]++;
				}
			}
		}
		
		//Adjust weapons and the attacks to account for commanders
		if (commander != -1) {
			for (int i = 0; i < maxFormation; i++) {
				//Set commander offense modifier
				eCommanderOffenseMod [i] = commanders [commander].offenseMod [i];
				//Set commander defense modifier
				eCommanderDefenseMod [i] = commanders [commander].defenseMod [i];
			}
		}
		//No commander, no damage modifier
		else {
			for (int i = 0; i < maxFormation; i++) {
				eCommanderOffenseMod [i] = 1f;
				eCommanderDefenseMod [i] = 1f;
			}
		}
		
		//Calc damage of Army front and back lines.  First index 0 = front, 1 = back.  Second index is shipID.
		for (int i = 0; i < 2; i++) {
			for (int j = 0; j < maxFormation; j++) {
				//Calc player damage
				if (formation [i, j] != -1) {
					tempArmyDamage [i] += products [formation [i, j]].GetTotalDamage () * eCommanderOffenseMod [formation [i, j]];
				}
				//Calc enemy damage
				if (enemyFormation [i, j] != -1) {
					tempEnemyDamage [i] += enemy.army [enemyFormation [i, j]].GetTotalDamage ();
				}
			}
		}
		
		//Apply the battle mods
		for (int i = 0; i < 2; i++) {
			// damageMod weights the front line at 1.25 and the back line at 0.75. itemBonus[0]
			// scales player damage and itemBonus[3] scales enemy damage; Update resets each to 1
			// when its item timer runs out. The product is truncated to whole pips.
			tempArmyDamage[i] = (int)((float)tempArmyDamage[i] * damageMod[i] * countMods[0]*itemBonus[0]);
			tempEnemyDamage[i] = (int)((float)tempEnemyDamage[i] * damageMod[i] * countMods[1]*itemBonus[3]);
		}
		
		//Calc Total firepower which will then be used to determine how many kills were inflicted on each side
		//During the battle.  Inflict at least 1 casualty for the sake of the game pacing.
		armyTotPips = tempArmyDamage[0] + tempArmyDamage[1];
		enemyTotPips = tempEnemyDamage [0] + tempEnemyDamage [1];
		
		//If damage is created on either side, then simulate a fight
		if(armyTotPips > 0 && enemyTotPips > 0) {
			//Enable sound effect
			tempCanvas.engageButton.GetComponent<BattleSoundEffect>().PlaySound();
			//Set up variables for the fight
			double firepower = armyTotPips;
			double[] share = new double[2];
			int tempDefense = 0;
			int tempID = -1;
			double tempDamage = 0;
			double earnings = 0;
			//Set up a calculation loop that will calculate up to 5 times in order to allow for full front line defense
			int lim = 0;
			// Up to five passes let firepower left over from partial kills spread again across the
			// surviving stacks. The loop stops early once the pool is used up or the enemy has
			// less than one unit in total.
			while (firepower > 0 && lim < 5) {
				//Calc based on defensive damage reduction modifier and the number of ships that can take damage, front and back.
				for (int i = 0; i < 2; i++){
					// Each line takes its defMod share of the remaining firepower, 75% front and
					// 25% back, split evenly over the ship types on that line. Example: 1,000 pips
					// against two front types and one back type give 375 to each front type and
					// 250 to the back. A line with no ships divides by zero, which in double
					// yields infinity instead of throwing. That value is never read, because the
					// line has no slots.
					share[i] = firepower * defMod[i]/enemyCount[i];
				}
				//For both sides of the line
				for (int j = 0; j < 2; j++) {
					//For the number of available ships in the line
					for (int k = 0; k < maxFormation; k++) {
						tempID = enemyFormation[j, k];
						if (tempID != -1) {
							tempDefense = enemy.army[tempID].GetIndividualDefense();
							//Inflict damage
							if (share[j] >= tempDefense) {
								// Kills are whole units and never exceed the stack. Example: a
								// 375-pip share against defense 50, with itemBonus[4] at 1, kills
								// 7 and consumes 350 pips. The 25 left over stay in the pool for
								// the next pass. A share below one unit's defense kills nothing
								// and is spent anyway.
								tempDamage = Math.Round(Math.Min(enemy.army[tempID].num, Math.Floor(share[j]/(tempDefense*itemBonus[4]))), 0);
								firepower -= tempDamage * tempDefense;
								enemyKills[tempID] += tempDamage;
								enemy.army[tempID].num -= Math.Min(enemy.army[tempID].num, tempDamage);
							}
							else {
								firepower -= share[j];
							}
						}
					}
				}
				//sum up to see if the enemy has any remaining firing units
				if (GetTotalEnemyUnits() < 1) {
					firepower = 0;
				}
				lim++;
			}
			
			//Back up above loops to inflict damage to the army formation
			firepower = enemyTotPips;
			lim = 0;
			while (firepower > 0 && lim < 5) {
				for (int i = 0; i < 2; i++) {
					share[i] = firepower * defMod[i]/armyCount[i];
				}
				for (int j = 0; j < 2; j++) {
					for (int k = 0; k < maxFormation; k++) {
						tempID = formation[j, k];
						if (tempID != -1) {
							// The commander defense modifier is applied per ship type, and the
							// result is truncated to an int before it is compared with the line's
							// share. itemBonus[1] then scales it only for the kill count, not for
							// the pips consumed.
							tempDefense = (int)(products[tempID].GetIndividualDefense() * eCommanderDefenseMod[tempID]);
							if (share[j] >= tempDefense) {
								tempDamage = Math.Round(Math.Min(products[tempID].num, Math.Floor(share[j]/(tempDefense*itemBonus[1]))), 0);
								firepower -= tempDamage * tempDefense;
								armyCasualties[tempID] += tempDamage;
								products[tempID].num -= Math.Min(products[tempID].num, tempDamage);
							}
							else {
								firepower  -= share[j];
							}
						}
					}
				}
				if (GetTotalArmyUnits() < 1) {
					firepower = 0;
				}
				lim++;
			}
			
			//Load kills into the UI and determine earnings from the kills.
			for (int j = 0; j <maxFormation; j++) {
				for (int k = 0; k < 2; k++) {
					//Add army kills, velocity pips, and finalize number of ship units, and add investment earnings
					if (formation [k, j] != -1) {
						// Investor earnings use the stack size after this battle's casualties,
						// since products[].num was already reduced above.
						earnings += investors[formation[k,j]].investment * investors[formation[k, j]].num * products[formation[k,j]].num;
						battleLosses += armyCasualties [formation [k, j]];
						currentLosses += armyCasualties[formation[k,j]];
						totalLosses += armyCasualties[formation[k,j]];
						unitLosses[formation[k,j]] += armyCasualties [formation [k, j]];
						factories [formation [k, j]].GetComponent<Factory> ().UpdateTotalCap ();
						tempCanvas.SetArmy (k, j, true, numbers.GetNames (products [formation [k, j]].num, 3), "-" + numbers.GetNames (armyCasualties [formation [k, j]], 3),
						                          products [formation [k, j]].icon, "" + products [formation [k, j]].GetIndividualOffense (),
						                          "" + products [formation [k, j]].GetIndividualDefense ());
					}
					else {
						tempCanvas.SetArmy(k, j, false, "", "", "", "", "");
					}
					//Add enemy kills, velocity pips, and finalize number of ship units, and add bounty and some battle pip bonus for VP
					if (enemyFormation[k, j] != -1) {
						earnings += enemy.army[enemyFormation[k, j]].bounty*enemyKills[enemyFormation[k, j]];
						// Each kill is worth twice the unit's individual defense in victory
						// points, because the same defense value is added to itself.
						double tempVPoints = (enemy.army[enemyFormation[k,j]].GetIndividualDefense() + enemy.army[enemyFormation[k,j]].GetIndividualDefense())*enemyKills[enemyFormation[k,j]];
						victoryPoints += tempVPoints;
						currentVPoints += tempVPoints;
						totalVPoints += tempVPoints;
						battleKills += enemyKills[enemyFormation[k,j]];
						currentKills += enemyKills[enemyFormation[k,j]];
						totalKills += enemyKills[enemyFormation[k,j]];
						unitKills[enemyFormation[k, j]] += enemyKills[enemyFormation[k, j]];
						tempCanvas.SetEnemy(k, j, true, numbers.GetNames(enemy.army[enemyFormation[k,j]].num,3), "-" + numbers.GetNames(enemyKills[enemyFormation[k,j]],0),
						                          enemy.army[enemyFormation[k,j]].icon, "" + enemy.army[enemyFormation[k,j]].GetIndividualOffense(),
						                          "" + enemy.army[enemyFormation[k,j]].GetIndividualDefense());
					}
					else {
						tempCanvas.SetEnemy(k, j, false, "", "", "", "", "");
					}
				}
			}
			
			//check if the enemy loses, and then throw the official damage to the enemy and
			//calculate spoils and determine if they should reset with new stats/groupings/random sprites
			if (GetTotalEnemyUnits() < 1) {
				// UpdateEnemy runs before the bonus loop below, so the tenth-share bounty and
				// victory-point bonus are read from the army counts as they stand after that call.
				// The enemy refresh timer also restarts.
				enemy.UpdateEnemy(1);
				enemyTimer = updateTime;
				//Give full spoils
				for (int i = 0; i < maxFormation; i++) {
					for (int j = 0; j < 2; j++) {
						if (enemyFormation [j, i] != -1) {
							earnings += enemy.army [enemyFormation [j, i]].bounty * enemy.army [enemyFormation [j, i]].num / 10;
							victoryPoints += (enemy.army [enemyFormation [j, i]].GetIndividualDefense () +
								enemy.army [enemyFormation [j, i]].GetIndividualDefense ()) * enemy.army [enemyFormation [j, i]].num / 10;
						}
					}
				}
				tempCanvas.bonusText.SetActive (true);
			}
			
			//Subtract commander's earnings
			earnings -= earnings*commanders[commander].commission;
			earnings = Math.Round(Math.Max(0, earnings*(itemBonus[2])));
			credits.GetComponent<Credits>().AddCredits(earnings);				
			totalEarnings += earnings;
			currentEarnings += earnings;
			victoryPoints = Math.Max(0, victoryPoints);
			tempCanvas.engageTimer = battleTime;
			tempCanvas.engageButton.GetComponent<Button>().interactable = false;
			tempCanvas.earningsText.GetComponent<Text>().text = "+$" + numbers.GetNames(earnings,2);
			FadeGameObject(tempCanvas.earningsPanel, 1f, 0.5f);
			tempCanvas.fadeTimer = 5f;
			//Reset the victory bar if the player has defeated the enemy.
			if (victoryPoints >= enemy.victoryReq) {
				currentWins++;
				totalWins++;
				ShowVictoryPanel();
			}
			//Update the progress bar if the victory point requirements are not met yet
			else {
				tempCanvas.victoryBar.GetComponent<Image>().fillAmount = (float)(victoryPoints / enemy.victoryReq);
				tempCanvas.victoryText.GetComponent<Text>().text = numbers.GetNames(victoryPoints, 3) + "/" + numbers.GetNames(enemy.victoryReq, 3) + " V.Points";
			}
			SaveGame ();
		}
	}
	
	public void ShowVictoryPanel() {
		//Use music player to change up music.
		musicPlayer.GetComponent<MusicPlayer>().PlayVictory();
		
		BattleCanvas tempCanvas = battleCanvas.GetComponent<BattleCanvas>();
		//Make visible
		tempCanvas.victoryPanel.SetActive(true);
		
		//Load text
		tempCanvas.defeatedText.GetComponent<Text>().text = "" + enemy.level;
		tempCanvas.killsText.GetComponent<Text>().text = "" + currentKills;
		tempCanvas.lossesText.GetComponent<Text>().text = "" + currentLosses;
		
		//Create new enemies and reset timer
		enemy.CreateNewEnemy(false);
		enemyTimer = updateTime;
	}
	
	public void CloseVictoryPanel() {
		BattleCanvas tempCanvas = battleCanvas.GetComponent<BattleCanvas>();
		//Reset victory points
		victoryPoints = 0;
		//Update the main UI
		UpdateBattleMenu ();
		//Reset the main UI
		tempCanvas.victoryBar.GetComponent<Image>().fillAmount = 0f;
		tempCanvas.victoryText.GetComponent<Text>().text = "0/" + numbers.GetNames(enemy.victoryReq, 3);
		//Hide panel
		tempCanvas.victoryPanel.SetActive(false);
		tempCanvas.adConfirmPanel.SetActive(true);
	}
	
	//Save and Load the game state with all the pertinent data
	public void SaveData() {
		save.saved = true;
		save.playerName = playerName;
		save.lastPlayedTime = DateTime.Now;
		// This stores the elapsed part of the current enemy cycle, not the time left; LoadData
		// adds it to the offline time.
		save.timerRemainder = updateTime - enemyTimer;
		save.credits = credits.GetComponent<Credits>().credits;
		save.commander = commander;
		save.enemyLevel = enemy.level;
		save.victoryReq = enemy.victoryReq;
		save.victoryPoints = victoryPoints;
		for (int i = 0; i < 11; i++) {
			save.tutorialDone [i] = tutorialDone [i];
		}
		//unit data
		for (int i = 0; i < maxFormation; i++) {
			save.products[i] = products[i].num;
			save.investors[i] = investors[i].num;
			save.factories[i] = factories[i].GetComponent<Factory>().amount;
			save.factoryTimers[i] = factories[i].GetComponent<Factory>().timer;
			save.formation[0,i] = formation[0,i];
			save.formation[1,i] = formation[1,i];
			save.enemyCapacity[i] = enemy.capacity[i];
			save.enemyOutput[i] = enemy.output[i];
			save.totalBuilt[i] = totalBuilt[i];
			save.unitKills[i] = unitKills[i];
			save.unitLosses[i] = unitLosses[i];
		}
		save.videoAdTimer = videoAdButton.GetComponent<VideoAdButton>().timer;
		save.rewardTimer = rewardTimer;
		//save upgrades
		save.upgrades.Clear();
		for (int i = 0; i < upgrades.Count; i++) {
			save.upgrades.Add(upgrades[i].unlocked);
		}
		//save enemy
		save.enemyArmy = new List<Products>(enemy.army);
		save.portrait = profileCanvas.GetComponent<ProfileCanvas>().currentIcon;
		save.musicVol = volume.musicVol;
		save.soundVol = volume.soundVol;
		save.totalKills = totalKills;
		save.totalLosses = totalLosses;
		save.totalEarnings = totalEarnings;
		save.totalWins = totalWins;
		save.totalVPoints = totalVPoints;
		save.relics = relics;
	}
	
	//Load all the pertinent data back into the game
	public void LoadData() {
		// Seconds since the last save, read from the local clock. This value drives the ad button
		// timer, the reward timer, each factory timer and the number of enemy refresh cycles
		// replayed below.
		float timePassed = (float)(DateTime.Now - save.lastPlayedTime).TotalSeconds;
		
		credits.GetComponent<Credits>().SetCredits(save.credits);
		playerName = save.playerName;
		commander = save.commander;
		enemy.level = save.enemyLevel;
		enemy.victoryReq = save.victoryReq;
		victoryPoints = save.victoryPoints;
		for (int i = 0; i < 11; i++) {
			tutorialDone [i] = save.tutorialDone [i];
		}
		ProfileCanvas tempCanvas = profileCanvas.GetComponent<ProfileCanvas>();
		tempCanvas.playerName.GetComponent<InputField>().text = playerName;
		tempCanvas.currentIcon = save.portrait;
		tempCanvas.portrait.GetComponent<Image>().overrideSprite = tempCanvas.icons[save.portrait];
		portrait.GetComponent<Image>().overrideSprite = tempCanvas.icons[save.portrait];
		volume.musicVol = save.musicVol;
		volume.soundVol = save.soundVol;
		totalKills = save.totalKills;
		totalLosses = save.totalLosses;
		totalEarnings = save.totalEarnings;
		totalWins = save.totalWins;
		totalVPoints = save.totalVPoints;
		relics = save.relics;
		
		//Apply upgrades
		for (int i = 0; i < save.upgrades.Count; i++) {
			if (save.upgrades[i])
				EnableUpgrade(i);
		}
		
		//Load enemy
		enemy.army = new List<Products>(save.enemyArmy);
		videoAdButton.GetComponent<VideoAdButton> ().timer += timePassed;
		// This must run before the factory loop, which reads the reduced value. Time spent away
		// consumes the saved reward time, never going below 0.
		rewardTimer = Math.Max (0, save.rewardTimer - timePassed);
		//load unit data
		for (int i = 0; i < maxFormation; i++) {
			products[i].num = save.products[i];
			investors[i].num = save.investors[i];
			if(save.factories[i] > 0) {
				Factory temp = factories[i].GetComponent<Factory>();
				temp.BuyFree(save.factories[i],false);
				float tempSpeed = factories[i].GetComponent<Factory>().GetSpeedPerSecond();
				// The part of the offline time covered by the reward is counted a second time.
				// Example: 600 s of reward saved and 400 s away leave 200 s. Each factory then
				// gets 400 s of normal progress plus 400 s extra.
				float extraTimePassed = (save.rewardTimer - rewardTimer) * tempSpeed;
				temp.timer = save.factoryTimers[i] + timePassed * tempSpeed + extraTimePassed;
			}
			formation[0, i] = save.formation[0, i];
			formation[1, i] = save.formation[1, i];
			enemy.capacity[i] = save.enemyCapacity[i];
			enemy.output[i] = save.enemyOutput[i];
			totalBuilt[i] = save.totalBuilt[i];
			unitKills[i] = save.unitKills[i];
			unitLosses[i] = save.unitLosses[i];
		}

		
		// The part of the enemy cycle already elapsed at save time is added back, then whole 150 s
		// cycles are replayed at once. Example: saved with 50 s left (100 s elapsed) and 320 s
		// away gives 420 s. Two cycles run, and the new timer is 150 − (420 − 300) = 30 s.
		timePassed += save.timerRemainder;
		int count = (int)(timePassed/updateTime);
		enemyTimer = updateTime - (timePassed - updateTime*count);
		if (count > 0) {
			enemy.UpdateEnemy(count);
		}
		ChangeEnemyFormation ();
	}
	
	//Overriding data methods
	public void SaveGame() {
		// Nothing is written until tutorial 3 has been closed. Until then, Start keeps treating
		// the player as new, with the name prompt and locked buttons. saveTimer is reset only when
		// a save actually happens.
		if (tutorialDone [3]) {
			SaveData();
			BinaryFormatter bf = new BinaryFormatter();
			// File.Create overwrites the previous save in place.
			FileStream file = File.Create(Application.persistentDataPath + "/savedGame01.gd");
			bf.Serialize(file, save);
			file.Close();
			saveTimer = 30f;
		}
	}
	
	// A save that is corrupt or that the binder refuses loads nothing, and Start begins a new game.
	public bool LoadGame() {
		BinaryFormatter bf = new BinaryFormatter();
		// The binder must be set before Deserialize, since it limits which types the file can
		// instantiate.
		bf.Binder = new SaveGameBinder();
		using (FileStream file = File.Open(Application.persistentDataPath + "/savedGame01.gd", FileMode.Open)) {
			try {
				save = (Saves)bf.Deserialize(file);
			}
			catch (SerializationException e) {
				Debug.Log(e.Message);
				return false;
			}
		}
		
		LoadData();
		return true;
	}

	
	//Changing the buy mode off of the menu
	public void ChangeBuyMode (int num) {
		buyMode = num;
		for (int i = 0; i < maxFormation; i++) {
			factories[i].GetComponent<Factory>().UpdateUI(num);
		}
	}

	
	//New Menus need to turn off the market buttons/menus to prevent accidental
	//button presses.  They should only be usable from the main page.
	
	//Main menu buttons to open menu pages
	
	public void OpenUnlocksMenu() {
		OpenMenu(unlocksCanvas);
		int temp;
		UnlocksCanvas tempCanvas = unlocksCanvas.GetComponent<UnlocksCanvas>();
		int unlockCount = unlocks.Where (item => (item.unlocked == true)).Count ();
		int unlockMax = unlocks.Count;
		tempCanvas.unlockedText.GetComponent<Text> ().text = unlockCount + "/" + unlockMax;
		for (int i = 0; i < 11; i++) {
			// The first locked entry of a category is its lowest level, since InitUnlocks adds
			// levels in order.
			temp = unlocks.FindIndex(item => item.category == i && item.unlocked == false);
			if (temp != -1) {
				tempCanvas.nameText[i].GetComponent<Text>().text = unlocks[temp].name;
				tempCanvas.reqText[i].GetComponent<Text>().text = "" + unlocks[temp].requirement;
				tempCanvas.descText[i].GetComponent<Text>().text = unlocks[temp].description;
			} else {
				tempCanvas.reqText[i].GetComponent<Text>().text = "N/A";
				tempCanvas.descText[i].GetComponent<Text>().text = "N/A";
			}
		}
		if (!tutorialDone [7]) {
			OpenTutorial (7);
		}
	}

	
	public void UpdateUpgradesMenu() {
		int j = 0;
		UpgradesCanvas tempCanvas = upgradesCanvas.GetComponent<UpgradesCanvas> ();
		for (int i = 0; i < maxFormation; i++) {
			// j carries over between slots, so the ten slots show the next ten locked upgrades in
			// list order. num maps each slot back to its list index.
			tempCanvas.num[i] = -1;
			for (; j < upgrades.Count; j++) {
				if (!upgrades[j].unlocked) {
					tempCanvas.nameText[i].GetComponent<Text>().text = upgrades[j].name;
					tempCanvas.priceText[i].GetComponent<Text>().text = "$" + numbers.GetNames(upgrades[j].cost,2);
					tempCanvas.descText[i].GetComponent<Text>().text = upgrades[j].description;
					tempCanvas.icon[i].GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(upgrades[j].icon);
					tempCanvas.num[i] = j;
					j++;
					break;
				}
			}
		}
	}
	
	
	public void OpenUpgradesMenu() {
		OpenMenu(upgradesCanvas);
		UpdateUpgradesMenu();
		if (!tutorialDone [8]) {
			OpenTutorial (8);
		}
	}

	
	public void UpdateCommandersMenu() {
		CommandersCanvas tempCanvas = commandersCanvas.GetComponent<CommandersCanvas> ();
		for (int i = 0; i < maxCommanders; i++) {
			//Enable and reset all the hire buttons to default
			tempCanvas.hireButton[i].GetComponent<Button>().interactable = true;
			tempCanvas.hireText[i].GetComponent<Text>().text = "Hire";
		}
		if (commander != -1) {
			//Disable and rename hire button for the commander
			tempCanvas.hireButton[commander].GetComponent<Button>().interactable = false;
			tempCanvas.hireText[commander].GetComponent<Text>().text = "Hired";
		}
	}
	
	public void OpenCommandersMenu() {
		OpenMenu(commandersCanvas);
		UpdateCommandersMenu();
		if (!tutorialDone [9]) {
			OpenTutorial (9);
		}
	}
	
	public void OpenInvestorsMenu() {
		OpenMenu(investorsCanvas);
		InvestorsCanvas tempCanvas = investorsCanvas.GetComponent<InvestorsCanvas> ();
		for (int i = 0; i < maxFormation; i++) {
			tempCanvas.invText[i].GetComponent<Text>().text = "$" + numbers.GetNames(investors[i].GetTotalInvestments(),2);
		}
		if (!tutorialDone [10]) {
			OpenTutorial (10);
		}
	}
	
	public void UpdateBattleMenu() {
		BattleCanvas tempCanvas = battleCanvas.GetComponent<BattleCanvas>();
		for (int j = 0; j < maxFormation; j++) {
			for (int i = 0; i < 2; i++) {
				if (formation [i, j] != -1) {
					tempCanvas.SetArmy (i, j, true, numbers.GetNames (products [formation [i, j]].num, 3), string.Empty,
					                    products [formation [i, j]].icon, "" + products [formation [i, j]].GetIndividualOffense (),
					                    "" + products [formation [i, j]].GetIndividualDefense ());
				} else {
					tempCanvas.SetArmy (i, j, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				}
				if (enemy.formation [i, j] != -1) {
					tempCanvas.SetEnemy (i, j, true, numbers.GetNames (enemy.army [enemy.formation [i, j]].num, 3), string.Empty,
					                    enemy.army [enemy.formation [i, j]].icon, "" + enemy.army [enemy.formation [i, j]].GetIndividualOffense (),
					                    "" + enemy.army [enemy.formation [i, j]].GetIndividualDefense ());
				} else {
					tempCanvas.SetEnemy (i, j, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				}
			}
		}
		tempCanvas.commanderIcon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(commanders[commander].icon);
		tempCanvas.commanderDesc.GetComponent<Text>().text = commanders[commander].description;
		tempCanvas.victoryBar.GetComponent<Image>().fillAmount = (float)(victoryPoints/enemy.victoryReq);
		tempCanvas.victoryText.GetComponent<Text>().text = numbers.GetNames(victoryPoints,3) + "/" + numbers.GetNames(enemy.victoryReq,3) + " V.Points";
	}
	
	public void OpenBattleMenu() {
		//See if the player has completed the minimum requirements to buy something
		double totalFactories = 0;
		for (int i = 0; i < maxFormation; i++) {
			totalFactories += factories[i].GetComponent<Factory>().amount;
		}
		//If the player can buy something and they've seen the tutorial then open the battle menu
		if (totalFactories > 0 && tutorialDone [3]) {
			OpenMenu(battleCanvas);
			battleCanvas.GetComponent<BattleCanvas>().victoryPanel.SetActive(false);
			UpdateBattleMenu();
		} else {
			OpenPanel(noticePanel);
			noticePanel.GetComponentInParent<SoundEffect>().PlaySound();
		}

		if (tutorialDone [2]) {
			CloseTutorial (3);
		}
		if (!tutorialDone [4]) {
			OpenTutorial(4);
			battleCanvas.GetComponent<BattleCanvas>().engageButton.GetComponent<Button>().interactable = false;
		}
	}
	
	//need to open the Profile Canvas menu and put all the all-time game records and totals from each unit
	public void OpenProfileMenu() {
		ProfileCanvas tempCanvas = profileCanvas.GetComponent<ProfileCanvas>();
		for (int i = 0; i < maxFormation; i++) {
			tempCanvas.totalUnitsLost[i].GetComponent<Text>().text = numbers.GetNames(unitLosses[i], 0);
			tempCanvas.totalUnitsKilled[i].GetComponent<Text>().text = numbers.GetNames(unitKills[i], 0);
		}
		tempCanvas.sessionEarnings.GetComponent<Text>().text = numbers.GetNames(currentEarnings, 2);
		tempCanvas.sessionKills.GetComponent<Text>().text = numbers.GetNames(currentKills, 0);
		tempCanvas.sessionLosses.GetComponent<Text>().text = numbers.GetNames(currentLosses, 0);
		tempCanvas.sessionVPoints.GetComponent<Text>().text = numbers.GetNames(currentVPoints, 3);
		tempCanvas.sessionWins.GetComponent<Text>().text = numbers.GetNames(currentWins, 0);
		tempCanvas.totalEarnings.GetComponent<Text>().text = numbers.GetNames(totalEarnings, 2);
		tempCanvas.totalKills.GetComponent<Text>().text = numbers.GetNames(totalKills, 0);
		tempCanvas.totalLosses.GetComponent<Text>().text = numbers.GetNames(totalLosses, 0);
		tempCanvas.totalVPoints.GetComponent<Text>().text = numbers.GetNames(totalVPoints, 3);
		tempCanvas.totalWins.GetComponent<Text>().text = numbers.GetNames(totalWins, 0);
		OpenMenu(profileCanvas);
	}
	
	//close a single panel UI
	public void ClosePanel (GameObject panel) {
		panel.SetActive (false);
	}
	
	//open a single panel UI
	
	public void OpenPanel (GameObject panel) {
		panel.SetActive (true);
	}

	public void OpenMenu(GameObject canvas) {
		canvas.GetComponent<Canvas> ().enabled = true;
		profileButton.GetComponent<Button>().interactable = false;
		buyModeButton.GetComponent<Button> ().interactable = false;
		creditsPanel.SetActive (false);
		noticePanel.SetActive (false);
		for (int i = 0; i < maxFormation; i++) {
			Factory tempFactory = factories[i].GetComponent<Factory>();
			tempFactory.buyButton.SetActive(false);
			tempFactory.firstBuyButton.SetActive(false);
		}
	}
	
	public void CloseMenu(GameObject canvas) {
		canvas.GetComponent<Canvas> ().enabled = false;
		profileButton.GetComponent<Button>().interactable = true;
		buyModeButton.GetComponent<Button> ().interactable = true;
		for (int i = 0; i < maxFormation; i++) {
			Factory tempFactory = factories[i].GetComponent<Factory>();
			tempFactory.buyButton.SetActive(true);
			// The first-buy button returns only for types not yet owned.
			if (tempFactory.amount == 0) {
				tempFactory.firstBuyButton.SetActive(true);
			}
		}
	}

	//Enemy API
	
	//To the enemy class for use
	public double GetEnemyCount(int num) {
		return enemy.army [num].num;
	}

	public void ChangeEnemyFormation(){
		enemy.ChangeFormation();
		UpdateBattleMenu ();
	}
	
	//API for the battle setup menu
	public int GetArmyCount(int line) {
		int cnt = 0;
		for (int i = 0; i < maxFormation; i++) {
			if (formation [line, i] != -1) {
				cnt++;
			}
		}
		return cnt;
	}
	
	public void ChangeFrontFormation(int num) {
		//Get immediate capacity of each line
		int[] cnt = new int[2];
		cnt [0] = GetArmyCount (0);
		cnt [1] = GetArmyCount (1);
		
			//If more than one unit on the front line, then shift everything to its right to the left
			//and add a unit to the back line that was on the front line
			if (cnt [0] > 1) {
				int temp = formation [0, num];
				for (int i = 0; i < maxFormation; i++) {
					if (formation [1, i] == -1) {
						// The unit goes to the first empty back slot, and the shift below closes
						// the gap in the front.
						formation[1,i] = temp;
						break;
					}
				}
				for (int i = num; i < (maxFormation-1); i++) {
					formation [0, i] = formation [0, i+1];
				}
				formation[0,(maxFormation-1)] = -1;
			//If only one unit is on the front line, and one unit is on the back line, swap the units
			} else if (cnt [1] == 1) {
				int temp = formation[1,0];
				formation [1, 0] = formation [0, 0];
				formation [0, 0] = temp;
			}

		UpdateBattleMenu ();
	}
	
	public void ChangeBackFormation(int num) {
		//Get immediate capacity of each line
		int[] cnt = new int[2];
		cnt [0] = GetArmyCount (0);
		cnt [1] = GetArmyCount (1);
		
		//Chang the back line
		//If there is only one unit on the front line and one unit on the back line, swap the units
		if (cnt [0] == 1 && cnt[1] == 1) {
			int temp = formation[1,0];
			formation [1, 0] = formation [0, 0];
			formation [0, 0] = temp;
		}
		//Otherwise shift the back line one unit to the left and the end of the back line goes up to the front line
		else {
			int temp = formation[1,num];
			for (int j = 0; j < maxFormation; j++) {
				if (formation [0, j] == -1) {
					formation [0, j] = temp;
					break;
				}
			}
			for (int i = num; i < (maxFormation-1); i++) {
				formation [1, i] = formation [1, i + 1];
			}
			formation[1,(maxFormation-1)] = -1;
		}
		
		UpdateBattleMenu ();
	}
	
	public void RemoveUnitFromFormations(int num) {

		int outerID = 0;
		// For a type in neither line the shift below starts at the empty last front slot and moves
		// nothing.
		int innerID = maxFormation - 1;
		//find ID
		for (int i = 0; i < 2; i++) {
			for (int j = 0; j < maxFormation; j++) {
				if (formation[i,j] == num) {
					outerID = i;
					innerID = j;
					formation[i,j] = -1;
					break;
				}
			}
		}
		//replace any units after it
		for (int i = innerID; i < (maxFormation-1); i++) {
			formation[outerID,i] = formation[outerID,(i+1)];
		}
		formation[outerID,(maxFormation-1)] = -1;
		
		UpdateBattleMenu ();
	}
	
	public void AddUnitToFormation(int num) {
		bool isIn = false;
		for (int i = 0; i < maxFormation; i++) {
			if (formation[0,i] == num || formation[1,i]==num) {
				isIn = true;
				break;
			}
		}
		//Put unit in first available slot
		if (!isIn) {
			// Only the front line takes new units, and a unit already in either line is not added
			// twice.
			for (int i = 0; i < maxFormation; i++) {
				if (formation[0,i]==-1 || formation[0,i] == num) {
					formation[0,i] = num;
					break;
				}
			}
		}
	}
	
	public void CheckFleetUnlocks(bool alert = true){
		int tempIndex = 0;
		double fleetCount = 0;
		//Figure out the fleet count
		fleetCount = factories [0].GetComponent<Factory> ().amount;
		double count;
		for (int i = 1; i < maxFormation; i++) {
			count = factories[i].GetComponent<Factory>().amount;
			if (count < fleetCount) {
				fleetCount = count;
			}
		}
		
		//cycle through all the fleet level unlocks and apply the shared bonuses
		bool done = false;
		while (done == false) {
			tempIndex = unlocks.FindIndex (item => item.category == maxFormation && item.unlocked == false);
			if (fleetCount < unlocks[tempIndex].requirement) {
				done = true;
			}
			else{
				EnableUnlock(tempIndex, alert);
			}
		}
	}
	
	public void UpdateUnlocksProgress(int ID, bool alert = true) {
		int tempIndex = 0;
		bool queued = false;
		//cycle through all unlocks associated and apply all unlocks associated with current size
		while (queued == false) {
			// Enables every level the current amount meets in one call, then draws the bar toward
			// the first level it does not meet.
			tempIndex = unlocks.FindIndex(item => item.category == ID && item.unlocked == false);
			if (factories[ID].GetComponent<Factory>().amount >= unlocks[tempIndex].requirement) {
				EnableUnlock(tempIndex, alert);
				currentUnlock[ID] = tempIndex;
			}
			else {
				queued = true;
				if (unlocks[tempIndex].level == 1) {
					unlocksProgressBar[ID].GetComponent<Image>().fillAmount = (float)factories[ID].GetComponent<Factory>().amount/unlocks[tempIndex].requirement;
				}
				else {
					// The bar shows progress from the previous requirement to the next. Example:
					// 60 owned between requirements 50 and 75 fills (60 − 50) / 25 = 0.4. Before
					// the first level, the bar runs from 0.
					unlocksProgressBar[ID].GetComponent<Image>().fillAmount = (float)(factories[ID].GetComponent<Factory>().amount-unlocks[currentUnlock[ID]].requirement)/(unlocks[tempIndex].requirement-unlocks[currentUnlock[ID]].requirement);
				}
			}
		}
		CheckFleetUnlocks (alert);
	}
	
	public void ResetUnlocks(int ID) {
		// Strips the mods of every unlocked entry of this factory's own category from it, and of
		// the fleet category from all ten factories, as EnableUnlock gave them, and marks those
		// entries locked. The progress check then enables whatever the current amounts still meet.
		for (int i = 0; i < unlocks.Count; i++)
		{
			if (unlocks[i].unlocked)
			{
				if (unlocks[i].category == ID || unlocks[i].category == maxFormation)
				{
					for (int f = 0; f < maxFormation; f++)
					{
						if (f == ID || unlocks[i].category == maxFormation)
						{
							if (unlocks[i].outputMod > 0)
							{
								factories[f].GetComponent<Factory>().ReduceOutputMod(unlocks[i].outputMod);
							}
							if (unlocks[i].speedMod > 0)
							{
								factories[f].GetComponent<Factory>().ReduceSpeedMod(unlocks[i].speedMod);
							}
							if (unlocks[i].capMod > 0)
							{
								factories[f].GetComponent<Factory>().ReduceCapacityMod(unlocks[i].capMod);
							}
						}
					}
					unlocks[i].unlocked = false;
				}
			}
		}
		UpdateUnlocksProgress(ID);
	}
	
	public double GetUpgradeCost(int ID) {
		return upgrades [ID].cost;
	}
	
	public void OpenTutorial(int ID) {
		tutorialPanel [ID].SetActive (true);
		tutorialPanel[ID].GetComponent<SoundEffect>().PlaySound();
	}
	
	public void CloseTutorial(int ID) {
		tutorialDone [ID] = true;
		tutorialPanel [ID].SetActive (false);
		//unlock rest of buttons when the first item has been bought
		int i;
		// Tutorials chain: closing 0 opens 1, 1 opens 2 unless it is done, and 2 opens 3. Closing
		// 3 enables the menu buttons. Then 4 opens 5, 5 opens 6, and closing 6 re-enables the
		// engage button that OpenBattleMenu disables while tutorial 4 is pending. Tutorials 7–10
		// open on the first visit to their menus.
		switch (ID) {
		case 0:
			OpenTutorial (1);
			break;
		case 1:
			//open tutorial for pressing the buy button

			if(!tutorialDone[2]) {
				OpenTutorial (2);
			}
			break;
		case 2:
			OpenTutorial (3);
			break;
		case 3:
			//Unlock all buttons
			for (i = 1; i < menuButtons.Length; i++) {
				menuButtons[i].GetComponent<Button>().interactable = true;
			}
			break;
		case 4:
			OpenTutorial (5);
			break;
		case 5:
			OpenTutorial(6);
			break;
		case 6:
			//Open the engage button when the player is done reading about it.
			battleCanvas.GetComponent<BattleCanvas>().engageButton.GetComponent<Button>().interactable = true;
			break;
		}
	}

	public void SetPlayerName(string newName) {
		playerName = newName;
	}

	public void Login(GameObject input) {
		playerName = input.GetComponent<InputField>().text;
		// An empty name leaves the name panel open and starts nothing.
		if (playerName != "") {
			profileCanvas.GetComponent<ProfileCanvas>().playerName.GetComponent<InputField> ().text = playerName;
			namePanel.SetActive (false);
			gameTitle.SetActive(false);
			OpenPanel (gamePanel);
			//Tutorial for factories and income.
			OpenTutorial (0);
		}
	}

	public void GiveReward() {
		rewardMultiplier = 2f;
		// Rewards stack: two in a row give 1,800 s at the doubled multiplier.
		rewardTimer += rewardTime;
	}

	public void UpdateInfoPanel(int ID) {
		Factory temp = factories [ID].GetComponent<Factory> ();
		numInfo.text = numbers.GetNames (products [ID].num, 3);
		capacityInfo.text = numbers.GetNames (temp.GetTotalCap (), 3);
		offenseInfo.text = "" + products [ID].GetIndividualOffense ();
		defenseInfo.text = "" + products [ID].GetIndividualDefense ();
	}

	public void ShowAd() {
		AdBuddizBinding.ShowAd ();
		relics += 3;
		relicText.text = "" + relics;
	}

	public void OpenStore(GameObject panel) {
		OpenPanel (panel);
		panel.GetComponent<Store> ().relicText.text = relics + "";
	}

	public void OpenRelicShop(GameObject panel) {
		OpenPanel (panel);
		panel.GetComponent<RelicShop> ().relicText.text = relics + "";
	}

	public void AddRelics (int num){
		relics += num;
		relicText.text = "" + relics;
	}

	public void SubtractRelics (int num) {
		relics -= num;
		relicText.text = "" + relics;
	}

	/// <summary>
	/// Advances every owned factory and the enemy as if timeAdded seconds had passed.
	/// </summary>
	public void AddTime(float timeAdded) {
		int count;
		//Loop to increment timers and add new stock till the timer runs consistently.
		for (count = 0; count < maxFormation; count++) {
			Factory temp = factories [count].GetComponent<Factory> ();
			if (temp.amount > 0) {
				temp.timer += timeAdded * temp.GetSpeedPerSecond ();
				//Increment timers based on the reward multiplier that lasts 15 mins.
				temp.timer += rewardTimer * temp.GetSpeedPerSecond();
			}
		}

		rewardTimer = 0;
		//If the player is still waiting for an enemy tranformation then increment this as well
		int cycles = (int)Math.Floor(timeAdded/updateTime);
		enemyTimer = updateTime - (timeAdded - updateTime*cycles);
		if (cycles > 0) {
			enemy.UpdateEnemy(cycles);
		}
		ChangeEnemyFormation();
	}

	public int GetRelics() {
		return relics;
	}
}

//Only lets the save file deserialize plain data and the game's own types
sealed class SaveGameBinder : SerializationBinder {
	/// <summary>
	/// Called for each type named in the stream. Names that GetType cannot resolve come back null
	/// and are rejected with the same exception as disallowed types, which aborts the whole load.
	/// </summary>
	public override Type BindToType(string assemblyName, string typeName) {
		Type type = Type.GetType(typeName + ", " + assemblyName, false);
		if (type == null || !IsAllowed(type)) {
			throw new SerializationException("Unexpected type in save file: " + typeName);
		}
		return type;
	}

	static bool IsAllowed(Type type) {
		// Arrays are judged by their element type, recursively, so jagged and two-dimensional
		// arrays such as the formation grid need an allowed element type.
		if (type.IsArray) {
			return IsAllowed(type.GetElementType());
		}
		// Delegates are rejected before the assembly check, so even a delegate type declared in
		// the game's own assembly is refused.
		if (typeof(Delegate).IsAssignableFrom(type)) {
			return false;
		}
		if (type.Assembly == typeof(Saves).Assembly) {
			return true;
		}
		if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan)) {
			return true;
		}
		// Only generic types from System.Collections.Generic pass, and only when every type
		// argument is itself allowed. Nested generics are checked recursively.
		if (type.IsGenericType && type.Namespace == "System.Collections.Generic") {
			return type.GetGenericArguments().All(IsAllowed);
		}
		return false;
	}
}
