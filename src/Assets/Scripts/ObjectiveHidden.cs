/*
 * Objective met once the found counter reaches the level's hidden count. The complete flag stops
 * repeated reports.
 */
using UnityEngine;

public class ObjectiveHidden : Objective
{
	// Methods
	public ObjectiveHidden()
	{
	}

	public override void checkCompletion()
	{
		if(PFGameHandler.instance.statistikObject.HiddenFound >= PFGameHandler.instance.currentLevel.hidden && !(complete))
		{
			complete = true;
			base.checkCompletion();
		}
	}

	public override string getDisplayName()
	{
		return "Find the hidden Suitcase.";
	}

	public override string getShortenedName()
	{
		return "Hidden";
	}
}
