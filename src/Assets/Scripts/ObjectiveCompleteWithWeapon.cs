/*
 * Side objective granted when the player's primary slot matches weapon by identifier, checked only
 * once the main objective is complete.
 */
using UnityEngine;

public class ObjectiveCompleteWithWeapon : Objective
{
	public Weapon weapon;
	
	public ObjectiveCompleteWithWeapon()
	{
	}

	public override void checkCompletion()
	{
		if(weapon.identifier == PFGameHandler.instance.player.primarySlot.identifier && !(complete) && PFGameHandler.instance.currentLevel.mainObjective.complete)
		{
			complete = true;
			base.checkCompletion();
		}
	}

	public override string getDisplayName()
	{
		// The name comes from the ItemInfo component on the weapon's object, so weapon must carry
		// one.
		return "Complete the level with: " + weapon.gameObject.GetComponent<ItemInfo>().displayName;
	}

	public override string getShortenedName()
	{
		return "W: " + weapon.gameObject.GetComponent<ItemInfo>().displayName;
	}
}
