/*
 * Side objective that is lost once the player falls into water. A polling coroutine, restarted on
 * each player spawn, clears complete when the fall statistic turns true. checkCompletion grants it
 * only after the main objective is complete and no fall was recorded.
 */
using UnityEngine;

public class ObjectiveAvoidWater : Objective
{
	// Methods
	public ObjectiveAvoidWater()
	{
	}

	private void Start()
	{
		this.defaultStartState = true;
	}

	public void OnEnable()
	{
		PFGameHandler.instance.onPlayerSpawned += new PFGameHandler.PlayerSpawnedDelegate(this.Instance_onPlayerSpawned);
	}

	public void Instance_onPlayerSpawned(PFPlayerController p)
	{
		// Stops the previous spawn's poll so that only one loop runs per spawn.
		base.StopAllCoroutines();
		base.StartCoroutine(checkIfWasInWater());
	}

	public void OnDisable()
	{
		// A new delegate over the same target and method compares equal, so this removes the
		// handler that OnEnable added.
		PFGameHandler.instance.onPlayerSpawned -= new PFGameHandler.PlayerSpawnedDelegate(this.Instance_onPlayerSpawned);
	}

	private System.Collections.IEnumerator checkIfWasInWater()
	{
		while(true)
		{
			// Polls once per second, and the loop ends after the first fall clears complete.
			yield return new WaitForSeconds(1f);
			Debug.Log(PFGameHandler.instance.statistikObject.fellInWater);
			if(PFGameHandler.instance.statistikObject.fellInWater)
			{
				complete = false;
				break;
			}
		}
	}

	public override void checkCompletion()
	{
		if(!PFGameHandler.instance.statistikObject.fellInWater && !complete && PFGameHandler.instance.currentLevel.mainObjective.complete)
		{
			complete = true;
			base.checkCompletion();
		}
	}

	public override string getDisplayName()
	{
		return "Don't touch the water!";
	}

	public override string getShortenedName()
	{
		return "Water";
	}
}
