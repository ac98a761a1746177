/*
 * Drives one level load by hand and checks the game handler's spawn and completion events.
 * Subscribers count the events. Killing the two enemies one at a time shows that completion fires
 * only after the second kill, and only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Issue 4: PFGameHandler's level start and completion.
public class GameHandlerTests
{
	[Fact]
	public void LoadedLevelSpawnsThePlayerAtRespawnAndCompletesOnceOnTheLastKill()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		PFGameHandler game = PFGameHandler.instance;
		PFPlayerController spawned = null;
		int completed = 0;
		game.onPlayerSpawned += p => spawned = p;
		game.onLevelCompleted += () => completed++;
		// Unparenting comes first because DontDestroyOnLoad only acts on root objects, so the
		// level info survives the LoadScene below.
		game.currentLevel.transform.SetParent(null);
		Object.DontDestroyOnLoad(game.currentLevel.gameObject);

		SceneManager.LoadScene(Game.LevelScene);
		EngineHost.Step();

		Assert.True(game.isInLevel());
		Assert.NotNull(spawned);
		Assert.Same(game.player, spawned);
		Assert.Same(spawned.GetComponent<Hitpoints>(), game.playerHP);
		Assert.Equal(GameObject.FindGameObjectWithTag("Respawn").transform.position, spawned.transform.position);
		Assert.Equal(2, game.currentLevel.enemies);

		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		enemies[0].GetComponent<Death>().Kill();
		EngineHost.Step(2);
		Assert.Equal(0, completed);
		enemies[1].GetComponent<Death>().Kill();
		EngineHost.Step(5);

		Assert.Equal(1, completed);
		Assert.Equal(3, game.currentLevel.getStars());
		Assert.True(game.statistikObject.levelTimer > 0f);
	}
}
