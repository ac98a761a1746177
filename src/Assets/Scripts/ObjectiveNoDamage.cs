/*
 * Side objective for finishing without damage. After each player spawn it hooks that player's
 * Hitpoints hit event, which clears complete. checkCompletion grants it once the main objective is
 * complete and recorded damage is zero or less.
 */
using System;
using UnityEngine;

public class ObjectiveNoDamage : Objective
{
	// Methods
	public ObjectiveNoDamage()
	{
	}

	private void Start()
	{
		this.defaultStartState = true;
		PFGameHandler.instance.onPlayerSpawned += new PFGameHandler.PlayerSpawnedDelegate(this.Instance_onPlayerSpawned);
	}

	private void Instance_onPlayerSpawned(PFPlayerController p)
	{
		// Each spawn adds a handler to that spawn's own Hitpoints component.
		p.GetComponent<Hitpoints>().HitEvent += new EventHandler<HitpointsEventArgs>(this.ObjectiveNoDamage_HitEvent);
	}

	private void ObjectiveNoDamage_HitEvent(object sender, HitpointsEventArgs e)
	{
		this.complete = false;
	}

	public override void checkCompletion()
	{
		// Depends on the damageTaken statistic, not on the hit handler's flag.
		if(PFGameHandler.instance.statistikObject.damageTaken <= 0f && !(complete) && PFGameHandler.instance.currentLevel.mainObjective.complete)
		{
			complete = true;
			base.checkCompletion();
		}
	}

	public override string getDisplayName()
	{
		return "Don't take damage.";
	}

	public override string getShortenedName()
	{
		return "Take no dmg";
	}
}
