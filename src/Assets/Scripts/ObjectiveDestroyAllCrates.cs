/*
 * Objective met once destroyed crates reach the level's crate count, so a level with zero crates
 * passes on the first check. The complete flag stops a second report.
 */
using UnityEngine;

public class ObjectiveDestroyAllCrates : Objective
{
	// Methods
	public ObjectiveDestroyAllCrates()
	{
	}

	public override void checkCompletion()
	{
		if(PFGameHandler.instance.statistikObject.CratesDestroyed >= PFGameHandler.instance.currentLevel.crates && !(complete))
		{
			complete = true;
			base.checkCompletion();
		}
	}

	public override string getDisplayName()
	{
		return "Destroy all crates.";
	}

	public override string getShortenedName()
	{
		// Live progress such as "Crates 3/5".
		return "Crates " + PFGameHandler.instance.statistikObject.CratesDestroyed + "/" + PFGameHandler.instance.currentLevel.crates;
	}
}
