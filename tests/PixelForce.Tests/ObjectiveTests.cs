/*
 * Checks the level objectives through whole level runs. StartLevelWith boots the game, lets a test
 * swap or tune the objectives on the flag's LevelInfo, then starts the level. Kill kills every
 * object with a tag and steps one frame so the per-frame objective check runs. The tests then read
 * each objective's complete flag, the ingame animator's triggers and the star count.
 */
using System;
using UnityEngine;
using Xunit;

// Issue 15: the objectives, checked by PFGameHandler every frame (main, then the two side objectives).
public class ObjectiveTests
{
	[Fact]
	public void KillingAllEnemiesCompletesTheMainObjective()
	{
		LevelInfo level = StartLevelWith(l => { });
		Animator animator = Animator();
		// the targets are counted at the level start, before the objective tracker shows them
		Assert.Equal(2, level.enemies);
		Assert.Equal("Enemies 0/2", PFGameHandler.instance.tmpGuiIngameObject.GetComponentInChildren<SmallObjectiveInfos>().textMainObjective.text);

		GameObject.FindGameObjectWithTag("Enemy").GetComponent<Death>().Kill();
		EngineHost.Step();
		// One kill out of two leaves the main objective open.
		Assert.False(level.mainObjective.complete);

		Kill("Enemy");
		Assert.True(level.mainObjective.complete);
		// The completion trigger fires exactly once at this point.
		Assert.Equal(1, animator.GetTriggerCount("TriggerComplete"));
		EngineHost.Step();
		// the kept side objectives (no damage, time) count too
		Assert.Equal(3, level.getStars());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ACountReachedCompletesASideObjectiveWithItsBanner()
	{
		// Only the first side objective is swapped. Killing the crates completes it while the
		// enemies, and so the main objective, remain.
		LevelInfo level = StartLevelWith(l => l.sideObjective1 = l.gameObject.AddComponent<ObjectiveDestroyAllCrates>());
		IngameUIHandler ui = PFGameHandler.instance.tmpGuiIngameObject.GetComponent<IngameUIHandler>();
		Assert.False(level.sideObjective1.complete);

		Kill("Crate");

		Assert.True(level.sideObjective1.complete);
		Assert.Equal(1, ui.ingameAnimator.GetTriggerCount("TriggerSideObjective"));
		Assert.Equal("Destroy all crates.", ui.textSideObjective.text);
		Assert.False(level.mainObjective.complete);
		Assert.Equal(0, ui.ingameAnimator.GetTriggerCount("TriggerComplete"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ADamageHitAndTheWaterFailTheKeptObjectives()
	{
		LevelInfo level = StartLevelWith(l => l.sideObjective2 = l.gameObject.AddComponent<ObjectiveAvoidWater>());
		PFGameHandler game = PFGameHandler.instance;
		// Both side objectives start complete: they stay kept unless something fails them.
		Assert.True(level.sideObjective1.complete && level.sideObjective2.complete);

		// Half a point of damage from an enemy is enough to fail the no-damage objective.
		game.playerHP.ApplyDamage(0.5f, GameObject.FindGameObjectWithTag("Enemy"));
		Assert.False(level.sideObjective1.complete);

		BuildWater(game.player.transform.position);
		// Slightly over one second inside the 3 by 3 water trigger at the player marks a fall in
		// water.
		EngineHost.StepSeconds(1.1f);
		Assert.True(game.statistikObject.fellInWater);
		Assert.False(level.sideObjective2.complete);

		Kill("Enemy");
		EngineHost.Step();
		// Both side objectives have failed, so only the main objective counts: 1 star, and no side
		// banner was shown.
		Assert.Equal(1, level.getStars());
		Assert.Equal(0, Animator().GetTriggerCount("TriggerSideObjective"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ACrateInTheWaterKeepsTheAvoidWaterObjective()
	{
		LevelInfo level = StartLevelWith(l => l.sideObjective2 = l.gameObject.AddComponent<ObjectiveAvoidWater>());
		PFGameHandler game = PFGameHandler.instance;
		// The water is placed at a crate rather than the player, so the test checks that only the
		// player falling in counts.
		BuildWater(GameObject.FindGameObjectWithTag("Crate").transform.position);
		EngineHost.StepSeconds(1.1f);
		Assert.False(game.statistikObject.fellInWater);

		Kill("Enemy");
		EngineHost.Step();
		Assert.Equal(3, level.getStars());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheTimeLimitFailsAndTheWeaponCompletesWithTheLevel()
	{
		LevelInfo level = StartLevelWith(l =>
		{
			ObjectiveCompleteWithWeapon withRifle = l.gameObject.AddComponent<ObjectiveCompleteWithWeapon>();
			// The objective asks for the rifle and stays incomplete until the level ends.
			withRifle.weapon = Prefabs.Rifle.GetComponent<Weapon>();
			l.sideObjective1 = withRifle;
			((ObjectiveTime)l.sideObjective2).amountSeconds = 1;
		});
		IngameUIHandler ui = PFGameHandler.instance.tmpGuiIngameObject.GetComponent<IngameUIHandler>();

		// the objective tracker polls the time every second
		EngineHost.StepSeconds(2.1f);
		// The 1 s limit is passed after 2.1 s, which covers two of the tracker's once-a-second
		// polls.
		Assert.False(level.sideObjective2.complete);
		Assert.False(level.sideObjective1.complete);

		Kill("Enemy");
		// The weapon objective completes together with the level. With the time objective failed,
		// the result is 2 stars.
		Assert.True(level.sideObjective1.complete);
		Assert.Equal("Complete the level with: Rifle", ui.textSideObjective.text);
		EngineHost.Step();
		Assert.Equal(2, level.getStars());
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Boots, lets the test change the flag's objectives (as the level designer would), then starts the level
	/// </summary>
	private static LevelInfo StartLevelWith(Action<LevelInfo> objectives)
	{
		Game.Setup();
		Game.Boot();
		LevelInfo level = GameObject.Find(Scenes.FlagName).GetComponent<LevelInfo>();
		// The change runs inside Build and one step follows, so the new components exist before
		// SelectLevel and StartLevel read them.
		EngineHost.Build(() => objectives(level));
		EngineHost.Step();
		Game.SelectLevel();
		Game.StartLevel();
		EngineHost.Step();
		return level;
	}

	// a pool of water around the position
	private static void BuildWater(Vector3 position)
	{
		EngineHost.Build(() =>
		{
			GameObject water = new GameObject("Water");
			water.tag = "Water";
			water.layer = LayerMask.NameToLayer("Water");
			water.transform.position = position;
			BoxCollider2D area = water.AddComponent<BoxCollider2D>();
			area.isTrigger = true;
			// The 3 by 3 unit area is centred on the position, so the player or crate there is
			// inside the trigger.
			area.size = new Vector2(3f, 3f);
			water.AddComponent<Water>();
		});
	}

	private static void Kill(string tag)
	{
		// FindGameObjectsWithTag returns only active objects. Each one found is killed through its
		// Death component, then a single frame is stepped.
		foreach (GameObject target in GameObject.FindGameObjectsWithTag(tag))
		{
			target.GetComponent<Death>().Kill();
		}
		EngineHost.Step();
	}

	private static Animator Animator()
	{
		return PFGameHandler.instance.tmpGuiIngameObject.GetComponent<IngameUIHandler>().ingameAnimator;
	}
}
