/*
 * Builds the prefabs that the scenes and the game handler instantiate or point at, and keeps each
 * one in a public static field. Game.Setup calls Build after it has named the layers, because
 * several builders look layers up with LayerMask.NameToLayer. Build must also run before the
 * scenes load, since Scenes.Menu and Scenes.Level read these fields. Some prefabs link to others:
 * weapons shoot the Bullet prefab and the HUD's health bar uses the Heart prefab. The Child,
 * UIChild, TextChild and ImageChild helpers nest objects by name, and Scenes uses them for its
 * hierarchies too.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs the scenes name, as the editor's prefab files would hold them: components and inspector values in code,
/// sprites and sounds blank placeholders.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// Static fields start out null, so anything that reads them before Build has run gets null.
	/// </summary>
	public static GameObject Character;
	public static GameObject Rifle;
	public static GameObject Pistol;
	public static GameObject Bullet;
	public static GameObject Medipack;
	public static GameObject Perk;
	public static GameObject GuiIngame;
	public static GameObject Heart;
	public static GameObject Popup;
	public static GameObject Enemy;
	public static GameObject Crate;

	/// <summary>
	/// Bullet is built before the weapons because BuildWeapon stores it as bulletToShoot. Heart is
	/// built before GuiIngame because the health bar keeps it as heartPrefab. In the opposite
	/// order, on a first run, those references would stay null.
	/// </summary>
	public static void Build()
	{
		Bullet = BuildBullet();
		// The rifle takes the finite-ammo path (WeaponBullet and ItemInfoAmmo) with a 0.1 s
		// cooldown and 1.5 damage. The pistol takes the infinite path (WeaponInfiniteAmmo and
		// ItemInfoSingle) with 0.25 s and 1.
		Rifle = BuildWeapon("Rifle", "rifleIdentifier", ItemInfo.CATEGORY.RIFLES, false, 0.1f, 1.5f);
		Pistol = BuildWeapon("Pistol", "pistolIdentifier", ItemInfo.CATEGORY.PISTOLS, true, 0.25f, 1f);
		Medipack = BuildMedipack();
		Perk = BuildPerk();
		Character = BuildCharacter();
		Heart = BuildHeart();
		GuiIngame = BuildGuiIngame();
		Popup = BuildPopup();
		Enemy = BuildEnemy();
		Crate = BuildCrate();
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the new child's default local transform, so
	/// the child sits at its parent's origin wherever the parent is.
	/// </summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	/// <summary>
	/// A UI child with a RectTransform of the given width
	/// </summary>
	public static GameObject UIChild(GameObject parent, string name, float width = 100f)
	{
		GameObject child = Child(parent, name);
		// Every UI child is 20 units tall and only its width varies; callers such as the boss bar
		// overwrite sizeDelta afterwards.
		child.AddComponent<RectTransform>().sizeDelta = new Vector2(width, 20f);
		return child;
	}

	public static Text TextChild(GameObject parent, string name)
	{
		// Each call makes its own child object, so a Text never shares a GameObject with an Image.
		return UIChild(parent, name).AddComponent<Text>();
	}

	public static Image ImageChild(GameObject parent, string name)
	{
		return UIChild(parent, name).AddComponent<Image>();
	}

	static GameObject BuildBullet()
	{
		GameObject go = EngineHost.Prefab("Bullet");
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(0.3f, 0.1f);
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		// Zero gravity keeps the bullet on the line it was fired along instead of dropping.
		body.gravityScale = 0f;
		body.mass = 0.01f;
		go.AddComponent<BulletEffectHandler>();
		go.AddComponent<Bullet>();
		return go;
	}

	/// <summary>
	/// infiniteAmmo chooses both the weapon component and its item info. With it, the pair is
	/// WeaponInfiniteAmmo and ItemInfoSingle; without it, WeaponBullet and an ItemInfoAmmo holding
	/// 30 shots at 5 cash per bullet.
	/// </summary>
	static GameObject BuildWeapon(string name, string identifier, ItemInfo.CATEGORY category, bool infiniteAmmo, float cooldown, float damage)
	{
		GameObject go = EngineHost.Prefab(name);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		go.AddComponent<AudioSource>();
		GameObject muzzle = Child(go, "Muzzle");
		// The muzzle sits half a unit ahead along local x, and weapon.muzzle points at it.
		muzzle.transform.localPosition = new Vector3(0.5f, 0f, 0f);

		// Both branches fit the WeaponBullet variable, so every field set below applies to either
		// kind of weapon.
		WeaponBullet weapon = infiniteAmmo ? go.AddComponent<WeaponInfiniteAmmo>() : go.AddComponent<WeaponBullet>();
		weapon.identifier = identifier;
		weapon.isDefaultStartWeapon = true;
		weapon.cooldown = cooldown;
		weapon.baseDamage = damage;
		weapon.npcDamage = 0.5f;
		weapon.muzzle = muzzle.transform;
		weapon.bulletSpeed = 20f;
		weapon.maxDistance = 15f;
		weapon.sprayValue = 0.02f;
		weapon.maxAmmo = 30;
		weapon.fullAuto = true;
		weapon.bulletToShoot = Bullet;
		weapon.shootSound = new AudioClip();
		weapon.equipSound = new AudioClip();
		weapon.triggerSound = new AudioClip();

		ItemInfo info;
		if (infiniteAmmo)
		{
			info = go.AddComponent<ItemInfoSingle>();
		}
		else
		{
			ItemInfoAmmo ammoInfo = go.AddComponent<ItemInfoAmmo>();
			// Set separately from weapon.maxAmmo above; both are 30 and are kept equal by hand.
			ammoInfo.maxAmmo = 30;
			ammoInfo.priceCashPerBullet = 5;
			info = ammoInfo;
		}
		// The display name is the prefab name, "Rifle" or "Pistol".
		info.displayName = name;
		info.category = category;
		info.linkedItem = weapon;
		return go;
	}

	static GameObject BuildMedipack()
	{
		GameObject go = EngineHost.Prefab("Medipack");
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		ItemMedipack medipack = go.AddComponent<ItemMedipack>();
		medipack.identifier = "medipackIdentifier";
		medipack.cooldown = 1f;
		// hpToHeal is written by name through EngineHost.SetSerializedField, not by direct
		// assignment; it heals 1 hit point.
		EngineHost.SetSerializedField(medipack, "hpToHeal", 1f);
		// Fetched, not added: this relies on adding ItemMedipack having put an ItemInfoAmmo on the
		// object. Without one, info is null and the next line throws.
		ItemInfoAmmo info = go.GetComponent<ItemInfoAmmo>();
		info.displayName = "Medipack";
		info.category = ItemInfo.CATEGORY.ITEM;
		// The medipack's maxAmmo is 3, against 30 for the rifle.
		info.maxAmmo = 3;
		info.linkedItem = medipack;
		return go;
	}

	static GameObject BuildPerk()
	{
		GameObject go = EngineHost.Prefab("PerkDamage");
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		ItemPerk perk = go.AddComponent<ItemPerk>();
		perk.identifier = "perkDamageIdentifier";
		perk.perktype = ItemPerk.PERKTYPE.DAMAGE;
		ItemInfoSingle info = go.AddComponent<ItemInfoSingle>();
		info.displayName = "Damage";
		info.category = ItemInfo.CATEGORY.PERK;
		info.linkedItem = perk;
		return go;
	}

	/// <summary>
	/// The component order matters where noted. This prefab is also its own character item, because
	/// linkedCharacter points back at go.
	/// </summary>
	static GameObject BuildCharacter()
	{
		GameObject go = EngineHost.Prefab("Soldier");
		go.tag = "Player";
		// This lookup needs the layers Game.Setup named: Player is the sixth name from layer 8, so
		// it is layer 13.
		go.layer = LayerMask.NameToLayer("Player");
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		go.AddComponent<AudioSource>();
		// UIItemCharacter and PlayerLevels above Hitpoints: Hitpoints.Awake reads the resistance PlayerLevels loads
		UIItemCharacter characterInfo = go.AddComponent<UIItemCharacter>();
		characterInfo.displayName = "Soldier";
		characterInfo.category = ItemInfo.CATEGORY.CHARACTER;
		characterInfo.linkedCharacter = go;
		go.AddComponent<PlayerLevels>();
		// The player has 3 hit points and 10 seconds of breath.
		go.AddComponent<Hitpoints>().hitpoints = 3f;
		go.GetComponent<Hitpoints>().breathInSeconds = 10f;
		go.AddComponent<Death>();
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		// Frozen rotation keeps the character upright when it collides.
		body.constraints = RigidbodyConstraints2D.FreezeRotation;
		body.mass = 13f;
		// The collider is 0.8 by 1.6, the same box as the enemy prefab.
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.6f);
		GameObject anchor = Child(go, "WeaponAnchor");
		anchor.transform.localPosition = new Vector3(0.3f, 0.2f, 0f);
		// The weapon anchor sits 0.3 right and 0.2 up of the character's origin and is handed to
		// the controller.
		go.AddComponent<PFPlayerController>().weaponAnchor = anchor.transform;
		go.AddComponent<PFCharacterMovement>();
		return go;
	}

	static GameObject BuildHeart()
	{
		GameObject go = EngineHost.Prefab("Heart");
		go.AddComponent<RectTransform>();
		go.AddComponent<Image>();
		// The health bar holds this prefab as heartPrefab and shows it with the empty, half or
		// full sprite.
		HealthBarHeart heart = go.AddComponent<HealthBarHeart>();
		heart.spriteEmpty = new Sprite();
		heart.spriteHalf = new Sprite();
		heart.spriteFull = new Sprite();
		return go;
	}

	/// <summary>
	/// "GUIIngame": the animator and the pause/complete menus on the root, the HUD under "IngameUI"
	/// (PFGameHandler.closeIngameUI hides it on death)
	/// </summary>
	static GameObject BuildGuiIngame()
	{
		GameObject go = EngineHost.Prefab("GUIIngame");
		go.AddComponent<RectTransform>();
		// The name "IngameUI" matters: PFGameHandler.closeIngameUI finds this child with
		// transform.Find and hides only it.
		GameObject hud = UIChild(go, "IngameUI");

		GameObject ammo = UIChild(hud, "Ammo");
		UIAmmoHandler ammoHandler = ammo.AddComponent<UIAmmoHandler>();
		ammoHandler.ammoPrimary = TextChild(ammo, "AmmoPrimary");
		ammoHandler.ammoSecondary = TextChild(ammo, "AmmoSecondary");
		ammoHandler.switchingWeaponText = TextChild(ammo, "SwitchingWeapon");
		ammoHandler.amountItem = TextChild(ammo, "AmountItem");
		ammoHandler.imgPrimary = ImageChild(ammo, "ImgPrimary");
		ammoHandler.imgSecondary = ImageChild(ammo, "ImgSecondary");
		ammoHandler.imgItem = ImageChild(ammo, "ImgItem");
		ammoHandler.pauseButton = UIChild(ammo, "PauseButton").AddComponent<Button>();

		UIChild(hud, "HealthBar").AddComponent<HealthBarHandler>().heartPrefab = Heart;

		// BreathBar, BossHPBar and GrenadeForceBar hide the object above their parent
		GameObject breathFrame = UIChild(UIChild(hud, "Breath"), "BreathFrame");
		ImageChild(breathFrame, "BreathBar").gameObject.AddComponent<BreathBar>();
		// BossHPBar sits two levels below "Boss", so transform.parent.parent in
		// PFGameHandler.enableBossBar reaches "Boss". Adding or removing a level between them
		// breaks that.
		GameObject bossFrame = UIChild(UIChild(hud, "Boss"), "BossFrame");
		GameObject bossBar = ImageChild(bossFrame, "BossHPBar").gameObject;
		// The boss bar is widened to 300, against the default width of 100.
		bossBar.GetComponent<RectTransform>().sizeDelta = new Vector2(300f, 20f);
		bossBar.AddComponent<BossHPBar>().textName = TextChild(bossFrame, "BossName");
		UIChild(UIChild(hud, "GrenadeForce"), "GrenadeForceBar").AddComponent<GrenadeForceBar>();

		GameObject tracker = UIChild(hud, "SmallObjectiveInfos");
		SmallObjectiveInfos smallInfos = tracker.AddComponent<SmallObjectiveInfos>();
		smallInfos.starOn = new Sprite();
		smallInfos.starOff = new Sprite();
		smallInfos.textMainObjective = TextChild(tracker, "Main");
		smallInfos.starMain = ImageChild(tracker, "StarMain");
		smallInfos.textSideObjective1 = TextChild(tracker, "Side1");
		smallInfos.starSide1 = ImageChild(tracker, "StarSide1");
		smallInfos.textSideObjective2 = TextChild(tracker, "Side2");
		smallInfos.starSide2 = ImageChild(tracker, "StarSide2");

		// The five on-screen controls each get an IngameButton on a child named after the control.
		foreach (string button in new string[] { "buttonLeft", "buttonRight", "buttonJump", "buttonShoot", "buttonItem" })
		{
			UIChild(hud, button).AddComponent<IngameButton>();
		}

		GameObject pauseMenu = UIChild(go, "PauseMenu");
		// The pause menu starts inactive.
		pauseMenu.SetActive(false);
		GameObject objectives = UIChild(UIChild(pauseMenu, "ObjectivesFrame"), "Objectives");
		PauseMenuObjectives pauseObjectives = objectives.AddComponent<PauseMenuObjectives>();
		pauseObjectives.textMainObjective = TextChild(objectives, "Main");
		pauseObjectives.textSideObjective1 = TextChild(objectives, "Side1");
		pauseObjectives.textSideObjective2 = TextChild(objectives, "Side2");
		GameObject arenaCanvas = UIChild(pauseMenu, "ArenaCanvas");

		// The panel hangs on the root, not under "IngameUI", so hiding the HUD leaves it in place.
		// Game.LevelCompletePanel finds it there by name.
		GameObject complete = BuildLevelComplete(go);

		// Game.PlayClips reads this Animator through ingameAnimator to watch the "TriggerComplete"
		// trigger.
		go.AddComponent<Animator>();
		IngameUIHandler ui = go.AddComponent<IngameUIHandler>();
		ui.ingameAnimator = go.GetComponent<Animator>();
		ui.textPickupTitle = TextChild(hud, "PickupTitle");
		ui.textPickupDesc = TextChild(hud, "PickupDesc");
		ui.textSideObjective = TextChild(hud, "SideObjectiveText");
		ui.pauseGUIObjectives = objectives;
		ui.arenaCanvas = arenaCanvas;
		return go;
	}

	/// <summary>
	/// The level-complete panel: inactive until the "TriggerComplete" clip shows it; its Next button calls ButtonHandler.closeLevel
	/// </summary>
	static GameObject BuildLevelComplete(GameObject gui)
	{
		// The name "LevelComplete" is what Game.LevelCompletePanel passes to transform.Find.
		GameObject panel = UIChild(gui, "LevelComplete");
		// Starting inactive is what Game.LevelCompleteShown tests through activeSelf.
		panel.SetActive(false);
		LevelCompleteHandler complete = panel.AddComponent<LevelCompleteHandler>();
		complete.starOn = new Sprite();
		complete.starOff = new Sprite();
		complete.star1 = ImageChild(panel, "Star1");
		complete.star2 = ImageChild(panel, "Star2");
		complete.star3 = ImageChild(panel, "Star3");
		foreach (Image star in new Image[] { complete.star1, complete.star2, complete.star3 })
		{
			star.gameObject.AddComponent<UIEffectTitleComeIn>();
		}
		complete.txtSideObjective1 = TextChild(panel, "Side1");
		complete.txtSideObjective2 = TextChild(panel, "Side2");
		complete.txtTime = TextChild(panel, "Time");
		complete.txtEnemiesKilled = TextChild(panel, "EnemiesKilled");
		complete.txtCashEarned = TextChild(panel, "CashEarned");
		complete.txtLevelName = TextChild(panel, "LevelName");
		complete.imgCompleteSide1 = ImageChild(panel, "CompleteSide1");
		complete.imgCompleteSide2 = ImageChild(panel, "CompleteSide2");
		complete.imgDifficulty = ImageChild(panel, "Difficulty");
		complete.imgChest = ImageChild(panel, "Chest");
		// The difficulty image gets five sprites to choose from.
		complete.spritesDifficulty = new Sprite[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		complete.spriteDone = new Sprite();
		complete.spriteFailed = new Sprite();

		GameObject next = UIChild(panel, "ButtonNext");
		next.AddComponent<Button>();
		// This is the only ButtonHandler under the panel, so Game.CloseLevel's
		// GetComponentInChildren<ButtonHandler>(true) finds it; the true flag also searches
		// inactive objects.
		next.AddComponent<ButtonHandler>();
		return panel;
	}

	static GameObject BuildPopup()
	{
		GameObject go = EngineHost.Prefab("Popup");
		go.AddComponent<RectTransform>();
		Popup popup = go.AddComponent<Popup>();
		// popupi points back at the popup's own object.
		popup.popupi = go;
		popup.canvg = go.AddComponent<CanvasGroup>();
		popup.text = TextChild(go, "Text");
		return go;
	}

	static GameObject BuildEnemy()
	{
		GameObject go = EngineHost.Prefab("Enemy");
		go.tag = "Enemy";
		go.layer = LayerMask.NameToLayer("Enemy");
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		// Enemies have 2 hit points, against the player's 3.
		go.AddComponent<Hitpoints>().hitpoints = 2f;
		go.AddComponent<Death>();
		go.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.6f);
		return go;
	}

	static GameObject BuildCrate()
	{
		GameObject go = EngineHost.Prefab("LootCrate");
		go.tag = "Crate";
		// The crate is on layer DynamicCollision, layer 9, with tag "Crate".
		go.layer = LayerMask.NameToLayer("DynamicCollision");
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		go.AddComponent<Hitpoints>().hitpoints = 1f;
		go.AddComponent<Death>();
		go.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
		go.AddComponent<BoxCollider2D>();
		LootCrate crate = go.AddComponent<LootCrate>();
		// hpObject and pickupObject are bare prefabs with no components added here.
		crate.hpObject = EngineHost.Prefab("HealthLoot");
		crate.pickupObject = EngineHost.Prefab("PickupLoot");
		return go;
	}
}
