/*
 * Checks the in-game GUI against the player's state: hearts, ammo and item counts, the
 * weapon-switch flash, the pause menu's objectives, the objective tracker, the breath bar and the
 * boss bar. Each test starts a fresh level through the shared helper and looks up GUI children by
 * path under the handler's GUI instance. It then drives input or damage through the engine host
 * and steps frames before asserting, so the handlers get ticks in which to react.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 18: the handlers of the "GUIIngame" prefab, which PFGameHandler instantiates before the player at level start.
public class HudTests
{
	// A level started from the menu, with 30 rifle bullets bought
	private static PFPlayerController StartLevel()
	{
		Game.Setup();
		SaveKeys.saveItemAmmo(Prefabs.Rifle.GetComponent<Item>(), 30);
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
		// Three frames let the spawned player and the GUI run their start-up before the caller
		// reads them.
		EngineHost.Step(3);
		return PFGameHandler.instance.player;
	}

	private static GameObject Gui(string path)
	{
		// The path is slash-separated and relative to the GUI root. For a wrong path Find returns
		// null and the gameObject access throws.
		return PFGameHandler.instance.tmpGuiIngameObject.transform.Find(path).gameObject;
	}

	[Fact]
	public void HeartsAndAmmoFollowThePlayer()
	{
		PFPlayerController player = StartLevel();
		Hitpoints hp = player.GetComponent<Hitpoints>();
		UIAmmoHandler ammo = PFGameHandler.instance.ammoHandler;
		WeaponBullet rifle = (WeaponBullet)player.getPrimaryWeapon();
		HealthBarHeart[] hearts = Gui("IngameUI/HealthBar").GetComponentsInChildren<HealthBarHeart>();
		// One heart per whole hitpoint: three hearts for three max hitpoints.
		Assert.Equal(3, hearts.Length);
		Assert.Equal((int)hp.maxHitpoints, hearts.Length);
		Assert.All(hearts, heart => Assert.Same(heart.spriteFull, heart.GetComponent<Image>().sprite));
		Assert.Equal(rifle.Ammo.ToString(), ammo.ammoPrimary.text);
		// The secondary weapon shows the literal text "inf" rather than a count.
		Assert.Equal("inf", ammo.ammoSecondary.text);
		Assert.Equal(((ItemConsumable)player.getItem()).Charges.ToString(), ammo.amountItem.text);
		Assert.Same(rifle.GetComponent<SpriteRenderer>().sprite, ammo.imgPrimary.sprite);

		int before = rifle.Ammo;
		// Holding Fire1 for half a second must fire at least one rifle shot, and the label must
		// then match the lowered count.
		EngineHost.SetAxis("Fire1", 1);
		EngineHost.StepSeconds(0.5f);
		EngineHost.SetAxis("Fire1", 0);
		EngineHost.Step();
		Assert.True(rifle.Ammo < before);
		Assert.Equal(rifle.Ammo.ToString(), ammo.ammoPrimary.text);

		// From 3 hitpoints, 1 damage leaves 2 and empties the third heart. Another 0.5 leaves 1.5,
		// so the second heart drops to its half sprite while the first stays full.
		hp.ApplyDamage(1, player.gameObject);
		EngineHost.Step();
		Assert.Same(hearts[2].spriteEmpty, hearts[2].GetComponent<Image>().sprite);
		Assert.Same(hearts[1].spriteFull, hearts[1].GetComponent<Image>().sprite);
		hp.ApplyDamage(0.5f, player.gameObject);
		EngineHost.Step();
		Assert.Same(hearts[1].spriteHalf, hearts[1].GetComponent<Image>().sprite);
	}

	[Fact]
	public void SwitchingFlashesTheTextAndSwapsTheWeapon()
	{
		PFPlayerController player = StartLevel();
		EngineHost.StepSeconds(1);
		Text flash = PFGameHandler.instance.ammoHandler.switchingWeaponText;
		// Pressed on one frame and released on the next, so the switch registers as a single
		// press.
		EngineHost.SetButton("SwitchWeapon", true);
		EngineHost.Step();
		EngineHost.SetButton("SwitchWeapon", false);
		EngineHost.Step();
		Assert.True(flash.enabled);
		// Within two seconds the flash text is off again, and the current weapon is now the
		// secondary.
		EngineHost.StepSeconds(2);
		Assert.False(flash.enabled);
		Assert.Same(player.getSecondaryWeapon(), player.CurrentWeapon);
	}

	[Fact]
	public void PausingShowsTheLevelsObjectivesAndTheTrackerFollowsThem()
	{
		StartLevel();
		LevelInfo level = PFGameHandler.instance.currentLevel;
		GameObject pauseMenu = Gui("PauseMenu");
		// the pause button's click plays the GUI's "TriggerPause" clip, which shows the pause menu (the host's part)
		PFGameHandler.instance.ammoHandler.pauseButton.onClick.AddListener(() => pauseMenu.SetActive(true));
		EngineHost.SetButton("Pause", true);
		EngineHost.Step();
		EngineHost.SetButton("Pause", false);
		Assert.True(pauseMenu.activeSelf);
		PauseMenuObjectives objectives = pauseMenu.GetComponentInChildren<PauseMenuObjectives>();
		Assert.True(objectives.gameObject.activeInHierarchy);
		Assert.Equal(level.mainObjective.getDisplayName(), objectives.textMainObjective.text);
		Assert.Equal(level.sideObjective1.getDisplayName(), objectives.textSideObjective1.text);
		Assert.Equal(level.sideObjective2.getDisplayName(), objectives.textSideObjective2.text);

		SmallObjectiveInfos tracker = Gui("IngameUI/SmallObjectiveInfos").GetComponent<SmallObjectiveInfos>();
		Assert.True(tracker.gameObject.activeSelf);
		// Killing every enemy completes the main objective. A little over a second later the
		// tracker must show its shortened name and light the main star.
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			enemy.GetComponent<Death>().Kill();
		EngineHost.StepSeconds(1.1f);
		Assert.Equal(level.mainObjective.getShortenedName(), tracker.textMainObjective.text);
		Assert.Same(tracker.starOn, tracker.starMain.sprite);
	}

	[Fact]
	public void TrackerIsHiddenInWorldTwo()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		// The world is set after SelectLevel and before StartLevel, so the level starts in world 2
		// and the tracker must stay hidden.
		PFGameHandler.instance.currentWorld = 2;
		Game.StartLevel();
		EngineHost.Step(3);
		Assert.False(Gui("IngameUI/SmallObjectiveInfos").activeSelf);
	}

	[Fact]
	public void BreathBarUnderWaterAndBossBarWhileABossFights()
	{
		PFPlayerController player = StartLevel();
		GameObject breathPanel = Gui("IngameUI/Breath");
		Assert.False(breathPanel.activeSelf);
		// The trigger is 4 wide and 10 tall, centred at (-5, 6), so it spans y 1 to 11. The player
		// placed at (-5, 8) is inside it.
		EngineHost.Build(() =>
		{
			GameObject water = new GameObject("Water");
			water.layer = LayerMask.NameToLayer("Water");
			water.transform.position = new Vector3(-5, 6, 0);
			BoxCollider2D area = water.AddComponent<BoxCollider2D>();
			area.size = new Vector2(4, 10);
			area.isTrigger = true;
			water.AddComponent<Water>();
		});
		player.transform.position = new Vector3(-5, 8, 0);
		EngineHost.StepSeconds(1.5f);
		Assert.True(breathPanel.activeSelf);
		RectTransform bar = PFGameHandler.instance.playerBreathBar.GetComponent<RectTransform>();
		// After 1.5 seconds under water the bar's width must lie between 80 and 95, and the
		// statistics must record the fall into water.
		Assert.InRange(bar.sizeDelta.x, 80f, 95f);
		Assert.True(PFGameHandler.instance.statistikObject.FellInWater);
		// Moving to (0, 1) leaves the water, and within a second the panel hides.
		player.transform.position = new Vector3(0, 1, 0);
		EngineHost.StepSeconds(1);
		Assert.False(breathPanel.activeSelf);

		GameObject bossPanel = Gui("IngameUI/Boss");
		Assert.False(bossPanel.activeSelf);
		Hitpoints boss = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Hitpoints>();
		// The boss bar is enabled and pointed at an enemy's hitpoints by hand. One damage must
		// then show the panel with a bar width of 150, give or take 1.
		PFGameHandler.instance.enableBossBar();
		PFGameHandler.instance.bossHPBar.setHitpointsToTrack(boss);
		boss.ApplyDamage(1, player.gameObject);
		EngineHost.Step();
		Assert.True(bossPanel.activeSelf);
		Assert.Equal(150f, PFGameHandler.instance.bossHPBar.GetComponent<RectTransform>().sizeDelta.x, 1);
	}
}
