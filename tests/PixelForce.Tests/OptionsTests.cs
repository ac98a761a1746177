/*
 * Checks the options toggles, hard mode, the tutorial gate and the back key, each against a booted
 * game. Windows and buttons are built with MenuUI or local helpers, and their handlers are called
 * directly. Persistence is checked with Restart, which keeps the save folder across an EngineHost
 * reset and boots again, so a test sees what a new start would load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 23: options, hard mode and tutorial gate.
public class OptionsTests
{
	[Fact]
	public void ToggleSoundTwiceReturnsToTheFirstStateAndLabel()
	{
		Game.Setup();
		Game.Boot();
		ButtonsOptions options = MenuUI.BuildOptions();
		ButtonHandler button = MenuUI.BuildButton();
		EngineHost.Step();
		Assert.Equal("Sound: On", options.textSound.text);
		// Sound starts on, at full listener volume.
		Assert.Equal(1f, AudioListener.volume);

		button.toggleSound(options.textSound);
		// The saved sound option is true while sound is off: the flag records muting, and the
		// volume drops to 0.
		Assert.True(SaveKeys.getOptionsSound());
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("Sound: Off", options.textSound.text);
		EngineHost.StepSeconds(1f);
		// A second later the label still reads Off, so the window's own refresh agrees with the
		// saved state.
		Assert.Equal("Sound: Off", options.textSound.text);

		button.toggleSound(options.textSound);
		Assert.False(SaveKeys.getOptionsSound());
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("Sound: On", options.textSound.text);
	}

	[Fact]
	public void MusicAndPowersaveTogglesApplyAtOnce()
	{
		Game.Setup();
		Game.Boot();
		ButtonsOptions options = MenuUI.BuildOptions();
		ButtonHandler button = MenuUI.BuildButton();
		AudioSource music = PFGameHandler.instance.mainSource;
		Assert.True(music.isPlaying);

		button.toggleMusic(options.textMusic);
		Assert.False(music.isPlaying);
		Assert.Equal("Music: Off", options.textMusic.text);
		button.toggleMusic(options.textMusic);
		Assert.True(music.isPlaying);
		Assert.Equal("Music: On", options.textMusic.text);

		button.togglePowersaveMode(options.textPowersave);
		Assert.True(PFGameHandler.instance.powersaveMode);
		Assert.Equal("Powersave mode: On", options.textPowersave.text);

		// the saved flags are applied at the next start
		SaveKeys.setOptionsSound(true);
		SaveKeys.setOptionsMusic(true);
		// Written to disk before Restart, which reloads the save from disk.
		PFSaveData.instance.writeDataToDisk();
		Restart();
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(PFGameHandler.instance.mainSource.isPlaying);
		Assert.True(PFGameHandler.instance.powersaveMode);
	}

	[Fact]
	public void OptionsSetBeforeTheAppQuitsAreThereAfterTheRestart()
	{
		Game.Setup();
		Game.Boot();
		ButtonsOptions options = MenuUI.BuildOptions();
		MenuUI.BuildButton().togglePowersaveMode(options.textPowersave);
		// Only the quit is stepped here, with no explicit disk write, so powersave surviving the
		// restart shows that the quit saves it.
		Application.Quit();
		EngineHost.Step();

		Restart();
		Assert.True(PFGameHandler.instance.powersaveMode);
	}

	[Fact]
	public void RaisingDifficultyIsSavedAndScalesTheLevelsReward()
	{
		Game.Setup();
		Game.Boot();
		PFSaveData.instance.saveValue("hardmodeUnlocked", true);
		HardmoreUI hardmode = BuildHardmode();
		EngineHost.Step();
		// Once hard mode is saved as unlocked, the window hides its unlock message.
		Assert.False(hardmode.unlockMessage.activeSelf);
		Objective reward = GameObject.Find(Scenes.FlagName).GetComponent<LevelInfo>().mainObjective;
		Assert.Equal(100, reward.Reward);

		hardmode.increaseDifficulty();
		// One increase moves the difficulty from 1 to 2. The cash label reads 135%, and the main
		// objective's reward of 100 becomes 135.
		Assert.Equal(2f, PFSaveData.instance.getValue<float>("globalDifficulty"));
		Assert.Equal("Cash: 135%", hardmode.txtCashPercent.text);
		Assert.Equal(135, reward.Reward);

		hardmode.increaseDifficulty();
		// A second increase reaches the top, so the increase button is disabled.
		Assert.False(hardmode.btnIncreaseDifficulty.interactable);
		hardmode.decreaseDifficulty();
		hardmode.decreaseDifficulty();
		// Two decreases return to standard difficulty, which disables the decrease button and
		// brings the reward back to 100.
		Assert.False(hardmode.btnDecreaseDifficulty.interactable);
		Assert.Equal("Standard Difficulty", hardmode.txtDifficulty.text);
		Assert.Equal(100, reward.Reward);
	}

	[Fact]
	public void SavedDifficultyRaisesEnemyHitpointsInTheLevel()
	{
		Game.Setup();
		// Saved before Boot so the level starts at difficulty 3.
		PFSaveData.instance.saveValue("globalDifficulty", 3f);
		float baseHitpoints = Prefabs.Enemy.GetComponent<Hitpoints>().hitpoints;
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();

		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.NotEmpty(enemies);
		foreach (GameObject enemy in enemies)
		{
			// At difficulty 3 both the maximum and the current hitpoints are 12 above the prefab's
			// base value.
			Assert.Equal(baseHitpoints + 12f, enemy.GetComponent<Hitpoints>().maxHitpoints);
			Assert.Equal(baseHitpoints + 12f, enemy.GetComponent<Hitpoints>().hitpoints);
		}
	}

	[Fact]
	public void TutorialRunsUntilItIsMarkedDone()
	{
		Game.Setup();
		Game.Boot();
		Animator worldmap = MainUIHandler.instance.worldmapAnimator;
		// With no tutorial saved as done, boot fires the world map's tutorial trigger once.
		Assert.Equal(1, worldmap.GetTriggerCount("TriggerTutorial"));
		ScrollRect scroll = BuildTutorialGate();
		// While the tutorial runs, the map cannot scroll sideways and the hint hand is shown.
		Assert.False(scroll.horizontal);
		Assert.True(GameObject.Find("TutorialHand").activeSelf);

		MenuUI.BuildButton().setTutorialCompleted();
		PFSaveData.instance.writeDataToDisk();
		Restart();
		Assert.Equal(0, MainUIHandler.instance.worldmapAnimator.GetTriggerCount("TriggerTutorial"));
		scroll = BuildTutorialGate();
		Assert.True(scroll.horizontal);
		// GameObject.Find skips inactive objects, so null here means the hand is hidden or absent.
		Assert.Null(GameObject.Find("TutorialHand"));
	}

	// the world map's scroll view and a hint shown only while the tutorial runs
	private static ScrollRect BuildTutorialGate()
	{
		ScrollRect scroll = null;
		EngineHost.Build(() => {
			GameObject view = Prefabs.UIChild(GameObject.Find("LevelSelect"), "ScrollGate");
			scroll = view.AddComponent<ScrollRect>();
			view.AddComponent<DisableScrollRectWhenInTut>().scrollRect = scroll;
			Prefabs.UIChild(view, "TutorialHand").AddComponent<DisableWhenTutorial>().enableWhenTutorial = true;
		});
		// One step lets the new components apply the tutorial state before the asserts.
		EngineHost.Step();
		return scroll;
	}

	[Fact]
	public void EscapeClosesTheOpenWindowThenOnTheIdleMenuSavesAndQuits()
	{
		Game.Setup();
		Game.Boot();
		GameObject window = null;
		Animator menu = null;
		EngineHost.Build(() => {
			menu = new GameObject("MenuAnimator").AddComponent<Animator>();
			menu.gameObject.AddComponent<BackButtonExitGameHandler>();
			window = Prefabs.UIChild(GameObject.Find("LevelSelect"), "ShopWindow");
			GameObject back = Prefabs.UIChild(window, "Back");
			back.AddComponent<BackButtonListener>();
			ButtonHandler handler = back.AddComponent<ButtonHandler>();
			back.GetComponent<Button>().onClick.AddListener(() => handler.disableObject(window));
		});
		// With the menu animator in ShopOpen, escape goes to the open window's back button rather
		// than quitting.
		menu.Play("ShopOpen");
		SaveKeys.addCash(25);

		PressEscape();
		Assert.False(window.activeSelf);
		Assert.False(EngineHost.QuitRequested);

		menu.Play("Idle");
		// With the animator idle, escape saves and requests quit. The cash added earlier survives
		// a reload from disk.
		PressEscape();
		Assert.True(EngineHost.QuitRequested);
		PFSaveData.reload();
		Assert.Equal(25, SaveKeys.getCash());
	}

	private static void PressEscape()
	{
		// The key is down for one frame and up for the next, so the press is seen once and then
		// released.
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.Step();
		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.Step();
	}

	// a new start of the game on the same save folder
	private static void Restart()
	{
		string dataPath = EngineHost.DataPath;
		EngineHost.Reset();
		// DataPath is carried over the reset, so the new boot reads the same save folder.
		EngineHost.DataPath = dataPath;
		PFSaveData.reload();
		Game.Boot();
	}

	private static HardmoreUI BuildHardmode()
	{
		HardmoreUI hardmode = null;
		EngineHost.Build(() => {
			GameObject window = Prefabs.UIChild(GameObject.Find("LevelSelect"), "Hardmode");
			hardmode = window.AddComponent<HardmoreUI>();
			hardmode.spritesDifficulty = new Sprite[] { new Sprite(), new Sprite(), new Sprite() };
			hardmode.btnIncreaseDifficulty = Prefabs.UIChild(window, "Increase").AddComponent<Button>();
			hardmode.btnDecreaseDifficulty = Prefabs.UIChild(window, "Decrease").AddComponent<Button>();
			hardmode.txtCashPercent = Prefabs.TextChild(window, "CashPercent");
			hardmode.txtDifficulty = Prefabs.TextChild(window, "Difficulty");
			hardmode.textButtonDifficulty = Prefabs.TextChild(window, "ButtonDifficulty");
			hardmode.imgDifficulty = Prefabs.ImageChild(window, "DifficultyImage");
			hardmode.unlockMessage = Prefabs.UIChild(window, "UnlockMessage");
		});
		return hardmode;
	}
}
