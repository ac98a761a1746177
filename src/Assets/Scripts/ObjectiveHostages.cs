/*
 * Objective met once freed hostages reach the level's hostage count, so zero hostages passes
 * immediately. The complete flag blocks a second report.
 */
using UnityEngine;

public class ObjectiveHostages : Objective
{
	// Methods
	public ObjectiveHostages()
	{
	}

	public override void checkCompletion()
	{
		if(PFGameHandler.instance.statistikObject.HostagesFreed >= PFGameHandler.instance.currentLevel.hostages && !(complete))
		{
			complete = true;
			base.checkCompletion();
		}
	}

	public override string getDisplayName()
	{
		return "Free all Hostages.";
	}

	public override string getShortenedName()
	{
		// Live progress such as "Hostages 2/3".
		return "Hostages " + PFGameHandler.instance.statistikObject.HostagesFreed + "/" + PFGameHandler.instance.currentLevel.hostages;
	}
}
