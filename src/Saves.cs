/*
 * Gathers a saved game's state into one serializable object: the player, credits, timers, battle
 * state, tutorial flags, per-type counts and settings.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// What SaveData writes and LoadData reads; GameManager serializes it with BinaryFormatter.
/// </summary>
[Serializable]
public class Saves
{
	public bool saved;
	public string playerName;
	public DateTime lastPlayedTime;
	public float timerRemainder;
	public double credits;
	public int commander;
	public int enemyLevel;
	public double victoryReq, victoryPoints;
	public bool[] tutorialDone = new bool[11];

	// Per ship type, indexed by factory ID.
	public double[] products = new double[10];
	public double[] investors = new double[10];
	public double[] factories = new double[10];
	public float[] factoryTimers = new float[10];
	public double[] enemyCapacity = new double[10];
	public double[] enemyOutput = new double[10];
	public double[] totalBuilt = new double[10];
	public double[] unitKills = new double[10];
	public double[] unitLosses = new double[10];
	/// <summary>
	/// Two rows by ten slots.
	/// </summary>
	public int[,] formation = new int[2, 10];

	public float videoAdTimer;
	public float rewardTimer;
	/// <summary>
	/// The lists start empty and grow with what is saved, unlike the fixed-size arrays.
	/// </summary>
	public List<bool> upgrades = new List<bool>();
	/// <summary>
	/// Whole Products objects are stored here, which is why Products must be marked Serializable
	/// for BinaryFormatter.
	/// </summary>
	public List<Products> enemyArmy = new List<Products>();
	public int portrait;
	public float musicVol, soundVol;
	public double totalKills, totalLosses, totalEarnings, totalWins, totalVPoints;
	public int relics;
}
