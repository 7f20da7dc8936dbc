/*
 * Runs one production building for unit type ID. While any are owned, a timer advances by speed
 * times the modifiers times the manager's reward multiplier. Each time the timer passes 1000, this
 * cycle's output goes to the GameManager, capped by totalCap. Purchases are priced in three tiers
 * of 1, 10 and 100 from a geometric cost curve, and buy buttons unlock when credits cover the
 * current mode's price. Buying or selling updates the UI, formation and unlocks; buying also
 * schedules a save. An ID of -1 means unassigned, and Update does nothing until SetID changes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Factory : MonoBehaviour
{
	/// <summary>
	/// Work units per production cycle; the timer counts up to this value.
	/// </summary>
	const float timecap = 1000f;
	public GameManager manager;
	public GameObject progressBar, outputText, progressTimer, productsText, costText, factoryText, icon, firstBuyButton, firstBuyText, buyButton, credits, productsBar;
	public double amount, output, capacity;
	public float speed;
	public int ID = -1;
	/// <summary>
	/// Integer multipliers on per-factory output and capacity; the Add and Reduce methods change
	/// them and refresh the related UI.
	/// </summary>
	private int outputMod = 1, capacityMod = 1;
	public float speedMod = 1;
	/// <summary>
	/// Indexed by buy mode: the price of the next one, the next ten and the next hundred factories,
	/// filled by SetCurrentCosts.
	/// </summary>
	private double[] cost = new double[3];
	private double baseCost;
	public double coefficient;
	public float timer;
	private double totalCap;

	/// <summary>
	/// Maps a buy mode to the number of factories bought.
	/// </summary>
	private static readonly int[] purchaseCount = { 1, 10, 100 };

	// Private members
	private Image progressBarImage;
	private NumberNames numbers = new NumberNames();

	// Use this for initialization
	private void Start()
	{
		progressBarImage = progressBar.GetComponent<Image>();
		buyButton.GetComponent<Button>().interactable = false;
	}

	public float GetSpeedPerSecond()
	{
		return speed * speedMod;
	}

	// Update is called once per frame
	private void Update()
	{
		if (ID != -1)
		{
			if (amount > 0)
			{
				// If you can afford buy button is interactable
				if (credits.GetComponent<Credits>().credits >= cost[manager.buyMode])
				{
					buyButton.GetComponent<Button>().interactable = true;
				}
				else
				{
					buyButton.GetComponent<Button>().interactable = false;
				}

				// Getting factory production output per second
				float outputPerSec = speed * speedMod * manager.rewardMultiplier;

				timer += Time.deltaTime * outputPerSec;
				// Several cycles can finish in one frame; for example, a timer of 950 plus 2100
				// gives 3050, which is 3 loops with 50 left over.
				int loops = (int)Math.Floor(timer / timecap);
				timer %= timecap;

				// Convert time to hours:minutes:seconds
				int seconds = (int)((timecap - timer) / outputPerSec);
				int minutes, hours;
				minutes = seconds / 60;
				seconds %= 60;
				hours = minutes / 60;
				minutes %= 60;
				string temp;

				// 0:00:00
				if (hours < 10)
				{
					temp = "0" + hours + ":";
				}
				else
				{
					temp = hours + ":";
				}

				// 0:00:00
				if (minutes < 10)
				{
					temp += "0" + minutes + ":";
				}
				else
				{
					temp += minutes + ":";
				}

				// 0:00:00
				if (seconds < 10)
				{
					temp += "0" + seconds;
				}
				else
				{
					temp += seconds;
				}

				progressBarImage.fillAmount = timer / timecap;
				progressTimer.GetComponent<Text>().text = temp;

				// If # of times loop filled timer, produce # of outputs
				if (loops > 0)
				{
					CreateOutput(loops);
				}
			}
		    else if (ID != 0 && manager.tutorialDone[1])
            {
				// If you can afford first buy button is interactable
				if (credits.GetComponent<Credits>().credits >= cost[manager.buyMode])
				{
					firstBuyButton.GetComponent<Button>().interactable = true;
				}
				else
				{
					firstBuyButton.GetComponent<Button>().interactable = false;
				}
			}
		}
    }

	public void SetBaseCost(double newCost)
	{
		baseCost = newCost;
	}

	public string GetBaseCostAmounts()
	{
		return numbers.GetNames(baseCost, 2);
	}

	public void SetID(int num)
	{
		ID = num;
	}

	public void Enable()
	{
		enabled = true;
	}

	public void AddSpeedMod(float add)
	{
		speedMod += add;
	}

	public void ReduceSpeedMod(float sub)
	{
		speedMod -= sub;
	}

	public void AddOutputMod(int add)
	{
		outputMod += add;
		UpdateOutputText();
	}

	public void ReduceOutputMod(int sub)
	{
		outputMod -= sub;
		UpdateOutputText();
	}

	/// <summary>
	/// Rounded to whole units; for example, 3 factories with output 2.5 and an outputMod of 2 give
	/// 15.
	/// </summary>
	public double GetTotalOutput()
	{
		return Math.Round(amount * output * outputMod, 0);
	}

	public void UpdateOutputText()
	{
		outputText.GetComponent<Text>().text = numbers.GetNames(GetTotalOutput(), 3) + " units";
	}

	public void AddCapacityMod(int add)
	{
		capacityMod += add;
		UpdateTotalCap();
	}

	public void ReduceCapacityMod(int sub)
	{
		capacityMod -= sub;
		UpdateTotalCap();
	}

	/// <summary>
	/// num is the number of finished cycles, and it multiplies one cycle's output before the
	/// manager adds it against totalCap.
	/// </summary>
	private void CreateOutput(int num)
	{
		// Used to make more products if loops multiple times
		manager.AddProducts(Math.Round(GetTotalOutput() * num, 0), ID, totalCap);
		productsText.GetComponent<Text>().text = numbers.GetNames(manager.GetProducts(ID), 3);
		productsBar.GetComponent<Image>().fillAmount = (float)manager.GetProducts(ID) / (float)totalCap;
	}

	public void BuyFactory(int num)
	{
		// Remove cost from player
		credits.GetComponent<Credits>().SubtractCredits(cost[num]);

		// num is a buy mode index, which purchaseCount turns into a factory count.
		BuyFree(purchaseCount[num]);
	}

	public void BuyFree()
	{
		BuyFree(1);
	}

	/// <summary>
	/// Prices are recomputed after amount changes, so the next purchase costs more; alert false
	/// skips the sound and formation placement but still passes alert to the unlock update.
	/// </summary>
	public void BuyFree(double num, bool alert = true)
	{
		// Add new factories
		amount += num;

		// Set new current cost
		SetCurrentCosts();

		// Update UI
		UpdateOutputText();
		UpdateTotalCap();
		factoryText.GetComponent<Text>().text = amount.ToString();
		firstBuyButton.SetActive(false);
		buyButton.GetComponent<Button>().interactable = true;

		if (alert)
		{
			buyButton.GetComponent<SoundEffect>().PlaySound();
			manager.AddUnitToFormation(ID);
		}

		manager.UpdateUnlocksProgress(ID, alert);

		// Close tutorial for this factory
		manager.CloseTutorial(1);

		// Save soon after buying
		manager.saveTimer = 3;
	}

	public void BuyButton()
	{
		BuyFactory(manager.buyMode);
	}

	public double SellFactories(double investors)
	{
		// Returns how far the owned count exceeds investors, never below zero; for example, 120
		// owned with 100 investors gives 20.
		double investorsSold = Math.Max(0, amount - investors);

		// Set amount to 0
		amount = 0;
		// Stored products, formation entries and unlocks for this ID are cleared along with the
		// count.
		manager.ResetProducts(ID);

		// Update UI
		UpdateOutputText();
		UpdateTotalCap();
		factoryText.GetComponent<Text>().text = amount.ToString();
		firstBuyButton.SetActive(true);
		buyButton.GetComponent<Button>().interactable = false;

		manager.RemoveUnitFromFormations(ID);
		manager.ResetUnlocks(ID);

		return investorsSold;
	}

	public void DebugCosts()
	{
		Debug.Log(ID + ": " + numbers.GetNames(baseCost, 3));
		Debug.Log(ID + ": " + numbers.GetNames(cost[0], 3));
		Debug.Log(ID + ": " + numbers.GetNames(cost[1], 3));
		Debug.Log(ID + ": " + numbers.GetNames(cost[2], 3));
	}

	public void SetCurrentCosts()
	{
		// Set single cost
		// Single price grows geometrically: baseCost * coefficient^amount, e.g. base 100 with
		// coefficient 1.1 and 2 owned costs 121.
		if (amount != 0)
		{
			cost[0] = Math.Floor(baseCost * Math.Pow(coefficient, amount));
		}
		else
		{
			cost[0] = baseCost;
		}

		// Set multi cost
		cost[1] = Math.Floor(cost[0] * (1 - Math.Pow(coefficient, 10)) / (1 - coefficient));
		// The same series over the next hundred purchases.
		cost[2] = Math.Floor(cost[0] * (1 - Math.Pow(coefficient, 100)) / (1 - coefficient));

		costText.GetComponent<Text>().text = "$" + numbers.GetNames(cost[manager.buyMode], 2);
	}

	public void UpdateUI(int buyMode)
	{
		// Only refreshes the label while factories are owned; otherwise the label is left
		// unchanged.
		if (amount > 0)
		{
			costText.GetComponent<Text>().text = "$" + numbers.GetNames(cost[buyMode], 2);
		}
	}

	public double GetTotalCap()
	{
		return totalCap;
	}

	public void UpdateTotalCap()
	{
		// Capacity scales with the owned count, so it is zero when none are owned.
		totalCap = capacity * capacityMod * amount;
		productsText.GetComponent<Text>().text = numbers.GetNames(manager.GetProducts(ID), 3);
		// With no factories totalCap is 0 and the bar is empty.
		productsBar.GetComponent<Image>().fillAmount = totalCap > 0 ? (float)(manager.GetProducts(ID) / totalCap) : 0f;
	}
}
