using UnityEngine;
using System;

/// <summary>
/// Statistiken: die Werte vom laufenden Level und die Gesamtwerte aller Level (werden im Save gespeichert).
/// </summary>
[Serializable]
public class Statistik
{
	/// <summary>
	/// Wird bei jedem getöteten Gegner ausgelöst (EnemiesKilled wird erhöht)
	/// </summary>
	public event EventHandler EnemieKilledEvent;

	#region Level
	private int enemiesKilled;
	public int OilBarrelsDestroyed;
	public int GeneratorsDestroyed;
	public int HostagesFreed;
	public int BossesKilled;
	public int CratesDestroyed;
	public int HiddenFound;
	public int CashCollected;
	public float damageTaken;
	/// <summary>
	/// Spielzeit im Level in Sekunden
	/// </summary>
	public float levelTimer;
	public bool fellInWater;
	#endregion

	#region Gesamt
	public int totalEnemiesKilled;
	public int totalOilBarrelsDestroyed;
	public int totalLevelsCompleted;
	public int totalHostagesFreed;
	public int totalGeneratorsDestroyed;
	public int totalBossesKilled;
	public int totalCashCollected;
	public int totalCratesDestroyed;
	/// <summary>
	/// Schaden in Herzen
	/// </summary>
	public float totalDamageTaken;
	/// <summary>
	/// Spielzeit in Sekunden
	/// </summary>
	public float totalTimePlayed;
	#endregion

	#region Accessors

	public int EnemiesKilled
	{
		get
		{
			return enemiesKilled;
		}

		set
		{
			bool killed = value > enemiesKilled;
			enemiesKilled = value;
			if (killed && EnemieKilledEvent != null)
			{
				EnemieKilledEvent(this, EventArgs.Empty);
			}
		}
	}

	public bool FellInWater
	{
		get
		{
			return fellInWater;
		}

		set
		{
			fellInWater = value;
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// Zählt die Werte vom Level zu den Gesamtwerten, speichert diese und setzt die Levelwerte zurück.
	/// </summary>
	public void AddLevelValues()
	{
		totalEnemiesKilled += enemiesKilled;
		totalOilBarrelsDestroyed += OilBarrelsDestroyed;
		totalHostagesFreed += HostagesFreed;
		totalGeneratorsDestroyed += GeneratorsDestroyed;
		totalBossesKilled += BossesKilled;
		totalCashCollected += CashCollected;
		totalCratesDestroyed += CratesDestroyed;
		totalDamageTaken += damageTaken;
		totalTimePlayed += levelTimer;

		PFSaveData.instance.saveValue<int>("totalEnemiesKilled", totalEnemiesKilled);
		PFSaveData.instance.saveValue<int>("totalOilBarrelsDestroyed", totalOilBarrelsDestroyed);
		PFSaveData.instance.saveValue<int>("totalLevelsCompleted", totalLevelsCompleted);
		PFSaveData.instance.saveValue<int>("totalHostagesFreed", totalHostagesFreed);
		PFSaveData.instance.saveValue<int>("totalGeneratorsDestroyed", totalGeneratorsDestroyed);
		PFSaveData.instance.saveValue<int>("totalBossesKilled", totalBossesKilled);
		PFSaveData.instance.saveValue<int>("totalCashCollected", totalCashCollected);
		PFSaveData.instance.saveValue<int>("totalCratesDestroyed", totalCratesDestroyed);
		PFSaveData.instance.saveValue<float>("totalDamageTaken", totalDamageTaken);
		PFSaveData.instance.saveValue<float>("totalTimePlayed", totalTimePlayed);
		PFSaveData.instance.writeDataToDisk();

		// Google Play: Erfolge um die Levelwerte erhöhen, Bestenlisten mit den Gesamtwerten
		incrementAchievements(enemiesKilled, PluginGplay.achievementKiller, PluginGplay.achievementHitman, PluginGplay.achievementBloodbath, PluginGplay.achievementMassacre);
		incrementAchievements(CashCollected, PluginGplay.achievementPoorMan, PluginGplay.achievementMiddleClass, PluginGplay.achievementEntrepreneur);
		incrementAchievements(CratesDestroyed, PluginGplay.achievementCrateDestroyer, PluginGplay.achievementCrateGenocide);
		incrementAchievements(OilBarrelsDestroyed, PluginGplay.achievementOilSpill, PluginGplay.achievementRefinery, PluginGplay.achievementOilRig);
		PluginGplay.UpdateLeaderboard(PluginGplay.leaderBoardEnemies, totalEnemiesKilled);
		PluginGplay.UpdateLeaderboard(PluginGplay.leaderBoardCrates, totalCratesDestroyed);
		PluginGplay.UpdateLeaderboard(PluginGplay.leaderBoardOilDrums, totalOilBarrelsDestroyed);
		PluginGplay.UpdateLeaderboard(PluginGplay.leaderBoardGenerators, totalGeneratorsDestroyed);
		PluginGplay.UpdateLeaderboard(PluginGplay.leaderBoardDamage, (int)totalDamageTaken);
		PluginGplay.UpdateLeaderboard(PluginGplay.leaderBoardHostage, totalHostagesFreed);
		PluginGplay.UpdateLeaderboard(PluginGplay.leaderBoardCash, totalCashCollected);

		ResetLevelValues();
	}

	/// <summary>
	/// Lädt die Gesamtwerte aus dem Save
	/// </summary>
	public void LoadStatisticValues()
	{
		totalEnemiesKilled = PFSaveData.instance.getValue<int>("totalEnemiesKilled");
		totalOilBarrelsDestroyed = PFSaveData.instance.getValue<int>("totalOilBarrelsDestroyed");
		totalLevelsCompleted = PFSaveData.instance.getValue<int>("totalLevelsCompleted");
		totalHostagesFreed = PFSaveData.instance.getValue<int>("totalHostagesFreed");
		totalGeneratorsDestroyed = PFSaveData.instance.getValue<int>("totalGeneratorsDestroyed");
		totalBossesKilled = PFSaveData.instance.getValue<int>("totalBossesKilled");
		totalCashCollected = PFSaveData.instance.getValue<int>("totalCashCollected");
		totalCratesDestroyed = PFSaveData.instance.getValue<int>("totalCratesDestroyed");
		totalDamageTaken = PFSaveData.instance.getValue<float>("totalDamageTaken");
		totalTimePlayed = PFSaveData.instance.getValue<float>("totalTimePlayed");
	}

	/// <summary>
	/// Setzt die Werte vom Level zurück (ohne EnemieKilledEvent)
	/// </summary>
	public void ResetLevelValues()
	{
		enemiesKilled = 0;
		OilBarrelsDestroyed = 0;
		GeneratorsDestroyed = 0;
		HostagesFreed = 0;
		BossesKilled = 0;
		CratesDestroyed = 0;
		HiddenFound = 0;
		CashCollected = 0;
		damageTaken = 0f;
		levelTimer = 0f;
		fellInWater = false;
	}

	/// <summary>
	/// Erhöht die Google Play Erfolge um den Wert vom Level (nur wenn es etwas zu zählen gibt)
	/// </summary>
	private static void incrementAchievements(int value, params PluginGplay.AchievementInfo[] achievements)
	{
		if (value <= 0)
		{
			return;
		}
		foreach (PluginGplay.AchievementInfo achievement in achievements)
		{
			PluginGplay.incrementAchievement(achievement, value);
		}
	}

	#endregion
}
