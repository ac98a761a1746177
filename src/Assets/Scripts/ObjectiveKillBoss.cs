/*
 * Objective met once bosses killed reach the level's boss count. The complete flag prevents a
 * second report.
 */
using UnityEngine;

public class ObjectiveKillBoss : Objective
{
	// Methods
	public ObjectiveKillBoss()
	{
	}

	public override void checkCompletion()
	{
		if(PFGameHandler.instance.statistikObject.BossesKilled >= PFGameHandler.instance.currentLevel.bosses && !(complete))
		{
			complete = true;
			base.checkCompletion();
		}
	}

	public override string getDisplayName()
	{
		return "Kill the boss";
	}

	public override string getShortenedName()
	{
		return "Boss";
	}
}
