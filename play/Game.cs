using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part: project settings, prefabs and scenes registered, then the buttons a player presses and the input
/// a player holds. The game's code does the rest.
/// </summary>
public static class Game
{
	public const string LevelScene = "Level1";

	/// <summary>
	/// Seconds of play before the run gives up
	/// </summary>
	public const float TimeLimit = 30f;

	/// <summary>
	/// A fresh engine and save folder, the project settings, the prefabs and the two scenes
	/// </summary>
	public static void Setup()
	{
		EngineHost.Reset();
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "PixelForce-" + Guid.NewGuid().ToString("N"));
		PFSaveData.reload();

		// Tags and layers (Water is Unity's built-in layer 4)
		string[] layers = { "StaticCollision", "DynamicCollision", "CharacterOnly", "MovePlatform", "Ladder", "Player", "Enemy", "BulletPlayer", "BulletEnemy" };
		for (int i = 0; i < layers.Length; i++)
		{
			EngineHost.SetLayer(8 + i, layers[i]);
		}

		// Layer collision matrix: bullets pass their own side and each other
		int player = LayerMask.NameToLayer("Player");
		int enemy = LayerMask.NameToLayer("Enemy");
		int bulletPlayer = LayerMask.NameToLayer("BulletPlayer");
		int bulletEnemy = LayerMask.NameToLayer("BulletEnemy");
		Physics2D.IgnoreLayerCollision(bulletPlayer, player);
		Physics2D.IgnoreLayerCollision(bulletEnemy, enemy);
		Physics2D.IgnoreLayerCollision(bulletPlayer, bulletPlayer);
		Physics2D.IgnoreLayerCollision(bulletEnemy, bulletEnemy);
		Physics2D.IgnoreLayerCollision(bulletPlayer, bulletEnemy);

		// Script execution order: the game handler before the level's objects; the AI sets the NPC input before
		// PFCharacterMovement reads it in the same physics step
		EngineHost.SetExecutionOrder(typeof(PFGameHandler), -100);
		EngineHost.SetExecutionOrder(typeof(Ai), -50);

		Prefabs.Build();
		EngineHost.RegisterScene(PFGameHandler.SCENE_MENU, Scenes.Menu);
		EngineHost.RegisterScene(LevelScene, Scenes.Level);
	}

	/// <summary>
	/// Loads the boot scene "Menu" and steps one frame, so its objects have started
	/// </summary>
	public static void Boot()
	{
		EngineHost.LoadSceneNow(PFGameHandler.SCENE_MENU);
		EngineHost.Step();
	}

	/// <summary>
	/// Presses the level flag on the world map
	/// </summary>
	public static void SelectLevel()
	{
		GameObject.Find(Scenes.FlagName).GetComponent<ButtonHandler>().setLevelHighlighted();
	}

	/// <summary>
	/// Presses "Play" in the level window and steps until the player exists
	/// </summary>
	public static void StartLevel()
	{
		LevelHandler.instance.levelInfoHandler.buttonPlay.GetComponent<ButtonHandler>().startLevel();
		for (int i = 0; i < 10 && !PFGameHandler.instance.player; i++)
		{
			EngineHost.Step();
		}
	}

	/// <summary>
	/// Holds right and fire until the level-complete screen shows or the time limit passes.
	/// Returns whether the level was completed.
	/// </summary>
	public static bool PlayLevel()
	{
		EngineHost.SetAxis("Horizontal", 1f);
		EngineHost.SetAxis("Fire1", 1f);
		float time = 0f;
		while (!LevelCompleteShown() && time < TimeLimit)
		{
			EngineHost.Step();
			PlayClips();
			time += EngineHost.FrameTime;
		}
		EngineHost.SetAxis("Horizontal", 0f);
		EngineHost.SetAxis("Fire1", 0f);
		// the stars are saved one frame after the completion
		EngineHost.Step();
		return LevelCompleteShown();
	}

	/// <summary>
	/// Presses "Next" on the level-complete screen and steps until the menu has started
	/// </summary>
	public static void CloseLevel()
	{
		LevelCompletePanel().GetComponentInChildren<ButtonHandler>(true).closeLevel();
		EngineHost.Step(2);
	}

	public static GameObject LevelCompletePanel()
	{
		GameObject gui = PFGameHandler.instance.tmpGuiIngameObject;
		return gui ? gui.transform.Find("LevelComplete").gameObject : null;
	}

	static bool LevelCompleteShown()
	{
		GameObject panel = LevelCompletePanel();
		return panel && panel.activeSelf;
	}

	/// <summary>
	/// The GUI animator's "TriggerComplete" clip, which the stand-in does not play: it shows the level-complete panel
	/// and calls its animation event setLevelComplete
	/// </summary>
	static void PlayClips()
	{
		GameObject gui = PFGameHandler.instance.tmpGuiIngameObject;
		if (!gui)
		{
			return;
		}
		Animator animator = gui.GetComponent<IngameUIHandler>().ingameAnimator;
		if (animator.GetBool("TriggerComplete"))
		{
			animator.ResetTrigger("TriggerComplete");
			LevelCompletePanel().SetActive(true);
			gui.SendMessage("setLevelComplete");
		}
	}
}
