/*
 * Objective met once destroyed oil barrels reach the level's barrel count, so a count of zero
 * passes on the first check. The complete flag keeps it from being reported twice.
 */
using UnityEngine;

public class ObjectiveDestroyAllOilBarrels : Objective
{
	#region Methods

	public override void checkCompletion()
	{
		if(PFGameHandler.instance.statistikObject.OilBarrelsDestroyed >= PFGameHandler.instance.currentLevel.oilBarrels && !(complete))
		{
			complete = true;
			base.checkCompletion();
		}
	}

	public override string getDisplayName()
	{
		return "Destroy all oil barrels.";
	}

	public override string getShortenedName()
	{
		// Live progress such as "Oilbarrels 4/6".
		return "Oilbarrels " + PFGameHandler.instance.statistikObject.OilBarrelsDestroyed + "/" + PFGameHandler.instance.currentLevel.oilBarrels;
	}

	#endregion
}
