/*
 * Plays short level scenes to check how damage, immunity, armour, explosions, damage over time and
 * fall pits change hitpoints, destroy objects and update the kill statistics. Each test boots a
 * fresh level through StartLevel, or through the same calls with a save value set first. It then
 * moves simulated frames forward with EngineHost and reads Hitpoints and statistikObject. Oil
 * barrels and damage and heal areas are built from code by the helpers. Enemies sorts the level's
 * enemies by x, so index 0 is always the leftmost. The asserts assume the level's enemies start
 * with 2 hitpoints and the player with 3.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 13: damage, health and death (Hitpoints, Death, Explosion, BulletStatusEffect, DamageArea/HealArea, FallPit)
/// </summary>
public class DamageTests
{
	[Fact]
	public void EnemyShotToZeroDiesOnceAndCountsOneKill()
	{
		StartLevel();
		GameObject enemy = Enemies()[0];
		int deaths = 0;
		enemy.GetComponent<Death>().DeathEvent += (sender, e) => deaths++;

		EngineHost.SetAxis("Fire1", 1f);
		// A destroyed GameObject converts to false, so the loop stops at the enemy's death or
		// after 200 frames.
		for (int i = 0; i < 200 && enemy; i++)
		{
			EngineHost.Step();
		}
		EngineHost.SetAxis("Fire1", 0f);

		// Unity's overloaded == reports a destroyed object as equal to null.
		Assert.True(enemy == null);
		Assert.Equal(1, deaths);
		Assert.Equal(1, PFGameHandler.instance.statistikObject.EnemiesKilled);
		Assert.Empty(EngineHost.Exceptions.Select(e => e.ToString()));
	}

	[Fact]
	public void HitsAndKillInOneFrameRaiseOneDeath()
	{
		StartLevel();
		GameObject enemy = Enemies()[0];
		int deaths = 0;
		enemy.GetComponent<Death>().DeathEvent += (sender, e) => deaths++;
		GameObject player = PFGameHandler.instance.player.gameObject;

		// shotgun pellets, then an explosion's Kill, before the deferred Destroy at the end of the frame
		enemy.GetComponent<Hitpoints>().ApplyDamage(2f, player);
		// The first 2-point hit already empties the enemy's 2 hitpoints; the second hit and Kill
		// land in the same frame and must not raise a second death or count a second kill.
		enemy.GetComponent<Hitpoints>().ApplyDamage(2f, player);
		enemy.GetComponent<Death>().Kill();
		EngineHost.Step();

		Assert.True(enemy == null);
		Assert.Equal(1, deaths);
		Assert.Equal(1, PFGameHandler.instance.statistikObject.EnemiesKilled);
	}

	[Fact]
	public void TimeToLiveKillsAndCountsByTag()
	{
		StartLevel();
		GameObject crate = null;
		EngineHost.Build(() =>
		{
			crate = Object.Instantiate(Prefabs.Crate, new Vector3(-4f, 0.5f, 0f), Quaternion.identity);
			crate.GetComponent<Death>().timeToLive = 0.5f;
		});

		// With timeToLive 0.5, the crate is still there at 0.4 s and gone by 0.6 s.
		EngineHost.StepSeconds(0.4f);
		Assert.True(crate != null);
		EngineHost.StepSeconds(0.2f);

		Assert.True(crate == null);
		Assert.Equal(1, PFGameHandler.instance.statistikObject.CratesDestroyed);
		// The crate is counted under its own statistic, not as an enemy kill.
		Assert.Equal(0, PFGameHandler.instance.statistikObject.EnemiesKilled);
	}

	[Fact]
	public void OilBarrelExplosionHurtsWhatStandsNear()
	{
		StartLevel();
		GameObject barrel = null;
		EngineHost.Build(() => barrel = AddOilBarrel(new Vector3(2f, 1f, 0f)));
		GameObject[] enemies = Enemies();
		Hitpoints playerHP = PFGameHandler.instance.playerHP;

		EngineHost.SetAxis("Fire1", 1f);
		for (int i = 0; i < 100 && barrel; i++)
		{
			EngineHost.Step();
		}
		EngineHost.SetAxis("Fire1", 0f);

		Assert.True(barrel == null);
		Assert.Equal(1, PFGameHandler.instance.statistikObject.OilBarrelsDestroyed);
		// The barrel at x = 2 explodes with damage 1.2 and radius 3, so the first enemy drops from
		// 2 to 0.8, the second enemy is untouched, and the player falls from 3 to 2.5.
		Assert.Equal(2f - 1.2f, enemies[0].GetComponent<Hitpoints>().hitpoints, 3);
		Assert.Equal(2f, enemies[1].GetComponent<Hitpoints>().hitpoints);
		Assert.Equal(3f - 0.5f, playerHP.hitpoints, 3);
		Assert.Empty(EngineHost.Exceptions.Select(e => e.ToString()));
	}

	[Fact]
	public void BarrelSwitchedOffAndOnStillDiesAndExplodes()
	{
		StartLevel();
		GameObject barrel = null;
		EngineHost.Build(() => barrel = AddOilBarrel(new Vector3(2f, 1f, 0f)));
		Hitpoints enemyHP = Enemies()[0].GetComponent<Hitpoints>();
		EngineHost.Step();
		// Turning the barrel off and on again checks that the disable and enable cycle keeps its
		// death and explosion hooked up.
		barrel.SetActive(false);
		EngineHost.Step();
		barrel.SetActive(true);

		// One point of damage equals the barrel's 1 hitpoint, so it dies on this hit.
		barrel.GetComponent<Hitpoints>().ApplyDamage(1f, PFGameHandler.instance.player.gameObject);
		EngineHost.Step();

		Assert.True(barrel == null);
		Assert.Equal(2f - 1.2f, enemyHP.hitpoints, 3);
	}

	[Fact]
	public void BarrelFireSitsAtItsOffsetFromTheBarrel()
	{
		StartLevel();
		GameObject fire = null;
		EngineHost.Build(() =>
		{
			GameObject barrel = AddOilBarrel(new Vector3(-4f, 1f, 0f));
			fire = Prefabs.Child(barrel, "Fire");
			fire.AddComponent<ParticleSystem>();
			barrel.GetComponent<Explosion>().fire = fire;
			barrel.GetComponent<Explosion>().fireOffset = new Vector3(0f, 1f, 0f);
		});
		EngineHost.Step();

		// The barrel at (-4, 1, 0) plus the fire offset (0, 1, 0) gives (-4, 2, 0).
		Assert.Equal(new Vector3(-4f, 2f, 0f), fire.transform.position);
	}

	[Fact]
	public void ArmourImmunityAndBarbedWireRules()
	{
		Game.Setup();
		// Saved before Boot so the player loads with armour level 10.
		PFSaveData.instance.saveValue<int>("plResist_0", 10);
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
		Hitpoints playerHP = PFGameHandler.instance.playerHP;
		Hitpoints enemyHP = Enemies()[0].GetComponent<Hitpoints>();
		int hits = 0;
		enemyHP.HitEvent += (sender, e) => hits++;

		// armour 10 takes 20 % off the player's damage; the statistic counts the full amount
		playerHP.ApplyDamage(1f, enemyHP.gameObject);
		// The 1-point hit is cut by 20 % to 0.8, so 3 − 0.8 = 2.2.
		Assert.Equal(2.2f, playerHP.hitpoints, 3);
		Assert.Equal(1f, PFGameHandler.instance.statistikObject.damageTaken);

		// an immune hit takes nothing, is still reported and uses the immunity up
		enemyHP.nextHitImmune = true;
		enemyHP.ApplyDamage(1f, playerHP.gameObject);
		Assert.Equal(2f, enemyHP.hitpoints);
		Assert.False(enemyHP.nextHitImmune);
		enemyHP.ApplyDamage(0.5f, playerHP.gameObject);
		Assert.Equal(1.5f, enemyHP.hitpoints);
		// Two hits are counted because the immune hit still raised HitEvent.
		Assert.Equal(2, hits);

		// barbed wire hurts only those not immune to it, and by the wire's object name
		GameObject wire = new GameObject("barbedwire_top");
		enemyHP.barbedWireImmune = true;
		// An immune target ignores the wire entirely: it loses no hitpoints and raises no hit
		// event.
		enemyHP.ApplyDamage(0.5f, wire);
		Assert.Equal(1.5f, enemyHP.hitpoints);
		Assert.Equal(2, hits);
		enemyHP.barbedWireImmune = false;
		// The wire is recognised by the damage source's object name "barbedwire_top", not by any
		// component.
		enemyHP.ApplyDamage(0.5f, wire);
		Assert.Equal(1f, enemyHP.hitpoints);
	}

	[Fact]
	public void PoisonBulletHurtsOverTimeUntilDeath()
	{
		StartLevel();
		GameObject enemy = Enemies()[0];
		Hitpoints hp = enemy.GetComponent<Hitpoints>();

		// as PickupStatusEffect does to a bullet
		GameObject bullet = Object.Instantiate(Prefabs.Bullet, new Vector3(3f, 0.8f, 0f), Quaternion.identity);
		// The BulletPlayer layer makes the bullet collide as one of the player's shots.
		bullet.layer = LayerMask.NameToLayer("BulletPlayer");
		BulletStatusEffect effect = bullet.AddComponent<BulletStatusEffect>();
		effect.poison = true;
		// The trace runs like this: the 0.5 impact takes the enemy from 2 to 1.5, and one 0.25
		// poison tick gives 1.25 by 0.2 s. Two more ticks give 0.75 by 1.2 s, and three more
		// within 2 s reach 0.
		effect.dmg = 0.25f;
		effect.intervall = 0.5f;
		Bullet bulletScript = bullet.GetComponent<Bullet>();
		bulletScript.setInitialVelocity(new Vector2(20f, 0f));
		bulletScript.damage = 0.5f;
		bulletScript.maxDistance = 10f;

		EngineHost.StepSeconds(0.2f);
		Assert.True(bullet == null);
		Assert.InRange(hp.hitpoints, 1.2f, 1.3f);
		EngineHost.StepSeconds(1f);
		Assert.InRange(hp.hitpoints, 0.7f, 0.8f);
		EngineHost.StepSeconds(2f);

		Assert.True(enemy == null);
		Assert.Equal(1, PFGameHandler.instance.statistikObject.EnemiesKilled);
	}

	[Fact]
	public void DamageAndHealAreasTickOnWhatStandsInThem()
	{
		StartLevel();
		GameObject enemy = Enemies()[0];
		Hitpoints playerHP = PFGameHandler.instance.playerHP;
		playerHP.hitpoints = 1f;
		EngineHost.Build(() =>
		{
			// The damage area takes 0.5 from the enemy on each 0.5 s tick, so its 2 hitpoints last
			// four ticks. The heal area lifts the player from 1 to 2.5 on the first tick.
			AddArea<DamageArea>(enemy.transform.position).damage = 0.5f;
			AddArea<HealArea>(playerHP.transform.position).healAmount = 1.5f;
		});

		EngineHost.StepSeconds(0.1f);
		Assert.Equal(1.5f, enemy.GetComponent<Hitpoints>().hitpoints);
		Assert.Equal(2.5f, playerHP.hitpoints);
		EngineHost.StepSeconds(1f);
		// A second heal would reach 4, but the player's hitpoints stay at 3.
		Assert.Equal(3f, playerHP.hitpoints);
		EngineHost.StepSeconds(2f);

		Assert.True(enemy == null);
		Assert.Equal(1, PFGameHandler.instance.statistikObject.EnemiesKilled);
		Assert.Empty(EngineHost.Exceptions.Select(e => e.ToString()));
	}

	[Fact]
	public void FallPitOpensUnderThePlayer()
	{
		StartLevel();
		BoxCollider2D floor = null;
		EngineHost.Build(() =>
		{
			GameObject pit = new GameObject("FallPit");
			pit.layer = LayerMask.NameToLayer("StaticCollision");
			pit.transform.position = new Vector3(-4f, 3f, 0f);
			pit.AddComponent<MeshRenderer>();
			FallPit fallPit = pit.AddComponent<FallPit>();
			// The floor collider is read from the pit's own object and not added here, so it must
			// already exist once FallPit is added.
			floor = pit.GetComponent<BoxCollider2D>();
			// A floor 3 wide and 1 high at y = 3; the player is dropped onto it from y = 5. It is
			// still solid at 0.3 s, gone by 0.8 s, and the player ends below 3.
			floor.size = new Vector2(3f, 1f);
			fallPit.boxCollider = floor;
		});
		PFGameHandler.instance.player.transform.position = new Vector3(-4f, 5f, 0f);

		EngineHost.StepSeconds(0.3f);
		Assert.True(floor.enabled);
		EngineHost.StepSeconds(0.5f);

		Assert.False(floor.enabled);
		Assert.False(floor.GetComponent<MeshRenderer>().enabled);
		EngineHost.StepSeconds(0.6f);
		Assert.True(PFGameHandler.instance.player.transform.position.y < 3f);
	}

	private static void StartLevel()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
	}

	/// <summary>
	/// The level's enemies from left to right
	/// </summary>
	private static GameObject[] Enemies()
	{
		return GameObject.FindGameObjectsWithTag("Enemy").OrderBy(enemy => enemy.transform.position.x).ToArray();
	}

	private static GameObject AddOilBarrel(Vector3 position)
	{
		GameObject barrel = new GameObject("OilBarrel");
		barrel.tag = "OilBarrel";
		barrel.layer = LayerMask.NameToLayer("DynamicCollision");
		barrel.transform.position = position;
		barrel.AddComponent<SpriteRenderer>();
		barrel.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
		// One hitpoint, so any hit of at least 1 blows the barrel up.
		barrel.AddComponent<Hitpoints>().hitpoints = 1f;
		barrel.AddComponent<Oildrum>();
		Explosion explosion = barrel.AddComponent<Explosion>();
		explosion.dmg = 1.2f;
		explosion.radius = 3f;
		explosion.minKnockBackForce = 1f;
		explosion.maxKnockBackForce = 2f;
		GameObject smoke = new GameObject("Smoke");
		smoke.transform.SetParent(barrel.transform, false);
		smoke.AddComponent<ParticleSystem>();
		return barrel;
	}

	private static T AddArea<T>(Vector3 position) where T : AreaIntervallEffect
	{
		GameObject area = new GameObject(typeof(T).Name);
		area.transform.position = position;
		area.AddComponent<BoxCollider2D>().isTrigger = true;
		T effect = area.AddComponent<T>();
		// Every area ticks every 0.5 s.
		effect.intervall = 0.5f;
		return effect;
	}
}
