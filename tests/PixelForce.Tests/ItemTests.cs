/*
 * Checks loadout items and perks inside a started level: a thrown grenade, the medipack, a
 * claymore, a sentry, enemy-held items, and each perk's stat. Test prefabs are built at run time
 * by ItemPrefab and Explosive. StartLevel puts them into the loadout at a saved level, and they
 * are used by pressing and releasing Fire2 over frames. Damage is checked against the item's own
 * getDamage, which includes any perk multiplier, on enemies taken from Enemies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 12: items and perks. The loadout item is used while "Fire2" is held (PFCharacterController.Update);
// the perk is applied when the player starts.
public class ItemTests
{
	[Fact]
	public void ThrownGrenadeDamagesEnemyInItsRadius()
	{
		Boot();
		ItemThrowable prefab = ItemPrefab<ItemThrowable>("grenade");
		prefab.throwForce = 7.5f;
		prefab.grenadeObject = Explosive("Grenade", 1.5f);
		prefab.grenadeObject.layer = LayerMask.NameToLayer("BulletPlayer");
		prefab.grenadeObject.AddComponent<Rigidbody2D>();
		prefab.grenadeObject.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
		StartLevel(prefab, 2);
		// With the prefab saved at level 2, its 0.5 cooldown must read 0.5 / 1.125, about 0.4444.
		Assert.Equal(0.5f / 1.125f, PFGameHandler.instance.player.getItem().cooldown, 4);
		Transform bar = PFGameHandler.instance.tmpGuiIngameObject.transform.Find("IngameUI/GrenadeForce/GrenadeForceBar");

		// the power bar swings while the button is held; the grenade flies on release
		EngineHost.SetAxis("Fire2", 1f);
		// Ten held frames must show the force panel with the bar scaled between 0.3 and 0.5.
		EngineHost.Step(10);
		Assert.True(bar.parent.gameObject.activeSelf);
		Assert.InRange(bar.localScale.x, 0.3f, 0.5f);
		EngineHost.SetAxis("Fire2", 0f);
		EngineHost.Step();
		Assert.False(bar.parent.gameObject.activeSelf);
		// One throw uses one of the prefab's two charges.
		Assert.Equal(1, ((ItemDamage)PFGameHandler.instance.player.getItem()).amount);

		Hitpoints enemy = Enemies()[0];
		// Two seconds cover the flight and the 1.5 fuse. The explosion must be gone again, and the
		// leftmost enemy, expected to start at 2 hitpoints, must have lost exactly one hit of the
		// item's damage.
		EngineHost.StepSeconds(2f);
		Assert.Null(Object.FindObjectOfType<Explosion>());
		Assert.Equal(2f - ((ItemDamage)PFGameHandler.instance.player.getItem()).getDamage(), enemy.hitpoints, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MedipackHealsAndUsesOneSavedCharge()
	{
		Boot();
		SaveKeys.saveItemAmmo(Prefabs.Medipack.GetComponent<Item>(), 2);
		StartLevel(null);
		Hitpoints hp = PFGameHandler.instance.playerHP;
		// From 1 hitpoint, one use must give 2, and the saved charges drop from 2 to 1.
		hp.hitpoints = 1f;

		UseItem();
		Assert.Equal(2f, hp.hitpoints);
		Assert.Equal(1, SaveKeys.getItemAmmo(Prefabs.Medipack.GetComponent<Item>()));

		// at full health it is not used
		hp.hitpoints = hp.maxHitpoints;
		EngineHost.StepSeconds(1.1f);
		UseItem();
		Assert.Equal(1, SaveKeys.getItemAmmo(Prefabs.Medipack.GetComponent<Item>()));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ClaymoreExplodesWhenAnEnemyCrossesItsWire()
	{
		Boot();
		ItemClaymore prefab = ItemPrefab<ItemClaymore>("claymore");
		prefab.claymoreObject = Explosive("Claymore", 0f);
		prefab.claymoreObject.AddComponent<Claymore>().checkDistance = 3f;
		StartLevel(prefab);

		UseItem();
		EngineHost.Step(10);
		// The placed claymore must still exist after ten frames with no enemy near it.
		Assert.NotNull(Object.FindObjectOfType<Claymore>());

		// An enemy spawned at x = 2 is inside the 3-unit check. Ten frames later the claymore must
		// be gone, the enemy must have taken one hit of the item's damage, and one of the two
		// charges must be used.
		Hitpoints enemy = Object.Instantiate(Prefabs.Enemy, new Vector3(2f, 0.8f, 0f), Quaternion.identity).GetComponent<Hitpoints>();
		EngineHost.Step(10);
		ItemDamage claymore = (ItemDamage)PFGameHandler.instance.player.getItem();
		Assert.Null(Object.FindObjectOfType<Claymore>());
		Assert.Equal(2f - claymore.getDamage(), enemy.hitpoints, 3);
		Assert.Equal(1, claymore.amount);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SentryShootsEnemiesForItsLifetime()
	{
		Boot();
		ItemPlaceableSentry prefab = ItemPrefab<ItemPlaceableSentry>("sentry");
		prefab.baseDamage = 0.5f;
		prefab.rotationSpeed = 90;
		prefab.shootCooldown = 0.2f;
		prefab.timeTilDestroy = 2f;
		prefab.sentryPrefab = EngineHost.Prefab("Sentry");
		prefab.sentryPrefab.AddComponent<Death>();
		GameObject turret = Prefabs.Child(prefab.sentryPrefab, "Turret");
		turret.AddComponent<Animator>();
		Sentry sentry = turret.AddComponent<Sentry>();
		sentry.audioSourceRotation = sentry.audioSourceShot = turret.AddComponent<AudioSource>();
		sentry.muzzle = Prefabs.Child(turret, "Muzzle").transform;
		sentry.muzzle.localPosition = new Vector3(0.5f, 0f, 0f);
		sentry.enemyCheckIntervall = 0.1f;
		sentry.targetRadius = 8f;
		sentry.bulletToShoot = Prefabs.Bullet;
		Prefabs.Bullet.GetComponent<Rigidbody2D>().mass = 1f; // pushed with 40 units/s
		sentry.bulletRadius = 20f;
		sentry.waitTimeBeforeShooting = 0.1f;
		StartLevel(prefab);
		Hitpoints enemy = Enemies()[0];

		UseItem();
		// The damage taken, divided by one bullet's damage, must be a whole count of at least one,
		// so every hit lands with the full unrounded value.
		EngineHost.StepSeconds(1.5f);
		// 0.5 * 1.05 (the damage perk) a bullet, not cut to a whole number
		float damage = ((ItemDamage)PFGameHandler.instance.player.getItem()).getDamage();
		float hits = (2f - enemy.hitpoints) / damage;
		Assert.True(hits >= 1f);
		Assert.Equal(System.MathF.Round(hits), hits, 3);
		// 1.5 + 0.6 = 2.1 seconds is past the 2-second timeTilDestroy, so the sentry must be gone.
		EngineHost.StepSeconds(0.6f);
		Assert.Null(Object.FindObjectOfType<Sentry>());
		Assert.Empty(EngineHost.Exceptions);
	}

	// The player's item has hidden the force bar when an enemy's item wakes
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EnemyItemWakesAfterTheForceBarIsHidden(bool consumable)
	{
		// Runs once with a claymore built as an ItemDamage prefab and once with the medipack's
		// item.
		Boot();
		StartLevel(null);
		Item item = consumable ? Prefabs.Medipack.GetComponent<Item>() : ItemPrefab<ItemClaymore>("claymore");
		PFNpcController npc = null;
		EngineHost.Build(() =>
		{
			GameObject go = Object.Instantiate(Prefabs.Enemy, new Vector3(-3f, 0.8f, 0f), Quaternion.identity);
			npc = go.AddComponent<PFNpcController>();
			npc.weaponAnchor = go.transform;
			npc.itemSlot = item;
			go.AddComponent<PFCharacterMovement>();
		});
		EngineHost.Step(2);

		// getItem must return an item of the slot's type, and no exception may be logged during
		// start-up.
		Assert.IsType(item.GetType(), npc.getItem());
		Assert.Empty(EngineHost.Exceptions);
	}

	// The stat each perk raises at level 3: damage multiplier, primary cooldown, speed, jump, camera size
	[Theory]
	[InlineData(ItemPerk.PERKTYPE.DAMAGE, 0, 1f, 0.15f)]
	[InlineData(ItemPerk.PERKTYPE.SHOOTSPEED, 1, 1f / 1.2f, 0f)]
	[InlineData(ItemPerk.PERKTYPE.MOVEMENTSPEED, 2, 1f, 0.3f)]
	[InlineData(ItemPerk.PERKTYPE.JUMPHEIGHT, 3, 1f, 45f)]
	[InlineData(ItemPerk.PERKTYPE.FARSIGHT, 4, 1f, 0.6f)]
	public void PerkRaisesItsStatByLevel(ItemPerk.PERKTYPE type, int stat, float factor, float added)
	{
		// Each stat is compared with a run at NONE. Only the chosen stat may change, to without ×
		// factor + added. For example, at level 3 shoot speed turns a cooldown c into c / 1.2, and
		// the damage perk turns a multiplier x into x + 0.15.
		float[] without = PerkStats(ItemPerk.PERKTYPE.NONE);
		float[] with = PerkStats(type);
		for (int i = 0; i < with.Length; i++)
		{
			Assert.Equal(i == stat ? without[i] * factor + added : without[i], with[i], 4);
		}
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Boots a fresh game, sets the perk prefab's type and saves its level as 3, then starts the
	/// level. It reads five stats in the order the theory's stat index uses.
	/// </summary>
	static float[] PerkStats(ItemPerk.PERKTYPE type)
	{
		Boot();
		Game.SelectLevel();
		ItemPerk perk = Prefabs.Perk.GetComponent<ItemPerk>();
		perk.perktype = type;
		SaveKeys.saveItemLevel(perk, 3);
		Game.StartLevel();
		EngineHost.Step(2);
		PFGameHandler game = PFGameHandler.instance;
		return new float[] { game.PLAYERDAMAGE_MULTIPLIER, game.player.getPrimaryWeapon().cooldown, game.playerMovementComponent.MaxSpeed, game.playerMovementComponent.JumpStrength, Camera.main.orthographicSize };
	}

	static void Boot()
	{
		Game.Setup();
		Game.Boot();
	}

	// Selects the level with a test item (at a saved level) in the loadout (null: play's medipack) and plays until the player stands
	static void StartLevel(Item item, int level = 1)
	{
		Game.SelectLevel();
		// Unity's bool conversion on the item; with null, the loadout and saved item levels are
		// left as they are.
		if (item)
		{
			LoadoutInfos.instance.item = item;
			SaveKeys.saveItemLevel(item, level);
		}
		Game.StartLevel();
		EngineHost.Step(20);
	}

	static void UseItem()
	{
		// Holds Fire2 for one frame, then releases it for one: a single short use.
		EngineHost.SetAxis("Fire2", 1f);
		EngineHost.Step();
		EngineHost.SetAxis("Fire2", 0f);
		EngineHost.Step();
	}

	static Hitpoints[] Enemies()
	{
		// Only Hitpoints tagged Enemy, sorted by x so that index 0 is the leftmost.
		return Object.FindObjectsOfType<Hitpoints>().Where(h => h.CompareTag("Enemy")).OrderBy(h => h.transform.position.x).ToArray();
	}

	static T ItemPrefab<T>(string identifier) where T : ItemDamage
	{
		// A bare item prefab with damage 1, two charges and cooldown 0.5, linked to an
		// ItemInfoSingle under the given identifier. Callers then set the type's own fields.
		GameObject go = EngineHost.Prefab(identifier);
		go.AddComponent<SpriteRenderer>();
		T item = go.AddComponent<T>();
		item.identifier = identifier;
		item.baseDamage = 1f;
		item.amount = 2;
		item.cooldown = 0.5f;
		go.AddComponent<ItemInfoSingle>().linkedItem = item;
		return item;
	}

	// An explosion for the enemies in radius 2, when its Death is killed or after timeToLive
	static GameObject Explosive(string name, float timeToLive)
	{
		GameObject go = EngineHost.Prefab(name);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Explosion>().radius = 2f;
		// Relies on the prefab from EngineHost.Prefab already carrying a Death component.
		go.GetComponent<Death>().timeToLive = timeToLive;
		return go;
	}
}
