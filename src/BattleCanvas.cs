/*
 * Drives the battle screen UI, which has ten slots in each of the player's and the enemy's front
 * and back lines. SetArmy, SetEnemy and the UpdateArmy methods write unit counts, losses, offense,
 * defense and icons into those slots. Each frame Update counts down engageTimer and fills the
 * engage button as the cooldown drains. When the cooldown ends, Update asks the manager to
 * reshuffle the enemy formation and re-enables the button. While the canvas is visible it also
 * shows the enemy reinforcement countdown and fades the earnings panel once fadeTimer runs out.
 * Start must run before UpdateArmyByID, which reads managerComp.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleCanvas : MonoBehaviour
{
	public GameObject manager;
	public GameObject victoryBar;
	public GameObject victoryText, victoryPanel;
	public GameObject defeatedText;
	public GameObject killsText, lossesText;
	public GameObject engageButton;
	public GameObject commanderIcon, commanderDesc;
	public GameObject reinforceTimer;
	public GameObject earningsPanel, earningsText;
	public GameObject battleTutorialPanel;
	public GameObject adConfirmPanel;
	public GameObject bonusText;

	public GameObject[] armyFrontPanel = new GameObject[10];
	public GameObject[] armyBackPanel = new GameObject[10];
	public GameObject[] enemyFrontPanel = new GameObject[10];
	public GameObject[] enemyBackPanel = new GameObject[10];

	public GameObject[] armyBackIcons = new GameObject[10];
	public GameObject[] armyBackNumText = new GameObject[10];
	public GameObject[] armyBackLossText = new GameObject[10];
	public GameObject[] armyBackOffenseText = new GameObject[10];
	public GameObject[] armyBackDefenseText = new GameObject[10];

	public GameObject[] armyFrontIcons = new GameObject[10];
	public GameObject[] armyFrontNumText = new GameObject[10];
	public GameObject[] armyFrontLossText = new GameObject[10];
	public GameObject[] armyFrontOffenseText = new GameObject[10];
	public GameObject[] armyFrontDefenseText = new GameObject[10];

	public GameObject[] enemyBackIcons = new GameObject[10];
	public GameObject[] enemyBackNumText = new GameObject[10];
	public GameObject[] enemyBackLossText = new GameObject[10];
	public GameObject[] enemyBackOffenseText = new GameObject[10];
	public GameObject[] enemyBackDefenseText = new GameObject[10];

	public GameObject[] enemyFrontIcons = new GameObject[10];
	public GameObject[] enemyFrontNumText = new GameObject[10];
	public GameObject[] enemyFrontLossText = new GameObject[10];
	public GameObject[] enemyFrontOffenseText = new GameObject[10];
	public GameObject[] enemyFrontDefenseText = new GameObject[10];

	private GameManager managerComp;

	private Canvas canvas;

	/// <summary>
	/// Set from outside to start the engage cooldown; while it is above zero, Update drains it and
	/// fills the engage button.
	/// </summary>
	public float engageTimer = 0f;
	/// <summary>
	/// Decremented every frame with no floor; once it drops below zero, a fade of the earnings
	/// panel is requested on every frame the canvas is enabled.
	/// </summary>
	public float fadeTimer = 0f;

	/// <summary>
	/// Copied once in Start, so later changes to the manager's battleTime don't change the fill
	/// fraction.
	/// </summary>
	private float battleTime;

	// Use this for initialization
	private void Start()
	{
		managerComp = manager.GetComponent<GameManager>();
		canvas = gameObject.GetComponent<Canvas>();
		battleTime = managerComp.battleTime;
	}
	
	// Update is called once per frame
	private void Update()
	{
		fadeTimer -= Time.deltaTime;

		if (engageTimer > 0f)
		{
			engageTimer -= Time.deltaTime;

			// The fill rises from 0 to 1 as the timer drains; for example, battleTime 10 with 4
			// seconds left gives 0.6.
			engageButton.GetComponent<Image>().fillAmount = (battleTime - engageTimer) / battleTime;

			if (engageTimer <= 0f)
			{
				// Runs once per cooldown, on the frame the timer crosses zero, because the outer
				// check fails on every later frame.
				manager.GetComponent<GameManager>().ChangeEnemyFormation();
				engageButton.GetComponent<Button>().interactable = true;
				bonusText.SetActive(false);
			}
		}

		if (canvas.enabled)
		{
			// Reinforcements
			int time = (int)manager.GetComponent<GameManager>().enemyTimer;
			int min = time / 60;
			time %= 60;
			string temp = min + ":";
			// Seconds are padded to two digits, but minutes are not.
			if (time < 10)
			{
				temp += "0" + time;
			}
			else
			{
				temp += time;
			}

			reinforceTimer.GetComponent<Text>().text = temp;

			// Earnings text
			if (fadeTimer < 0f)
			{
				manager.GetComponent<GameManager>().FadeGameObject(earningsPanel, 0f, 0.5f);
			}
		}
	}

	/// <summary>
	/// Scans the player formation for cells holding this unit ID and sets the count text in each
	/// matching slot; in each column the front row is checked first, so the back cell is only
	/// checked when the front one doesn't match.
	/// </summary>
	public void UpdateArmyByID(int ID, string amount)
	{
		for (int x = 0; x < 10; x++)
		{
			if (managerComp.formation[0, x] == ID)
			{
				armyFrontNumText[x].GetComponent<Text>().text = amount;
			}
			else if (managerComp.formation[1, x] == ID)
			{
				armyBackNumText[x].GetComponent<Text>().text = amount;
			}
		}
	}

	/// <summary>
	/// A position of 0 selects the front line; any other value selects the back line.
	/// </summary>
	public void UpdateArmyByIndex(int position, int index, string amount)
	{
		if (position == 0)
		{
			armyFrontNumText[index].GetComponent<Text>().text = amount;
		}
		else
		{
			armyBackNumText[index].GetComponent<Text>().text = amount;
		}
	}

	/// <summary>
	/// A line of 0 writes the front row and any other value writes the back row; icon is a
	/// Resources path that is loaded on every call and set as the override sprite.
	/// </summary>
	public void SetArmy(int line, int index, bool state, string text, string loss, string icon, string off, string def)
	{
		if (line == 0)
		{
			armyFrontPanel[index].SetActive(state);
			armyFrontNumText[index].GetComponent<Text>().text = text;
			armyFrontLossText[index].GetComponent<Text>().text = loss;
			armyFrontOffenseText[index].GetComponent<Text>().text = off;
			armyFrontDefenseText[index].GetComponent<Text>().text = def;
			armyFrontIcons[index].GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(icon);
		}
		else
		{
			armyBackPanel[index].SetActive(state);
			armyBackNumText[index].GetComponent<Text>().text = text;
			armyBackLossText[index].GetComponent<Text>().text = loss;
			armyBackOffenseText[index].GetComponent<Text>().text = off;
			armyBackDefenseText[index].GetComponent<Text>().text = def;
			armyBackIcons[index].GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(icon);
		}
	}

	/// <summary>
	/// Mirrors SetArmy for the enemy panels, with the same line and icon rules.
	/// </summary>
	public void SetEnemy(int line, int index, bool state, string text, string loss, string icon, string off, string def)
	{
		if (line == 0)
		{
			enemyFrontPanel[index].SetActive(state);
			enemyFrontNumText[index].GetComponent<Text>().text = text;
			enemyFrontLossText[index].GetComponent<Text>().text = loss;
			enemyFrontOffenseText[index].GetComponent<Text>().text = off;
			enemyFrontDefenseText[index].GetComponent<Text>().text = def;
			enemyFrontIcons[index].GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(icon);
		}
		else
		{
			enemyBackPanel[index].SetActive(state);
			enemyBackNumText[index].GetComponent<Text>().text = text;
			enemyBackLossText[index].GetComponent<Text>().text = loss;
			enemyBackOffenseText[index].GetComponent<Text>().text = off;
			enemyBackDefenseText[index].GetComponent<Text>().text = def;
			enemyBackIcons[index].GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(icon);
		}
	}

    public void OpenBattleTutorial()
    {
		battleTutorialPanel.SetActive(true);
    }

	public void CloseBattleTutorial()
    {
		battleTutorialPanel.SetActive(false);
    }
}
