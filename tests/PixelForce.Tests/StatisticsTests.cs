/*
 * Checks that the Statistik totals drive item unlock requirements, the statistics window and the
 * deal badge. Requirements are added to prefabs between Setup and Boot. PlayLevelWithKills plays
 * one level from the menu, adds kills to its counter, closes it through the level-complete panel
 * and builds a CheckUnlockInfo. BuildStatistics and BuildDeal attach their components under the
 * menu's LevelSelect object and return them for the assertions.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 24: statistics, unlock requirements and the deal badge.
public class StatisticsTests
{
	[Fact]
	public void LevelsWithFiftyKillsShowOnTheStatisticsScreenAndUnlockAnItemWithOnePopup()
	{
		Game.Setup();
		UnlockRequirement requirement = Prefabs.Rifle.AddComponent<UnlockRequirement>();
		requirement.totalEnemiesKilled = 40;
		requirement.showAfterUnlocked = true;
		ItemInfo rifle = Prefabs.Rifle.GetComponent<ItemInfo>();
		Game.Boot();
		Assert.False(rifle.isUnlocked());

		PlayLevelWithKills(25);
		Assert.False(rifle.isUnlocked());
		Assert.Empty(Object.FindObjectsOfType<Popup>());

		// 25 kills stay under the 40 required, so no popup appears; the second level brings the
		// total to 50, unlocking the rifle with exactly one popup.
		PlayLevelWithKills(25);
		Assert.True(rifle.isUnlocked());
		Popup popup = Assert.Single(Object.FindObjectsOfType<Popup>());
		Assert.Equal("You just unlocked: " + rifle.displayName, popup.text.text);

		StatsticsUIHandler statistics = BuildStatistics();
		Assert.Equal("50", statistics.enemiesKilled.text);
		Assert.Equal("2", statistics.levelsCompleted.text);
		// Each PlayLevelWithKills steps one second in its level, so two played levels show as
		// 00:00:02.
		Assert.Equal("00:00:02", statistics.totalPlaytime.text);

		// A third level with no kills must not repeat the unlock popup.
		PlayLevelWithKills(0);
		Assert.Empty(Object.FindObjectsOfType<Popup>());
	}

	[Fact]
	public void LockedItemShowsItsUnlockTextUntilEveryTotalOrItsSaveFlagIsReached()
	{
		Game.Setup();
		UnlockRequirement stats = Prefabs.Rifle.AddComponent<UnlockRequirement>();
		stats.totalEnemiesKilled = 10;
		stats.totalOilBarrelsDestroyed = 2;
		UnlockRequirement flag = Prefabs.Pistol.AddComponent<UnlockRequirement>();
		flag.isSaveDataString = true;
		flag.saveDataString = "arenaDesertDone";
		flag.customUnlockMessage = "Finish the desert arena!";
		// The 1000-kill total is never reached, yet setting the save flag alone unlocks the pistol
		// below.
		flag.totalEnemiesKilled = 1000;
		ItemInfo rifle = Prefabs.Rifle.GetComponent<ItemInfo>();
		ItemInfo pistol = Prefabs.Pistol.GetComponent<ItemInfo>();
		Game.Boot();
		Statistik totals = PFGameHandler.instance.statistikObject;

		totals.totalEnemiesKilled = 20;
		totals.totalOilBarrelsDestroyed = 1;
		Assert.False(rifle.isUnlocked());
		// Only the unmet total is named: 20 kills already exceed the 10 required, while 1 barrel
		// falls short of 2.
		Assert.Equal("Destroy at least 2 oil barrels!", rifle.getUnlockText());
		totals.totalOilBarrelsDestroyed = 2;
		Assert.True(rifle.isUnlocked());

		Assert.False(pistol.isUnlocked());
		Assert.Equal("Finish the desert arena!", pistol.getUnlockText());
		PFSaveData.instance.saveValue("arenaDesertDone", true);
		Assert.True(pistol.isUnlocked());
		Assert.Equal(string.Empty, Prefabs.Medipack.GetComponent<ItemInfo>().getUnlockText());
	}

	[Fact]
	public void DealBadgeShowsAfterThirtyThreeKillsUntilDismissed()
	{
		Game.Setup();
		Game.Boot();
		// Cleared so that the Contains check below sees only this test's events.
		GameAnalyticsSDK.GameAnalytics.events.Clear();
		Statistik totals = PFGameHandler.instance.statistikObject;
		totals.totalEnemiesKilled = 32;
		Assert.False(BuildDeal().dealIndicator.activeSelf);

		totals.totalEnemiesKilled = 33;
		DealIndicator deal = BuildDeal();
		Assert.True(deal.dealIndicator.activeSelf);

		deal.DontShowAgain();
		Assert.False(deal.dealIndicator.activeSelf);
		Assert.Contains("design UI:DealWindow:DontShowAgain", GameAnalyticsSDK.GameAnalytics.events);
		// A freshly built indicator stays hidden, so the dismissal outlasts the component that
		// received it.
		Assert.False(BuildDeal().dealIndicator.activeSelf);
	}

	// one level played from the menu: the kills a level's enemies add, then back to the menu, whose unlock check runs
	private static void PlayLevelWithKills(int kills)
	{
		Game.SelectLevel();
		Game.StartLevel();
		EngineHost.StepSeconds(1f);
		PFGameHandler.instance.statistikObject.EnemiesKilled += kills;
		EngineHost.Step();
		// The true argument lets GetComponentInChildren find the ButtonHandler even on an inactive
		// child.
		Game.LevelCompletePanel().GetComponentInChildren<ButtonHandler>(true).closeLevel();
		EngineHost.Step();
		EngineHost.Build(() => new GameObject("UnlockInfo").AddComponent<CheckUnlockInfo>());
		EngineHost.Step();
	}

	private static StatsticsUIHandler BuildStatistics()
	{
		StatsticsUIHandler statistics = null;
		EngineHost.Build(() => {
			GameObject window = Prefabs.UIChild(GameObject.Find("LevelSelect"), "Statistics");
			// Deactivated first so that Unity calls the handler's Awake and OnEnable only at
			// activation, after all seven text fields are set.
			window.SetActive(false);
			statistics = window.AddComponent<StatsticsUIHandler>();
			statistics.enemiesKilled = Prefabs.TextChild(window, "Enemies");
			statistics.oilbarresDestroyed = Prefabs.TextChild(window, "OilBarrels");
			statistics.levelsCompleted = Prefabs.TextChild(window, "Levels");
			statistics.hostagesFreed = Prefabs.TextChild(window, "Hostages");
			statistics.generatorsDestroyed = Prefabs.TextChild(window, "Generators");
			statistics.damageTaken = Prefabs.TextChild(window, "Damage");
			statistics.totalPlaytime = Prefabs.TextChild(window, "Playtime");
		});
		statistics.gameObject.SetActive(true);
		return statistics;
	}

	private static DealIndicator BuildDeal()
	{
		DealIndicator deal = null;
		EngineHost.Build(() => {
			GameObject button = Prefabs.UIChild(GameObject.Find("LevelSelect"), "DealButton");
			deal = button.AddComponent<DealIndicator>();
			deal.dealIndicator = Prefabs.UIChild(button, "Badge");
		});
		// One frame is stepped so that any Start on the indicator runs before the badge is read.
		EngineHost.Step();
		return deal;
	}
}
