/*
 * Objective met once destroyed generators reach the level's generator count, so zero generators
 * passes at once. The complete flag keeps the base report to a single call.
 */
using UnityEngine;

public class ObjectiveDestroyAllGenerators : Objective
{
	// Methods
	public ObjectiveDestroyAllGenerators()
	{
	}

	public override void checkCompletion()
	{
		if(PFGameHandler.instance.statistikObject.GeneratorsDestroyed >= PFGameHandler.instance.currentLevel.generators && !(complete))
		{
			complete = true;
			base.checkCompletion();
		}
	}

	public override string getDisplayName()
	{
		return "Destroy all oil generators.";
	}

	public override string getShortenedName()
	{
		// Live progress such as "Generators 1/2".
		return "Generators " + PFGameHandler.instance.statistikObject.GeneratorsDestroyed + "/" + PFGameHandler.instance.currentLevel.generators;
	}
}
