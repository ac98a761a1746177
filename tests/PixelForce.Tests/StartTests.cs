using UnityEngine;
using Xunit;

// Issue 7: the start. The game booted from the menu, its level played as a player would, back to the menu.
public class StartTests
{
	[Fact]
	public void PlayedLevelCountsTheKillsAndSavesTheStars()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();

		Assert.True(Game.PlayLevel());
		Assert.Equal(2, PFGameHandler.instance.statistikObject.EnemiesKilled);
		Game.CloseLevel();

		// read back from the save file
		PFSaveData.reload();
		Assert.Equal(3, GameObject.Find(Scenes.FlagName).GetComponent<LevelInfo>().getStars());
		// This one played level gives 2 kills in the saved total, 3 stars and 200 cash.
		Assert.Equal(2, PFSaveData.instance.getValue<int>("totalEnemiesKilled"));
		Assert.Equal(200, SaveKeys.getCash());
		Assert.Empty(EngineHost.Exceptions);
	}
}
