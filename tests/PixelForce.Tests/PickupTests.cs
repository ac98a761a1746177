/*
 * Checks pickups and collectables inside a started level. PickupPrefab builds a pickup prefab.
 * PlaceMarker drops a PickupPosition marker that spawns either the forced prefab or one chosen
 * from the handler's list. PlaceCollectable puts a money, health or ammo collectable on the
 * player. StartLevel saves the difficulty, boots, clears the static set of placed marker ids and
 * starts a level; tests then step frames and read speed, hitpoints, ammo, cash, the handler's
 * active pickups and the ingame banner.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Prefabs;

/// <summary>
/// Issue 16: pickups placed by a marker, collected by the player, their effects on the player and on every player
/// bullet, the money/health/ammo collectables, and forgetting them when the level ends.
/// </summary>
public class PickupTests
{
	[Fact]
	public void HasteTouchedByPlayerRaisesSpeedAndShowsBanner()
	{
		StartLevel();
		PFCharacterMovement movement = PFGameHandler.instance.playerMovementComponent;
		float speed = movement.MaxSpeed;
		GameObject prefab = PickupPrefab<PickupHaste>("Haste", p => { p.percent = 50f; p.time = 1f; });

		PlaceMarker(prefab, PlayerPosition());
		// Three frames let the marker spawn the pickup at the player and the player touch it.
		EngineHost.Step(3);

		// A 50% haste raises the speed to 1.5 times its base.
		Assert.Equal(speed * 1.5f, movement.MaxSpeed, 3);
		IngameUIHandler gui = PFGameHandler.instance.tmpGuiIngameObject.GetComponent<IngameUIHandler>();
		Assert.True(gui.ingameAnimator.GetBool("TriggerPickup"));
		Assert.Equal("Haste", gui.textPickupTitle.text);
		Assert.Single(PFGameHandler.instance.pickupHandler.activePickups);

		// the buff runs out after its time
		EngineHost.StepSeconds(1.1f);
		// After its 1 s time the buff is gone and the speed is back to its base.
		Assert.Equal(speed, movement.MaxSpeed, 3);
		Assert.Empty(PFGameHandler.instance.pickupHandler.activePickups);

		// two that overlap end with the speed from before them
		PlaceMarker(prefab, PlayerPosition());
		// The second pickup arrives half a second after the first, so both run together for a
		// while.
		EngineHost.StepSeconds(0.5f);
		PlaceMarker(prefab, PlayerPosition());
		EngineHost.Step(3);
		// The two stack by multiplying: 1.5 × 1.5 = 2.25 times the base speed.
		Assert.Equal(speed * 2.25f, movement.MaxSpeed, 3);
		EngineHost.StepSeconds(1.5f);
		// The second buff ends 1 s after it was taken, inside these 1.5 s. The speed must then
		// equal the value from before either pickup.
		Assert.Equal(speed, movement.MaxSpeed, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void DoubleShotMakesOneShotSpawnTwoBullets()
	{
		StartLevel();
		PlaceMarker(PickupPrefab<PickupDoubleShot>("Double Shot", null), PlayerPosition());
		EngineHost.Step(3);
		((WeaponBullet)PFGameHandler.instance.player.getPrimaryWeapon()).Ammo = 10;

		// Fire1 is held for one frame and then released, so one shot is fired. The 10 rounds set
		// before make sure the weapon can shoot.
		EngineHost.SetAxis("Fire1", 1f);
		EngineHost.Step();
		EngineHost.SetAxis("Fire1", 0f);
		EngineHost.Step(2);

		Bullet[] bullets = UnityEngine.Object.FindObjectsOfType<Bullet>();
		Assert.Equal(2, bullets.Length);
		// The single shot spawned two bullets, and one carries twice the damage of the other.
		Assert.Equal(bullets[0].damage, bullets[1].damage * 2f, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MoneyCollectableAddsCashScaledByDifficulty()
	{
		StartLevel(2f);
		Pickups money = PlaceCollectable(Pickups.PickupType.MONEY, 10);
		EngineHost.Step(3);

		// At difficulty 2 a money amount of 10 pays 10 × 2 = 20 cash, shown as "20$" in the hover
		// text.
		Assert.Equal(20, SaveKeys.getCash());
		Assert.Equal(20, PFGameHandler.instance.statistikObject.CashCollected);
		Assert.Equal("20$", UnityEngine.Object.FindObjectOfType<HoverText>().text);
		EngineHost.StepSeconds(0.1f);
		// Unity's == treats a destroyed object as null, so this checks that the collectable is
		// gone 0.1 s later.
		Assert.True(money == null);
	}

	[Fact]
	public void AmmoCollectableFillsAnEighthOfTheMagazine()
	{
		StartLevel();
		WeaponBullet rifle = (WeaponBullet)PFGameHandler.instance.player.getPrimaryWeapon();
		rifle.Ammo = 10;
		PlaceCollectable(Pickups.PickupType.AMMO, 0);
		EngineHost.Step(3);

		// Ammo is refilled by one eighth of the magazine using integer division: with a magazine
		// of 30, the result is 10 + 30 / 8 = 13.
		Assert.Equal(10 + rifle.maxAmmo / 8, rifle.Ammo);
	}

	[Fact]
	public void AmmoCollectableWithALaserIsTakenWithoutAmmo()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		GameObject laser = EngineHost.Prefab("Laser");
		laser.AddComponent<SpriteRenderer>().sprite = new Sprite();
		laser.AddComponent<LineRenderer>();
		laser.AddComponent<WeaponLaser>().identifier = "laser";
		// The laser replaces the primary weapon after SelectLevel and before StartLevel, so the
		// level starts with a weapon that has no ammo.
		LoadoutInfos.instance.primaryWeapon = laser.GetComponent<Weapon>();
		Game.StartLevel();
		EngineHost.Step(3);
		Pickups ammo = PlaceCollectable(Pickups.PickupType.AMMO, 0);
		EngineHost.Step(3);

		Assert.True(ammo == null);
		// The collectable must still be taken, and its trigger handler must not throw on the
		// ammoless weapon.
		Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Pickups.OnTriggerEnter2D"));
	}

	[Fact]
	public void HealthCollectableHealsThePlayer()
	{
		StartLevel();
		Hitpoints hp = PFGameHandler.instance.playerHP;
		hp.hitpoints = 1f;
		PlaceCollectable(Pickups.PickupType.HEALTH, 1);
		EngineHost.Step(3);

		// A health amount of 1 heals the player from 1 to 2 hitpoints.
		Assert.Equal(2f, hp.hitpoints);
	}

	[Fact]
	public void MarkersPlaceUniquePickupsOnceAndTheLevelEndForgetsThem()
	{
		StartLevel();
		PickupHandler handler = PFGameHandler.instance.pickupHandler;
		GameObject unique = PickupPrefab<PickupChest>("Chest", null);
		GameObject multiple = PickupPrefab<PickupHaste>("Haste", p => p.allowMultiple = true);
		GameObject never = PickupPrefab<PickupHaste>("Never", p => p.probability = 0f);
		handler.pickups = new PickupBase[] { unique.GetComponent<PickupBase>(), multiple.GetComponent<PickupBase>(), never.GetComponent<PickupBase>() };

		for (int i = 0; i < 6; i++)
		{
			// Six markers are placed 3 units apart, away from the player, with no forced pickup,
			// so each one picks from the handler's list.
			PlaceMarker(null, new Vector3(30f + 3f * i, 5f, 0f));
		}
		EngineHost.Step();

		PickupBase[] placed = UnityEngine.Object.FindObjectsOfType<PickupBase>();
		Assert.Equal(6, placed.Length);
		// Each marker places one pickup: at most one chest, since the chest is unique, and never
		// the zero-probability one.
		Assert.True(placed.Count(p => p is PickupChest) <= 1);
		Assert.DoesNotContain(placed, p => p.displayName == "Never");

		// taking the chest, then completing the level, forgets both the taken pickup and the placed ids
		int chests = SaveKeys.getAmountChests();
		PlaceMarker(unique, PlayerPosition());
		EngineHost.Step(3);
		Assert.Equal(chests + 1, SaveKeys.getAmountChests());
		// Id 0 is added by hand so the test can see LevelCompleted clear the placed ids as well as
		// the active pickups.
		PickupPosition.spawnedPickups.Add(0);
		PFGameHandler.instance.LevelCompleted();
		Assert.Empty(handler.activePickups);
		Assert.Empty(PickupPosition.spawnedPickups);
	}

	[Fact]
	public void StartWithPickupActivatesSilently()
	{
		StartLevel();
		float speed = PFGameHandler.instance.playerMovementComponent.MaxSpeed;
		GameObject prefab = PickupPrefab<PickupHaste>("Haste", p => { p.percent = 100f; p.time = 10f; });
		EngineHost.Build(() => new GameObject("StartWith").AddComponent<StartWithPickup>());
		// the scene file's private [SerializeField] list
		StartWithPickup start = UnityEngine.Object.FindObjectOfType<StartWithPickup>();
		// The list is filled before any frame is stepped, so the component finds it when it first
		// runs.
		EngineHost.SetSerializedField(start, "pickups", new PickupBase[] { prefab.GetComponent<PickupBase>() });
		EngineHost.Step(2);

		// A 100% haste doubles the speed, but no pickup banner is shown.
		Assert.Equal(speed * 2f, PFGameHandler.instance.playerMovementComponent.MaxSpeed, 3);
		IngameUIHandler gui = PFGameHandler.instance.tmpGuiIngameObject.GetComponent<IngameUIHandler>();
		Assert.False(gui.ingameAnimator.GetBool("TriggerPickup"));
		Assert.Single(PFGameHandler.instance.pickupHandler.activePickups);
	}

	[Fact]
	public void HpOnKillHealsOnEveryKill()
	{
		StartLevel();
		Hitpoints hp = PFGameHandler.instance.playerHP;
		hp.hitpoints = 1f;
		PlaceMarker(PickupPrefab<PickupHpOnKill>("Vampire", p => p.healAmount = 1f), PlayerPosition());
		EngineHost.Step(3);

		GameObject.FindGameObjectsWithTag("Enemy")[0].GetComponent<Death>().Kill();
		// The heal of 1 happens during the kill itself, with no frame stepped.
		Assert.Equal(2f, hp.hitpoints);
	}

	[Fact]
	public void FlashbangGivesTheEnemiesTheirSightBackWhenOneCameMeanwhile()
	{
		StartLevel();
		AiFindEnemy first = AddSeeingEnemy("Scout");
		PlaceMarker(PickupPrefab<PickupFlashbang>("Flashbang", null), PlayerPosition());
		EngineHost.Step(3);
		// The flashbang sets the seeing enemy's radius to 0.
		Assert.Equal(0f, first.targetRadius);

		AiFindEnemy newcomer = AddSeeingEnemy("Newcomer");
		EngineHost.StepSeconds(15f);

		// After 15 s both the blinded enemy and the one added afterwards end with a radius of 10.
		Assert.Equal(10f, first.targetRadius);
		Assert.Equal(10f, newcomer.targetRadius);
		Assert.Empty(EngineHost.Exceptions);
	}

	private static void StartLevel(float difficulty = 1f)
	{
		Game.Setup();
		// The difficulty is saved before Boot so the level's collectables and enemies use it.
		PFSaveData.instance.saveValue<float>("globalDifficulty", difficulty);
		Game.Boot();
		// The set of placed marker ids is static and would otherwise carry over from an earlier
		// test.
		PickupPosition.spawnedPickups.Clear();
		Game.SelectLevel();
		Game.StartLevel();
		EngineHost.Step(3);
	}

	private static AiFindEnemy AddSeeingEnemy(string name)
	{
		AiFindEnemy find = null;
		EngineHost.Build(() =>
		{
			// Makes an enemy copy at (-6, 0.8) with a controller, movement and a target-finding
			// component that sees 10 units.
			GameObject go = UnityEngine.Object.Instantiate(Enemy, new Vector3(-6f, 0.8f, 0f), Quaternion.identity);
			go.name = name;
			go.AddComponent<PFNpcController>();
			go.AddComponent<PFCharacterMovement>();
			find = go.AddComponent<AiFindEnemy>();
			find.targetRadius = 10f;
		});
		return find;
	}

	private static Vector3 PlayerPosition()
	{
		return PFGameHandler.instance.player.transform.position;
	}

	/// <summary>
	/// A pickup prefab as the editor holds it: sprite, sound, trigger collider and the pickup's inspector values
	/// </summary>
	private static GameObject PickupPrefab<T>(string name, Action<T> set) where T : PickupBase
	{
		GameObject go = EngineHost.Prefab(name);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		T pickup = go.AddComponent<T>();
		pickup.displayName = name;
		pickup.description = name + "!";
		// Probability 1 keeps the pickup eligible whenever a marker picks from a list. set may
		// override it, as the zero-probability pickup does.
		pickup.probability = 1f;
		pickup.sound = new AudioClip();
		if (set != null)
		{
			set(pickup);
		}
		return go;
	}

	private static void PlaceMarker(GameObject forcePickup, Vector3 position)
	{
		EngineHost.Build(() =>
		{
			GameObject marker = new GameObject("PickupPosition");
			marker.transform.position = position;
			// A null forcePickup lets the marker choose from the handler's list.
			marker.AddComponent<PickupPosition>().forcePickup = forcePickup;
		});
	}

	/// <summary>
	/// A collectable at the player, with a hover text of five text meshes (outline and face)
	/// </summary>
	private static Pickups PlaceCollectable(Pickups.PickupType type, int amount)
	{
		GameObject hover = EngineHost.Prefab("HoverText");
		hover.AddComponent<HoverText>();
		for (int i = 0; i < 5; i++)
		{
			Child(hover, "Text" + i).AddComponent<TextMesh>();
		}
		Pickups pickup = null;
		Vector3 position = PlayerPosition();
		EngineHost.Build(() =>
		{
			GameObject go = new GameObject("Collectable");
			go.transform.position = position;
			go.AddComponent<SpriteRenderer>().sprite = new Sprite();
			pickup = go.AddComponent<Pickups>();
			// The collider is read back rather than added: the test relies on Pickups bringing its
			// own BoxCollider2D.
			go.GetComponent<BoxCollider2D>().isTrigger = true;
			pickup.pickupType = type;
			pickup.amount = amount;
			pickup.pickupSound = new AudioClip();
			pickup.hoverTextPrefab = hover;
		});
		return pickup;
	}
}
