/*
 * Describes the conditions for unlocking something. It is either a boolean read from save data
 * under saveDataString, or a set of lifetime statistic thresholds that must all be met.
 * initializeUnlockReqs records the current state under the object's name. After that,
 * isFirstTimeUnlocked reports just once the moment a requirement with showAfterUnlocked changes
 * from locked to unlocked. getUnlockMessage builds the text shown for the requirement.
 */
using System;
using UnityEngine;

public class UnlockRequirement : MonoBehaviour
{
	#region variables
	[Header("Normal Unlock Stuff")]
	public int totalCashCollected;

	public int totalEnemiesKilled;

	public int totalOilBarrelsDestroyed;

	public int totalLevelsCompleted;

	public int totalHostagesFreed;

	public int totalGeneratorsDestroyed;

	public float totalDamageTaken;

	public float totalTimePlayed;

    public int totalBossesKilled;

	[Header("Save Data Unlock Stuff")]
	public bool isSaveDataString;

	public string saveDataString;

	public string customUnlockMessage;

	[Header("General")]
	public bool showAfterUnlocked;
	#endregion

	public bool isUnlocked()
	{
		// When this flag on MainUIHandler is set, every requirement counts as unlocked.
		if (MainUIHandler.instance.HACK_GANZ_VIEL_GELD)
		{
			return true;
		}
		Statistik so = PFGameHandler.instance.statistikObject;
		if (isSaveDataString)
		{
			return PFSaveData.instance.getValue<bool>(saveDataString);
		}
		// Every threshold must be met. A threshold left at zero is met by any statistic that is
		// not negative.
		return (so.totalCashCollected >= totalCashCollected
			&& so.totalEnemiesKilled >= totalEnemiesKilled
			&& so.totalOilBarrelsDestroyed >= totalOilBarrelsDestroyed
			&& so.totalLevelsCompleted >= totalLevelsCompleted
			&& so.totalHostagesFreed >= totalHostagesFreed
			&& so.totalGeneratorsDestroyed >= totalGeneratorsDestroyed
			&& so.totalDamageTaken >= totalDamageTaken
			&& so.totalTimePlayed >= totalTimePlayed
            && so.totalBossesKilled >= totalBossesKilled);
	}

	public void initializeUnlockReqs()
	{
		if (showAfterUnlocked)
		{
			// Stores the present state, so a requirement already met at this point never reports a
			// first-time unlock.
			PFSaveData.instance.saveValue<bool>(("unlockReqFirstTime_" + this.name), isUnlocked());
		}
	}

	public bool isFirstTimeUnlocked()
	{
		if (!showAfterUnlocked)
		{
			return false;
		}
		// Keyed by GameObject name, so requirements that share a name also share this flag.
		bool before = PFSaveData.instance.getValue<bool>("unlockReqFirstTime_" + this.name);
		if (!before && isUnlocked())
		{
			// Saving true before returning makes every later call return false.
			PFSaveData.instance.saveValue<bool>(("unlockReqFirstTime_" + this.name), true);
			return true;
		}
		return false;
	}

	public string getUnlockMessage()
	{
		string msg = string.Empty;
		if (isSaveDataString)
		{
			msg = customUnlockMessage;
		}
		else
		{
			// Each nonzero threshold overwrites msg, so when several are set only the last one in
			// this order is shown. For example, cash 100 together with 5 bosses shows the boss
			// message.
			if (totalCashCollected > 0)
			{
				msg = "Collect " + totalCashCollected + "$";
			}
			if (totalEnemiesKilled > 0)
			{
				msg = "Kill at least " + totalEnemiesKilled + " enemies!";
			}
			if (totalOilBarrelsDestroyed > 0)
			{
				msg = "Destroy at least " + totalOilBarrelsDestroyed + " oil barrels!";
			}
			if (totalLevelsCompleted > 0)
			{
				msg = "Complete at least "+totalLevelsCompleted+" levels!";
			}
			if (totalHostagesFreed > 0)
			{
				msg = "Free at least "+totalHostagesFreed+" hostages!";
			}
			if (totalGeneratorsDestroyed > 0)
			{
				msg = "Destroy at least "+totalGeneratorsDestroyed+" generators!";
			}
			if (totalDamageTaken > 0)
			{
				msg = "Take at least "+totalDamageTaken+" hearts of damage!";
			}
			if (totalTimePlayed > 0)
			{
				msg = "Play at least "+getTime(totalTimePlayed)+" of PixelForce!";
			}
		    if (totalBossesKilled > 0)
		    {
		        msg = "Kill at least " + totalBossesKilled + " bosses!";
		    }
		}
		return msg;
	}

	private string getTime(float timeLeft)
	{
		TimeSpan timeSpan = TimeSpan.FromSeconds((double)timeLeft);
		// Formats whole minutes, seconds and hundredths. For example, 3725.5 s gives 62:05:50.
		string currentTimeString = string.Format("{0:D2}:{1:D2}:{2:00}", (int)timeSpan.TotalMinutes, timeSpan.Seconds, (timeSpan.Milliseconds / 10));

		if (timeLeft <= 0)
		{
			// Times of zero or less are shown as 00:00:00.
			return "00:00:00";
		}
		return currentTimeString;
	}
}
