/*
 * Tests the world map. Each test saves star and difficulty values, then builds the start's menu
 * plus three chained level flags and boots the game. The first test checks flag colours, star
 * rows, unlock state and the star total. The second selects flags and checks the level window's
 * texts, rewards and Play or locked state. Helpers find a flag's parts by child index, so they
 * depend on the order in which AddFlag creates the children.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 9: the world map's level flags and the level window they open.
public class WorldMapTests
{
	[Fact]
	public void SavedStarsOnLevelOneUnlockLevelTwoButNotLevelThree()
	{
		Game.Setup();
		// The stars are saved before the boot, so the flags already see them when the menu is
		// built.
		PFSaveData.instance.saveValue<int>("lvlMap1_stars", 2);
		BootWithThreeFlags();

		LevelInfo one = Flag("Map1"), two = Flag("Map2"), three = Flag("Map3");
		FlagStarApply stars = StarRow(one).GetComponent<FlagStarApply>();
		// Two saved stars turn on the first two stars of the row and leave the third off.
		Assert.Equal(new[] { stars.starOn, stars.starOn, stars.starOff }, new[] { stars.star1.sprite, stars.star2.sprite, stars.star3.sprite });
		Assert.Equal(Color.green, FlagColor(one));
		Assert.Equal(Color.green, one.transform.GetChild(0).GetChild(0).GetComponent<Image>().color);

		Assert.True(two.unlocked);
		Assert.Equal(Color.yellow, FlagColor(two));
		// Map2's flag turns yellow, but the Dot under its path stays red.
		Assert.Equal(Color.red, two.transform.GetChild(0).GetChild(0).GetComponent<Image>().color);
		Assert.True(StarRow(two).activeSelf);

		// Map3 requires ID 102 (Map2), which has no saved stars, so it stays locked.
		Assert.False(three.unlocked);
		Assert.Equal(Color.red, FlagColor(three));
		Assert.False(StarRow(three).activeSelf);

		// 2 of 12 stars: the start's flag and these three
		Assert.Equal("2/12", GameObject.Find("StarAmount").GetComponent<Text>().text);
		// No engine exception may occur during the boot or the checks.
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SelectingAFlagFillsTheLevelWindowWithRewardsScaledByDifficulty()
	{
		Game.Setup();
		PFSaveData.instance.saveValue<int>("lvlMap1_stars", 1);
		PFSaveData.instance.saveValue<float>("globalDifficulty", 2f);
		BootWithThreeFlags();
		LevelInfoHandler window = LevelHandler.instance.levelInfoHandler;

		Flag("Map2").GetComponent<ButtonHandler>().setLevelHighlighted();

		Assert.True(window.gameObject.activeSelf);
		Assert.Equal(Flag("Map2"), PFGameHandler.instance.currentLevel);
		// The world comes from the worldID 3 that AddFlag gives every flag.
		Assert.Equal(3, PFGameHandler.instance.currentWorld);
		Assert.Equal("Level Map2", window.levelName.text);
		Assert.Equal("Kill all enemies.", window.mainObjective.text);
		Assert.Equal("Find the hidden Suitcase.", window.sideObjective1.text);
		Assert.Equal("Don't take damage.", window.sideObjective2.text);
		// 100 + 35 % per difficulty step above 1
		Assert.Equal("135$", window.cashMainObjective.text);
		// The hidden objective's Reward of 200 from AddFlag is scaled the same way: 200 × 1.35 =
		// 270.
		Assert.Equal("270$", window.cashSideObjective1.text);
		Assert.True(window.buttonPlay.gameObject.activeSelf);
		Assert.False(window.lockedMessage.activeSelf);
		Assert.True(window.thisLevelUnlocksWindow.activeSelf);
		// Only Map2 gets a spriteFromUnlock in AddFlag.
		Assert.Equal(Flag("Map2").spriteFromUnlock, window.thisLevelUnlocksImg.sprite);

		// a locked level: the message instead of Play, and nothing it unlocks
		Flag("Map3").GetComponent<ButtonHandler>().setLevelHighlighted();
		Assert.Equal(Flag("Map3"), PFGameHandler.instance.currentLevel);
		Assert.False(window.buttonPlay.gameObject.activeSelf);
		Assert.True(window.lockedMessage.activeSelf);
		Assert.False(window.thisLevelUnlocksWindow.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// The start's Menu with three more flags under the LevelHandler (each requires the one before) and the star label
	/// </summary>
	private static void BootWithThreeFlags()
	{
		// The builder is registered before Game.Boot so the extra flags and the label are part of
		// the booted menu.
		EngineHost.RegisterScene(PFGameHandler.SCENE_MENU, () =>
		{
			Scenes.Menu();
			GameObject handler = GameObject.Find("LevelHandler");
			for (int id = 1; id <= 3; id++)
			{
				AddFlag(handler, id);
			}
			GameObject label = new GameObject("StarAmount");
			label.AddComponent<Text>();
			// StarAmount gets the LevelHandler so it can total the stars over that handler's
			// flags.
			label.AddComponent<StarAmount>().lvlhandler = handler.GetComponent<LevelHandler>();
		});
		Game.Boot();
	}

	private static void AddFlag(GameObject levelHandler, int id)
	{
		// PathToLevels is created before Image, so it becomes child 0 and Image child 1; StarRow
		// and FlagColor rely on these indexes.
		GameObject flag = Prefabs.UIChild(levelHandler, "Map" + id);
		GameObject path = Prefabs.UIChild(flag, "PathToLevels");
		Prefabs.ImageChild(path, "Dot");
		path.AddComponent<PathToLevels>();
		GameObject starRow = Prefabs.UIChild(Prefabs.ImageChild(flag, "Image").gameObject, "FlagStarApply");
		for (int i = 1; i <= 3; i++)
		{
			Prefabs.ImageChild(starRow, "Star" + i);
		}
		FlagStarApply stars = starRow.AddComponent<FlagStarApply>();
		stars.starOn = new Sprite();
		stars.starOff = new Sprite();

		flag.AddComponent<Button>();
		flag.AddComponent<ButtonHandler>();
		LevelInfo level = flag.AddComponent<LevelInfo>();
		level.ID = 100 + id;
		// The IDs are 101 to 103, and each flag requires the one before: Map2 needs 101 and Map3
		// needs 102.
		level.requiredID = id == 1 ? -1 : 99 + id;
		level.unlocked = id == 1;
		level.levelName = "Map" + id;
		level.ingameLevelName = "Level Map" + id;
		level.worldID = 3;
		if (id == 2)
		{
			level.saveStringUnlock = "unlockedByMap2";
			level.spriteFromUnlock = new Sprite();
		}
		// These three objectives supply the main and two side objective texts that the second test
		// checks.
		flag.AddComponent<ObjectiveKillAllEnemies>();
		flag.AddComponent<ObjectiveHidden>().Reward = 200;
		flag.AddComponent<ObjectiveNoDamage>();
	}

	private static LevelInfo Flag(string name)
	{
		return GameObject.Find(name).GetComponent<LevelInfo>();
	}

	private static GameObject StarRow(LevelInfo flag)
	{
		return flag.transform.GetChild(1).GetChild(0).gameObject;
	}

	private static Color FlagColor(LevelInfo flag)
	{
		return flag.transform.GetChild(1).GetComponent<Image>().color;
	}
}
