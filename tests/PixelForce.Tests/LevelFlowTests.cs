/*
 * Plays a level from the menu to its end three ways: completion after one hit taken, death, and a
 * restart. Completion checks stars, cash and totals, first in the save file and then after the
 * level is closed and the save reloaded. Death checks the death trigger, disabled input, and that
 * no stars are saved. Restart checks that level counters reset while totals carry over.
 */
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Issue 8: a level from its start to completion or death and back to the menu.
public class LevelFlowTests
{
	[Fact]
	public void CompletedLevelSavesStarsRewardAndTotals()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
		PFGameHandler game = PFGameHandler.instance;
		LevelInfo level = game.currentLevel;
		// one hit fails "Don't take damage": main and time objective give 2 stars, 100$ + 50$
		game.playerHP.ApplyDamage(0.5f, level.gameObject);
		// Set before PlayLevel so that completion writes this unlock key, which is read back as
		// true after the reload.
		level.saveStringUnlock = "unlockedByLevel1";

		Assert.True(Game.PlayLevel());
		// the stars are on disk before the level is closed
		Assert.Equal(2, (int)JsonNode.Parse(File.ReadAllText(PFSaveData.filePath))["lvl" + Game.LevelScene + "_stars"]["value"]);
		LevelCompleteHandler complete = Game.LevelCompletePanel().GetComponent<LevelCompleteHandler>();
		Assert.Equal(complete.starOff, complete.star3.sprite);
		Assert.Equal(150, SaveKeys.getCash());
		// A chest is counted only when the panel shows one.
		Assert.Equal(complete.imgChest.gameObject.activeSelf ? 1 : 0, SaveKeys.getAmountChests());
		Game.CloseLevel();

		Assert.Equal(PFGameHandler.SCENE_MENU, SceneManager.GetActiveScene().name);
		Assert.True(game.isInMenu());
		// Unity's null check: the level object was destroyed along with the level scene.
		Assert.False(level);
		// Reloading from disk shows the values were written to the file, not only held in memory.
		PFSaveData.reload();
		Assert.Equal(2, PFSaveData.instance.getValue<int>("lvl" + Game.LevelScene + "_stars"));
		Assert.True(PFSaveData.instance.getValue<bool>("unlockedByLevel1"));
		Assert.Equal(150, SaveKeys.getCash());
		// Two enemies killed, one level completed, and 0.5 damage from the single hit.
		Assert.Equal(2, PFSaveData.instance.getValue<int>("totalEnemiesKilled"));
		Assert.Equal(1, PFSaveData.instance.getValue<int>("totalLevelsCompleted"));
		Assert.Equal(0.5f, PFSaveData.instance.getValue<float>("totalDamageTaken"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void DeathShowsTheDeathScreenStopsInputAndSavesNoStars()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
		PFGameHandler game = PFGameHandler.instance;
		GameObject gui = game.tmpGuiIngameObject;
		Animator animator = gui.GetComponent<IngameUIHandler>().ingameAnimator;
		EngineHost.StepSeconds(0.5f);

		// One hit of 10 kills the player outright. It is also the 10 counted in totalDamageTaken
		// below.
		game.playerHP.ApplyDamage(10f, GameObject.FindGameObjectWithTag("Enemy"));
		EngineHost.Step();

		Assert.False(game.player);
		Assert.Equal(1, animator.GetTriggerCount("TriggerDeath"));
		Assert.False(PFInput.enabled);
		Assert.Contains(game.looseSound, game.mainSource.PlayedClips);
		Assert.False(gui.transform.Find("IngameUI").gameObject.activeSelf);

		// the death clip's animation event leaves the level
		gui.SendMessage("closeLevel");
		EngineHost.Step(2);

		Assert.Equal(PFGameHandler.SCENE_MENU, SceneManager.GetActiveScene().name);
		Assert.Equal(0, animator.GetTriggerCount("TriggerComplete"));
		// The menu's flag reports 0 stars, because the failed level saved none.
		Assert.Equal(0, GameObject.Find(Scenes.FlagName).GetComponent<LevelInfo>().getStars());
		Assert.Equal(10f, PFSaveData.instance.getValue<float>("totalDamageTaken"));
		// the failed level's flag (kept over the scene load) is gone: only the new menu's flag is left
		Assert.Single(Object.FindObjectsOfType<LevelInfo>());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RestartReloadsTheLevelWithFreshCounters()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
		PFGameHandler game = PFGameHandler.instance;
		PFPlayerController firstPlayer = game.player;
		// One kill before the restart. The level counter goes to 1 and then back to 0 after the
		// restart, while the total keeps it.
		GameObject.FindGameObjectWithTag("Enemy").GetComponent<Death>().Kill();
		EngineHost.Step();
		Assert.Equal(1, game.statistikObject.EnemiesKilled);

		// Passing true lets GetComponentInChildren find the ButtonHandler even on an inactive
		// object.
		game.tmpGuiIngameObject.GetComponentInChildren<ButtonHandler>(true).restartLevel();
		EngineHost.Step(2);

		Assert.True(game.isInLevel());
		Assert.True(game.player && game.player != firstPlayer);
		Assert.Equal(0, game.statistikObject.EnemiesKilled);
		Assert.Equal(1, game.statistikObject.totalEnemiesKilled);
		Assert.Equal(2, game.currentLevel.enemies);
		// The restarted level, with both enemies alive again and no damage taken, must complete
		// with all 3 stars.
		Assert.True(Game.PlayLevel());
		Assert.Equal(3, game.currentLevel.getStars());
		Assert.Empty(EngineHost.Exceptions);
	}
}
