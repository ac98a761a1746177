/*
 * Places hand-built enemies in a booted level and moves simulated time forward to check sight,
 * walking, shooting, grenade throws, shield knockback, saw paths and the boss health bar.
 * AddShooter builds a rifleman from the enemy prefab and Ai components, and AddBoss builds a
 * Megagun boss from bare components. Both get their warning object from ExclamationMark. The
 * asserts assume the player starts with 3 hitpoints and stands to the right of the enemies placed
 * at negative x.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 14: enemies (Ai with its AiComponents, the AIStanding family, AIShieldman, BossMegagunMan, Sentry, Saw)
/// </summary>
public class EnemyTests
{
	[Fact]
	public void WalkingShooterThatSeesThePlayerDamagesIt()
	{
		StartLevel();
		GameObject shooter = null;
		// The shooter at x = −8 faces left while the player is on its right, so it must notice the
		// player behind it.
		EngineHost.Build(() => shooter = AddShooter(new Vector3(-8f, 0.8f, 0f)));
		Hitpoints playerHP = PFGameHandler.instance.playerHP;

		EngineHost.StepSeconds(2f);

		// it spotted the player behind its back, turned by walking towards it, warned and shot
		Assert.True(shooter.GetComponent<AiFindEnemy>().target == playerHP.gameObject);
		// It must have walked at least 0.1 to the right.
		Assert.True(shooter.transform.position.x > -7.9f);
		Assert.False(shooter.GetComponent<Ai>().left);
		Assert.True(playerHP.hitpoints < 3f);
		// Every point the player lost must also appear in the damageTaken statistic.
		Assert.Equal(3f - playerHP.hitpoints, PFGameHandler.instance.statistikObject.damageTaken, 3);
		Assert.Empty(EngineHost.Exceptions.Select(e => e.ToString()));
	}

	[Fact]
	public void ShooterDoesNotSeeThePlayerBehindAWall()
	{
		StartLevel();
		GameObject shooter = null;
		EngineHost.Build(() =>
		{
			shooter = AddShooter(new Vector3(-8f, 0.8f, 0f));
			GameObject wall = new GameObject("Wall");
			wall.layer = LayerMask.NameToLayer("StaticCollision");
			// A 1 × 4 wall at x = −3 stands between the shooter and the player. It is on
			// StaticCollision, which the sight rays include, so it blocks sight.
			wall.transform.position = new Vector3(-3f, 2f, 0f);
			wall.AddComponent<BoxCollider2D>().size = new Vector2(1f, 4f);
		});

		EngineHost.StepSeconds(3f);

		Assert.True(shooter.GetComponent<AiFindEnemy>().target == null);
		Assert.Equal(3f, PFGameHandler.instance.playerHP.hitpoints);
	}

	[Fact]
	public void BossWithinRangeShowsTheBarFiresAndHidesTheBarOnDeath()
	{
		StartLevel();
		GameObject bar = PFGameHandler.instance.tmpGuiIngameObject.transform.Find("IngameUI/Boss").gameObject;
		Assert.False(bar.activeSelf);
		GameObject boss = null;
		// The boss at x = 30 has a start distance of 8, so the bar stays hidden while the player
		// is far away. Moving the player to x = 24 (6 away) shows it.
		EngineHost.Build(() => boss = AddBoss(new Vector3(30f, 1.5f, 0f)));
		EngineHost.StepSeconds(1f);
		Assert.False(bar.activeSelf);

		PFGameHandler.instance.player.transform.position = new Vector3(24f, 1f, 0f);
		EngineHost.StepSeconds(0.5f);
		Assert.True(bar.activeSelf);
		Assert.Equal("Megagun Man", PFGameHandler.instance.bossHPBar.textName.text);
		EngineHost.StepSeconds(4f);
		Assert.True(PFGameHandler.instance.playerHP.hitpoints < 3f);

		// AddBoss tagged the boss "Boss"; killing it must hide the bar and add one boss kill.
		boss.GetComponent<Death>().Kill();
		EngineHost.Step();
		Assert.False(bar.activeSelf);
		Assert.Equal(1, PFGameHandler.instance.statistikObject.BossesKilled);
		Assert.Empty(EngineHost.Exceptions.Select(e => e.ToString()));
	}

	[Fact]
	public void GrenademanThrowsWhenItSeesThePlayer()
	{
		StartLevel();
		GameObject grenade = EngineHost.Prefab("Grenade");
		grenade.AddComponent<Rigidbody2D>();
		EngineHost.Build(() =>
		{
			GameObject go = new GameObject("Grenademan");
			go.transform.position = new Vector3(-6f, 1f, 0f);
			go.AddComponent<Animator>();
			AIStandingGrenademan man = go.AddComponent<AIStandingGrenademan>();
			man.maxDistanceToPlayer = 10f;
			// Only static collision blocks the grenadier's sight rays.
			man.rayCastLayers = LayerMask.GetMask("StaticCollision");
			man.rayCastCheckIntervall = 0.5f;
			man.animatorTaskLength = 0.3f;
			man.grenadeToThrow = grenade;
		});

		EngineHost.StepSeconds(2f);

		Rigidbody2D thrown = Object.FindObjectsOfType<Rigidbody2D>().FirstOrDefault(body => body.name == "Grenade(Clone)");
		Assert.NotNull(thrown);
		// A positive x velocity means the grenade was thrown towards the player on its right.
		Assert.True(thrown.velocity.x > 0f);
	}

	[Fact]
	public void ShieldmanPushesThePlayerBack()
	{
		StartLevel();
		EngineHost.Build(() =>
		{
			GameObject man = new GameObject("Shieldman");
			man.transform.position = new Vector3(3f, 0.8f, 0f);
			GameObject shield = new GameObject("Shield");
			shield.transform.SetParent(man.transform, false);
			// The trigger shield sits 1 unit left of the man, at x = 2, in the path of the player
			// walking right.
			shield.transform.localPosition = new Vector3(-1f, 0f, 0f);
			shield.AddComponent<BoxCollider2D>().isTrigger = true;
			shield.AddComponent<AIShieldman>().knockbackForce = new Vector2(5000f, 1000f);
		});
		Rigidbody2D body = PFGameHandler.instance.player.GetComponent<Rigidbody2D>();

		EngineHost.SetAxis("Horizontal", 1f);
		// Walks right until the push turns the horizontal velocity negative, or for at most 100
		// frames.
		for (int i = 0; i < 100 && body.velocity.x >= 0f; i++)
		{
			EngineHost.Step();
		}

		Assert.True(body.velocity.x < 0f);
		Assert.True(body.velocity.y > 0f);
	}

	[Fact]
	public void SawMovesAlongItsPathAndSpins()
	{
		StartLevel();
		Saw saw = null;
		EngineHost.Build(() =>
		{
			GameObject go = new GameObject("Saw");
			go.transform.position = new Vector3(-5f, 3f, 0f);
			go.AddComponent<Rigidbody2D>().isKinematic = true;
			saw = go.AddComponent<Saw>();
			saw.moveSpeed = 4f;
			saw.rotationSpeed = 360f;
			saw.xMoveDistance = 1f;
		});

		// The starting values sit inside the range the saw must reach, so both bounds come from
		// the samples. The path is x = −5 ± 1, hence the ranges near −4 and −6.
		float max = -10f, min = 0f;
		for (int i = 0; i < 100; i++)
		{
			EngineHost.Step();
			max = Mathf.Max(max, saw.transform.position.x);
			min = Mathf.Min(min, saw.transform.position.x);
		}

		// from one end of its path to the other
		Assert.InRange(max, -4.1f, -3.8f);
		Assert.InRange(min, -6.2f, -5.9f);
		// The rotation speed is applied as the kinematic body's angular velocity in degrees per
		// second.
		Assert.Equal(360f, saw.GetComponent<Rigidbody2D>().angularVelocity);
	}

	private static void StartLevel()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
	}

	private static GameObject ExclamationMark()
	{
		GameObject mark = EngineHost.Prefab("ExclamationMark");
		mark.AddComponent<SpriteRenderer>();
		mark.AddComponent<ExclamationMark>();
		return mark;
	}

	/// <summary>
	/// A rifleman that patrols, chases and shoots; its Ai is added after PFCharacterMovement, so only the execution
	/// order lets the AI's input reach the movement in the same physics step
	/// </summary>
	private static GameObject AddShooter(Vector3 position)
	{
		GameObject go = Object.Instantiate(Prefabs.Enemy, position, Quaternion.identity);
		GameObject anchor = new GameObject("WeaponAnchor");
		anchor.transform.SetParent(go.transform, false);
		anchor.transform.localPosition = new Vector3(0.3f, 0.2f, 0f);
		PFNpcController controller = go.AddComponent<PFNpcController>();
		controller.primarySlot = Prefabs.Rifle.GetComponent<Weapon>();
		controller.weaponAnchor = anchor.transform;
		go.AddComponent<PFCharacterMovement>();
		Ai ai = go.AddComponent<Ai>();
		ai.CollisionLayer = LayerMask.GetMask("StaticCollision");
		// Starts facing left, away from the player.
		ai.left = true;
		AiFindEnemy find = go.AddComponent<AiFindEnemy>();
		find.fov180 = true;
		find.targetRadius = 10f;
		// Sight rays stop at static collision and can hit the Player layer.
		find.targetRayCastLayers = LayerMask.GetMask("StaticCollision", "Player");
		// The shooter stops approaching within 4 units of its target.
		go.AddComponent<AiMoveToEnemy>().minApproachDistance = 4;
		AiShootAtEnemy shoot = go.AddComponent<AiShootAtEnemy>();
		shoot.shootDuration = 0.25f;
		shoot.shootCooldown = 0.1f;
		shoot.notShootDuration = 1f;
		// The exclamation cooldown sets the gap between the warning and the first shot.
		shoot.exclamationCooldown = 0.3f;
		shoot.exclamationMark = ExclamationMark();
		return go;
	}

	private static GameObject AddBoss(Vector3 position)
	{
		GameObject go = new GameObject("Boss");
		go.tag = "Boss";
		go.layer = LayerMask.NameToLayer("Enemy");
		go.transform.position = position;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<AudioSource>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(2f, 3f);
		go.AddComponent<Hitpoints>().hitpoints = 30f;
		go.AddComponent<Death>();
		GameObject muzzle = new GameObject("Muzzle");
		muzzle.transform.SetParent(go.transform, false);
		// The muzzle sits on the boss's left, lower down, facing players approaching from the
		// left.
		muzzle.transform.localPosition = new Vector3(-1.5f, -0.5f, 0f);
		BossMegagunMan boss = go.AddComponent<BossMegagunMan>();
		boss.bossName = "Megagun Man";
		boss.showBossBar = true;
		boss.distanceToBeginAndEnd = 8f;
		// A 6 s shooting phase and a 20 s throwing phase.
		boss.intervallPhaseShooting = 6f;
		boss.intervallPhaseThrowing = 20f;
		boss.exclamationMark = ExclamationMark();
		boss.objectToShoot = Prefabs.Bullet;
		boss.muzzle = muzzle.transform;
		boss.manAnimator = go.AddComponent<Animator>();
		return go;
	}
}
