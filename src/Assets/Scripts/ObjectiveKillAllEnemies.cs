/*
 * Objective met once killed enemies reach the level's enemy count, so zero enemies passes
 * immediately. The complete flag blocks a second report.
 */
using UnityEngine;

public class ObjectiveKillAllEnemies : Objective
{
	// Methods
	public ObjectiveKillAllEnemies()
	{
	}

	public override void checkCompletion()
	{
		if(PFGameHandler.instance.statistikObject.EnemiesKilled >= PFGameHandler.instance.currentLevel.enemies && !(complete))
		{
			complete = true;
			base.checkCompletion();
		}
	}

	public override string getDisplayName()
	{
		return "Kill all enemies.";
	}

	public override string getShortenedName()
	{
		// Live progress such as "Enemies 7/10".
		return "Enemies " + PFGameHandler.instance.statistikObject.EnemiesKilled + "/" + PFGameHandler.instance.currentLevel.enemies;
	}
}
