/*
 * Checks weapon fire in a started level: bullets, damage and kills, piercing and bouncing, laser
 * energy, ammo and coin bookkeeping, weapon switching, and enemy weapons fired through
 * PFNpcController.Shoot. Each test boots, then StartLevel saves the rifle's ammo and selects the
 * level. It can put a weapon built by Gun or Laser in the primary slot at a saved level, then
 * starts the level and steps twenty frames. Fire holds Fire1 for a number of frames, and Enemies
 * collects the enemy hitpoints sorted by x.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 11: weapons and bullets. The player's loadout weapon fires while "Fire1" is held (PFCharacterController.Update).
public class WeaponTests
{
	[Fact]
	public void RifleKillsEnemyInRangeAndSavesItsAmmo()
	{
		Boot();
		// Starts with 20 rifle rounds and the loadout's own primary weapon, which the tests cast
		// to WeaponBullet.
		PFPlayerController player = StartLevel(null, 20);
		Hitpoints nearest = Enemies()[0];

		EngineHost.SetAxis("Fire1", 1f);
		// Fires for up to 100 frames, stopping early once nearest is destroyed, since Unity's
		// truth test on a destroyed object is false.
		for (int i = 0; i < 100 && nearest; i++)
		{
			EngineHost.Step();
		}
		EngineHost.SetAxis("Fire1", 0f);

		Assert.True(nearest == null);
		Assert.Equal(1, PFGameHandler.instance.statistikObject.EnemiesKilled);
		WeaponBullet rifle = (WeaponBullet)player.getPrimaryWeapon();
		Assert.Same(rifle, player.CurrentWeapon);
		// From 20 rounds, at least two shots were fired without emptying the rifle, and the saved
		// ammo must match the weapon's count.
		Assert.InRange(rifle.Ammo, 1, 18);
		Assert.Equal(rifle.Ammo, SaveKeys.getItemAmmo(Prefabs.Rifle.GetComponent<Item>()));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ShotgunShotSpreadsThreeBulletsAndOnlyOneTakesPickups()
	{
		Boot();
		StartLevel(Gun<WeaponShotgun>("shotgun", Prefabs.Bullet).gameObject, 0);
		// One frame of fire must yield three bullets at three distinct heights, exactly one of
		// them left unflagged by its BulletEffectHandler.
		Fire(1);

		Bullet[] bullets = Object.FindObjectsOfType<Bullet>();
		Assert.Equal(3, bullets.Length);
		Assert.Equal(3, bullets.Select(b => b.transform.position.y).Distinct().Count());
		Assert.Single(bullets, b => !b.GetComponent<BulletEffectHandler>().flagged);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void PiercingBulletAlsoHitsTheEnemyBehind(int timesToPierce, bool behindHit)
	{
		Boot();
		PFPlayerController player = StartLevel(null, 20);
		WeaponBullet rifle = (WeaponBullet)player.getPrimaryWeapon();
		rifle.timesToPierce = timesToPierce;
		// Only the Enemy layer can be pierced.
		rifle.pierceLayers = LayerMask.GetMask("Enemy");
		Hitpoints[] enemies = Enemies();

		Fire(1);
		EngineHost.Step(40);

		// The enemies start at 2 hitpoints here: the front one always loses one hit, the one
		// behind only when timesToPierce is 1.
		float damage = rifle.GetDamage();
		Assert.Equal(2f - damage, enemies[0].hitpoints, 3);
		Assert.Equal(behindHit ? 2f - damage : 2f, enemies[1].hitpoints, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void BouncingBulletTurnsBackAtAWall(int timesToBounce)
	{
		Boot();
		PFPlayerController player = StartLevel(null, 20);
		((WeaponBullet)player.getPrimaryWeapon()).timesToBounce = timesToBounce;
		EngineHost.Build(() =>
		{
			GameObject wall = new GameObject("Wall");
			wall.layer = LayerMask.NameToLayer("StaticCollision");
			// The wall covers x 2.75 to 3.25 and y 0 to 3.
			wall.transform.position = new Vector3(3f, 1.5f, 0f);
			wall.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 3f);
		});

		Fire(1);
		EngineHost.Step(15);

		Bullet[] bullets = Object.FindObjectsOfType<Bullet>();
		// With no bounce the bullet is gone after the wall; with one bounce a single bullet
		// remains, moving in -x at more than 10 units per second.
		Assert.Equal(timesToBounce, bullets.Length);
		Assert.All(bullets, b => Assert.True(b.GetComponent<Rigidbody2D>().velocity.x < -10f));
	}

	[Fact]
	public void LaserDrainsEnergyOnItsTargetThenOverheatsAndRecharges()
	{
		Boot();
		WeaponLaser prefab = Laser();
		StartLevel(prefab.gameObject, 0, 2);
		WeaponLaser laser = Object.FindObjectOfType<WeaponLaser>();
		Hitpoints target = Enemies()[0];
		// At saved level 2, the 0.2 s base cooldown is divided by 1.125, about 0.178 s.
		Assert.Equal(0.2f / 1.125f, laser.cooldown, 4);

		// three ticks (100 -> 10 energy), then overheated: holding fire does nothing
		Fire(40);
		Assert.Equal(2f - 3 * laser.GetDamage(), target.hitpoints, 0.001f);
		// The asserted 60 matches the 10 left after three 30-point drains plus one 50-point
		// energyIncreaseAmount; the beam is off once fire is released.
		Assert.Equal(60, laser.energy);
		Assert.False(laser.GetComponent<LineRenderer>().enabled);

		EngineHost.StepSeconds(1.1f);
		// 1.1 s more brings the energy back to the full 100.
		Assert.Equal(100, laser.energy);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LaserFiredAgainBeforeItIsFullRechargesAtItsOwnRate()
	{
		Boot();
		WeaponLaser prefab = Laser();
		prefab.energyIncreaseAmount = 10;
		StartLevel(prefab.gameObject, 0);
		WeaponLaser laser = Object.FindObjectOfType<WeaponLaser>();

		Fire(5);
		EngineHost.Step(2);
		Fire(5);
		EngineHost.Step(2);
		int energy = laser.energy;
		EngineHost.StepSeconds(1.5f);

		// Over 1.5 s after two bursts, exactly one 10-point increase is added, not one per burst.
		Assert.Equal(energy + 10, laser.energy);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LaserSwitchedAwayWhileFiringFiresAgainAfterSwitchingBack()
	{
		Boot();
		StartLevel(Laser().gameObject, 0);
		WeaponLaser laser = Object.FindObjectOfType<WeaponLaser>();
		EngineHost.SetAxis("Fire1", 1f);
		// Fire1 stays held through both switches, away from the laser and back.
		EngineHost.Step(3);
		for (int i = 0; i < 2; i++)
		{
			EngineHost.SetButton("SwitchWeapon", true);
			EngineHost.Step();
			EngineHost.SetButton("SwitchWeapon", false);
			EngineHost.Step(10);
		}
		EngineHost.SetAxis("Fire1", 0f);
		EngineHost.StepSeconds(2f);
		Assert.Same(laser, PFGameHandler.instance.player.CurrentWeapon);
		int energy = laser.energy;

		Fire(3);
		// Three frames of fire cost exactly one energyReductionAmount, so the laser fires again
		// after being switched away and back.
		Assert.Equal(energy - laser.energyReductionAmount, laser.energy);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EmptyRifleSwitchesToPistolAndSwitchButtonSwapsBack()
	{
		Boot();
		PFPlayerController player = StartLevel(null, 1);
		WeaponBullet rifle = (WeaponBullet)player.getPrimaryWeapon();

		// With one round, ten frames empty the rifle, the player falls back to the secondary
		// weapon and the saved ammo becomes 0.
		Fire(10);
		Assert.Same(player.getSecondaryWeapon(), player.CurrentWeapon);
		Assert.Equal(0, SaveKeys.getItemAmmo(Prefabs.Rifle.GetComponent<Item>()));

		rifle.Ammo = 5;
		// The button is held for one frame and then released, a single press.
		EngineHost.SetButton("SwitchWeapon", true);
		EngineHost.Step();
		EngineHost.SetButton("SwitchWeapon", false);
		EngineHost.Step(3);
		Assert.Same(rifle, player.CurrentWeapon);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PixelblasterPaysACoinPerShotAndFiresFasterByLevel()
	{
		Boot();
		WeaponPixelblaster prefab = Gun<WeaponPixelblaster>("pixelblaster", Prefabs.Bullet);
		prefab.cooldown = 0.2f;
		PFPlayerController player = StartLevel(prefab.gameObject, 0, 3);
		SaveKeys.addPixelCoins(2); // the blaster reads the coins at each shot

		// At saved level 3, the 0.2 s cooldown is divided by 1.25, giving 0.16 s.
		Assert.Equal(0.2f / 1.25f, player.getPrimaryWeapon().cooldown, 4);
		Fire(30);
		// Both coins are spent, one per shot, and the blaster with none left gives way to the
		// secondary weapon.
		Assert.Equal(0, SaveKeys.getPixelCoins());
		Assert.Same(player.getSecondaryWeapon(), player.CurrentWeapon);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EnemyPixelblasterFiresWithoutThePlayersCoins()
	{
		Boot();
		StartLevel(null, 0);
		SaveKeys.addPixelCoins(5);
		WeaponPixelblaster blaster = Gun<WeaponPixelblaster>("pixelblaster", Prefabs.Bullet);
		PFNpcController npc = null;
		EngineHost.Build(() =>
		{
			GameObject go = Object.Instantiate(Prefabs.Enemy, new Vector3(-3f, 0.8f, 0f), Quaternion.identity);
			npc = go.AddComponent<PFNpcController>();
			npc.weaponAnchor = Prefabs.Child(go, "Anchor").transform;
			npc.primarySlot = blaster;
			go.AddComponent<PFCharacterMovement>();
		});
		// Two frames let the new enemy's components start before it shoots.
		EngineHost.Step(2);

		npc.Shoot(true);
		EngineHost.Step(3);
		npc.Shoot(false);

		Assert.NotEmpty(Object.FindObjectsOfType<Bullet>());
		// The enemy's shots leave the player's 5 pixel coins untouched.
		Assert.Equal(5, SaveKeys.getPixelCoins());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EnemyRocketHomesOnThePlayer()
	{
		Boot();
		StartLevel(null, 0);
		GameObject missile = EngineHost.Prefab("Missile");
		missile.AddComponent<Rigidbody2D>().gravityScale = 0f;
		missile.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.1f);
		missile.AddComponent<AutoMissile>().speed = 2f;
		missile.GetComponent<AutoMissile>().targetRadius = 10f;
		WeaponRocketLauncher launcher = Gun<WeaponRocketLauncher>("launcher", missile);
		PFNpcController npc = null;
		EngineHost.Build(() =>
		{
			GameObject go = new GameObject("Gunner");
			go.tag = "Enemy";
			go.layer = LayerMask.NameToLayer("Enemy");
			go.transform.position = new Vector3(3f, 0.8f, 0f);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
			go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.6f);
			npc = go.AddComponent<PFNpcController>();
			npc.weaponAnchor = Prefabs.Child(go, "Anchor").transform;
			npc.primarySlot = launcher;
			go.AddComponent<PFCharacterMovement>();
		});
		// Set after the build, so the gunner faces left when it fires.
		npc.isLeft = true;
		EngineHost.Step(2);

		npc.Shoot(true);
		EngineHost.Step();
		npc.Shoot(false);
		EngineHost.Step(2);

		AutoMissile rocket = Object.FindObjectsOfType<AutoMissile>().First();
		Assert.False(rocket.friendly);
		// The rocket is hostile and has picked the player as its target.
		Assert.Same(PFGameHandler.instance.player.gameObject, rocket.target);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Saves the rifle's ammo, selects the level, puts a test weapon (at a saved level) in the primary slot, plays
	static PFPlayerController StartLevel(GameObject primary, int rifleAmmo, int level = 1)
	{
		// Saved before the level starts, so the started rifle reads this amount.
		SaveKeys.saveItemAmmo(Prefabs.Rifle.GetComponent<Item>(), rifleAmmo);
		Game.SelectLevel();
		// With a null primary, Unity's truth test is false and the loadout's primary weapon is
		// left as it is.
		if (primary)
		{
			// Set after SelectLevel and before StartLevel, so the started level uses the test
			// weapon.
			LoadoutInfos.instance.primaryWeapon = primary.GetComponent<Weapon>();
			SaveKeys.saveItemLevel(primary.GetComponent<Item>(), level);
		}
		Game.StartLevel();
		EngineHost.Step(20);
		return PFGameHandler.instance.player;
	}

	static void Boot()
	{
		Game.Setup();
		Game.Boot();
	}

	static void Fire(int frames)
	{
		EngineHost.SetAxis("Fire1", 1f);
		EngineHost.Step(frames);
		EngineHost.SetAxis("Fire1", 0f);
	}

	// The level's enemies, nearest first
	static Hitpoints[] Enemies()
	{
		return Object.FindObjectsOfType<Hitpoints>().Where(h => h.CompareTag("Enemy")).OrderBy(h => h.transform.position.x).ToArray();
	}

	static T Gun<T>(string identifier, GameObject bullet) where T : WeaponBullet
	{
		GameObject go = EngineHost.Prefab(identifier);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<AudioSource>();
		GameObject muzzle = Prefabs.Child(go, "Muzzle");
		muzzle.transform.localPosition = new Vector3(0.5f, 0f, 0f);
		T gun = go.AddComponent<T>();
		gun.identifier = identifier;
		// fullAuto lets a held Fire1 keep shooting, and the 30-round magazine starts full.
		gun.cooldown = 0.5f;
		gun.baseDamage = 1f;
		gun.muzzle = muzzle.transform;
		gun.bulletSpeed = 20f;
		gun.maxDistance = 15f;
		gun.maxAmmo = 30;
		gun.Ammo = 30;
		gun.fullAuto = true;
		gun.bulletToShoot = bullet;
		go.AddComponent<ItemInfoSingle>().linkedItem = gun;
		return gun;
	}

	static WeaponLaser Laser()
	{
		GameObject go = EngineHost.Prefab("Laser");
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<AudioSource>();
		// The beam's LineRenderer starts disabled.
		go.AddComponent<LineRenderer>().enabled = false;
		WeaponLaser laser = go.AddComponent<WeaponLaser>();
		laser.identifier = "laser";
		laser.cooldown = 0.2f;
		laser.baseDamage = 0.1f;
		laser.muzzle = Prefabs.Child(go, "Muzzle").transform;
		laser.hitParticles = Prefabs.Child(go, "Hit").AddComponent<ParticleSystem>();
		laser.distance = 10f;
		laser.energy = 100;
		// Each tick drains 30 of the 100 energy, and each recharge step adds 50.
		laser.energyReductionAmount = 30;
		laser.energyIncreaseAmount = 50;
		laser.energyIncreaseSpeed = 1;
		go.AddComponent<ItemInfoSingle>().linkedItem = laser;
		return laser;
	}
}
