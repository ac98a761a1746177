/*
 * Plays one scripted session in order: setup, boot, level select, level start, play, then a
 * printed report and a return to the menu. The results are read from PFGameHandler.instance and
 * currentLevel before CloseLevel, because loading the menu makes the handler destroy the current
 * level's flag object. The exceptions EngineHost collected are printed last.
 */
using System;
using UnityEngine;

/// <summary>
/// Boots the game, plays its one level as a player would, prints what happened and returns to the menu.
/// Exit code 0 when the level was completed.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
		bool completed = Game.PlayLevel();

		PFGameHandler game = PFGameHandler.instance;
		LevelInfo level = game.currentLevel;
		// levelTimer only grows while the level is running, so it stops at completion.
		Console.WriteLine("Level '" + level.ingameLevelName + "' (" + Game.LevelScene + "): " + (completed ? "completed" : "not completed") + " after " + game.statistikObject.levelTimer.ToString("0.00") + " s");
		Console.WriteLine("Enemies killed: " + game.statistikObject.EnemiesKilled + "/" + level.enemies + ", crates destroyed: " + game.statistikObject.CratesDestroyed);
		Console.WriteLine("Player hit points: " + game.playerHP.hitpoints + "/" + game.playerHP.maxHitpoints);
		foreach (Objective objective in new Objective[] { level.mainObjective, level.sideObjective1, level.sideObjective2 })
		{
			Console.WriteLine("Objective '" + objective.getDisplayName() + "': " + (objective.complete ? "done" : "failed") + " (" + objective.Reward + "$)");
		}
		Console.WriteLine("Stars saved: " + level.getStars());
		Console.WriteLine("Cash: " + SaveKeys.getCash() + "$, chests: " + SaveKeys.getAmountChests());

		Game.CloseLevel();
		// game is still valid after the scene change because the handler's object is kept with
		// DontDestroyOnLoad.
		Console.WriteLine("Back in scene '" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "', level type " + game.levelType);
		Console.WriteLine("Exceptions: " + EngineHost.Exceptions.Count);
		foreach (Exception e in EngineHost.Exceptions)
		{
			Console.WriteLine(e);
		}
		// The exit code is 0 for a completed level and 1 otherwise.
		return completed ? 0 : 1;
	}
}
