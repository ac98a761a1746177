/*
 * Exercises the menu's online features: cloud save and load, Google Play sign-in, achievements and
 * leaderboards, in-app purchases, video ads and two web buttons. Each test boots the game, builds
 * a ButtonHandler with MenuUI.BuildButton and calls its handlers directly. Results are read from
 * the save data, the scores and achievements PlayGamesPlatform.Instance records, the GameAnalytics
 * events list, the popups in the scene and the URLs EngineHost records as opened.
 */
using System.Collections.Generic;
using System.IO;
using GameAnalyticsSDK;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// Issue 25: online services through their stand-ins.
public class OnlineServicesTests
{
	[Fact]
	public void CloudSaveThenChangedBalanceThenCloudLoadRestoresTheSavedBalance()
	{
		Game.Setup();
		Game.Boot();
		Assert.True(Social.localUser.authenticated);
		SaveKeys.addPixelCoins(50);
		AddLevelKills(12);
		ButtonHandler options = MenuUI.BuildButton();
		// Each cloud action needs two presses: the first only warns and the second acts.
		options.saveToCloud();
		options.saveToCloud();
		Assert.Contains("Game saved to the cloud!", PopupTexts());

		// After the save the balance drops from 50 to 20 and kills rise from 12 to 17. Loading
		// must bring back 50 and 12.
		SaveKeys.addPixelCoins(-30);
		AddLevelKills(5);
		options.loadFromCloud();
		options.loadFromCloud();
		// Two steps let the load finish, after which the menu's flag object is found again.
		EngineHost.Step(2);

		Assert.Equal(50, SaveKeys.getPixelCoins());
		Assert.Equal(12, PFGameHandler.instance.statistikObject.totalEnemiesKilled);
		Assert.NotNull(GameObject.Find(Scenes.FlagName));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void APlayedLevelsKillsAndStarsReachPlayGamesAndStayAfterTheReturnToTheMenu()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
		Assert.True(Game.PlayLevel());
		Game.CloseLevel();

		PlayGamesPlatform gplay = PlayGamesPlatform.Instance;
		// One played level with two enemies killed gives 2 steps of the killer achievement and 2
		// on the enemies leaderboard. The stars leaderboard holds 3.
		Assert.Equal(2, gplay.achievementSteps[PluginGplay.achievementKiller.id]);
		Assert.Equal(2L, gplay.scores[PluginGplay.leaderBoardEnemies]);
		Assert.Equal(3L, gplay.scores[PluginGplay.leaderboardStars]);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void FirstCloudPressOnlyWarnsAndSignedOutCloudAsksForSignIn()
	{
		Game.Setup();
		Game.Boot();
		SaveKeys.addPixelCoins(7);
		ButtonHandler options = MenuUI.BuildButton();
		options.saveToCloud();
		Assert.Contains("Press again to confirm save! WARNING: Overrides your last cloud save!", PopupTexts());
		// The first press writes no save file under SavedGames in the persistent data path.
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "SavedGames", GPG_CloudSaveSystem.saveName)));
		options.loadFromCloud();
		Assert.Contains("Press again to confirm load! WARNING: Overrides your current save!", PopupTexts());
		// The first load press leaves the 7 coins unchanged.
		Assert.Equal(7, SaveKeys.getPixelCoins());

		// Signing out here makes the next save press ask for sign-in instead of saving.
		options.loginOrOutGplay();
		options.saveToCloud();
		Assert.Contains("Please log in to Google Play first!", PopupTexts());
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "SavedGames", GPG_CloudSaveSystem.saveName)));
	}

	[Fact]
	public void SignInAndOutChangeTheUserAndLabelsAndReportsReachPlayGames()
	{
		Game.Setup();
		// the game keeps a reported unlock in a static for the run of the app
		PluginGplay.achievementKiller.unlocked = false;
		Game.Boot();
		ButtonsOptions labels = MenuUI.BuildOptions();
		ButtonHandler options = MenuUI.BuildButton();
		EngineHost.Step();
		Assert.Equal("Log out of Google Play", labels.textGooglePlay.text);

		options.loginOrOutGplay();
		Assert.False(Social.localUser.authenticated);
		// Signing out by hand sets the autologin-disabled flag.
		Assert.True(SaveKeys.getAutologinDisabled());
		EngineHost.StepSeconds(1f);
		// The label follows the sign-in state after a second, not immediately.
		Assert.Equal("Log in to Google Play", labels.textGooglePlay.text);
		PluginGplay.UpdateLeaderboard(PluginGplay.leaderBoardEnemies, 40);
		// A leaderboard update made while signed out records nothing.
		Assert.Empty(PlayGamesPlatform.Instance.scores);

		options.showAchievements();
		Assert.True(Social.localUser.authenticated);
		// Showing achievements signs the user back in and clears the autologin-disabled flag.
		Assert.False(SaveKeys.getAutologinDisabled());
		Assert.Equal(1, PlayGamesPlatform.Instance.achievementsUIShown);
		options.ShowHighscores();
		Assert.Equal(1, PlayGamesPlatform.Instance.leaderboardUIShown);
		PluginGplay.unlockAchievement(PluginGplay.achievementKiller);
		PluginGplay.UpdateLeaderboard(PluginGplay.leaderBoardEnemies, 40);
		Assert.Equal(100.0, PlayGamesPlatform.Instance.achievements[PluginGplay.achievementKiller.id]);
		Assert.Equal(40L, PlayGamesPlatform.Instance.scores[PluginGplay.leaderBoardEnemies]);
	}

	[Fact]
	public void BuyingPixelCoinsIsUnpaidGrantsNothingAndSaysSo()
	{
		Game.Setup();
		StandInStore.Reset();
		Game.Boot();
		GameAnalytics.events.Clear();
		ButtonHandler shop = MenuUI.BuildButton();

		// With the store reset, the purchase is declined: no coins are added and a popup names the
		// reason.
		shop.buyPixelcoins(PluginInAppPurchase.productPixelCoins100);
		Assert.Equal(0, SaveKeys.getPixelCoins());
		Assert.Contains("Purchase failed: PaymentDeclined", PopupTexts());
		// An id that is not among the offered products gets the not-available popup. Neither
		// failure sends an analytics event.
		shop.buyPixelcoins("1000pc");
		Assert.Contains("This offer is not available!", PopupTexts());
		Assert.Empty(GameAnalytics.events);

		// a purchase that the test's own call pays for
		StandInStore.PayNextPurchase(PluginInAppPurchase.productPixelCoins100);
		shop.buyPixelcoins(PluginInAppPurchase.productPixelCoins100);
		Assert.Equal(100, SaveKeys.getPixelCoins());
		// A paid purchase adds 100 coins and sends one business event and one resource event.
		Assert.Contains("business USD 0 Pixelcoins 100pc PixelcoinsShop", GameAnalytics.events);
		Assert.Contains("resource Source Pixelcoins 100 IAP 100pc", GameAnalytics.events);
		// Reloading the save from disk still shows 100 coins, so the purchase was written.
		PFSaveData.reload();
		Assert.Equal(100, SaveKeys.getPixelCoins());
	}

	[Fact]
	public void VideoButtonWithoutAnAdShowsItsPopupAndACompletedAdShortensTheWarehouseWait()
	{
		Game.Setup();
		Vungle.Reset();
		Game.Boot();
		GameAnalytics.events.Clear();
		ButtonHandler video = MenuUI.BuildButton();
		video.playVungleVid();
		Assert.Contains("Could not load an ad! Please try again later!", PopupTexts());

		WarehouseStartInfos warehouse = BuildWarehouseWindow();
		long started = PFSaveData.instance.getValue<long>("warehouseTime");
		Vungle.MakeAdAvailable();
		video.playVungleVid();
		// The warehouse start time moves back two hours in .NET ticks: 2 × 3600 s × 10,000,000
		// ticks per second = 72,000,000,000 ticks. The reduce count becomes 1.
		Assert.Equal(started - 2 * 3600 * 10000000L, PFSaveData.instance.getValue<long>("warehouseTime"));
		Assert.Equal(1, PFSaveData.instance.getValue<int>("warehouseReduces"));
		Assert.Equal(new List<string> { "design UI:Warehouse:Misc:WarehouseAdStarted", "design UI:Warehouse:Misc:WarehouseAdFinished" }, GameAnalytics.events);
		EngineHost.StepSeconds(1.1f);
		// The 12 h wait minus 2 h leaves 10 h, and the label may already read 09h:59m depending on
		// when it is computed.
		Assert.Matches("^Come back in: (10h:00m|09h:59m)", warehouse.buttonText.text);
		Assert.False(Vungle.isAdvertAvailable());
		// Reset again so that later tests start without an ad available.
		Vungle.Reset();
	}

	[Fact]
	public void FacebookAndStudioButtonsOpenTheirAddresses()
	{
		Game.Setup();
		Game.Boot();
		ButtonHandler button = MenuUI.BuildButton();
		button.OpenFB();
		button.openDVSite();
		// The list holds the opened pages in the order the buttons were pressed.
		Assert.Equal(new List<string> { "https://www.facebook.com/examplegamepage/", "http://www.telbezo.example" }, EngineHost.OpenedUrls);
	}

	// a level's kills added to the totals as leaving a level does
	private static void AddLevelKills(int kills)
	{
		// Adds the kills to the level counter, then folds the level values into the totals, which
		// is where totalEnemiesKilled is read.
		PFGameHandler.instance.statistikObject.EnemiesKilled += kills;
		PFGameHandler.instance.statistikObject.AddLevelValues();
	}

	private static List<string> PopupTexts()
	{
		List<string> texts = new List<string>();
		// Gathers the text of every Popup in the scene. The tests only check that one of them
		// holds the expected message.
		foreach (Popup popup in Object.FindObjectsOfType<Popup>())
		{
			texts.Add(popup.text.text);
		}
		return texts;
	}

	// the warehouse window: its start button applies the run's kit and starts the 12 h wait
	private static WarehouseStartInfos BuildWarehouseWindow()
	{
		WarehouseStartInfos warehouse = null;
		EngineHost.Build(() => {
			GameObject window = Prefabs.UIChild(GameObject.Find("LevelSelect"), "Warehouse");
			// The window is kept inactive while its fields are set, so its components do not start
			// with empty fields.
			window.SetActive(false);
			warehouse = window.AddComponent<WarehouseStartInfos>();
			warehouse.primaryWeapon = Prefabs.Rifle.GetComponent<Weapon>();
			warehouse.secondaryWeapon = Prefabs.Pistol.GetComponent<Weapon>();
			warehouse.item = Prefabs.Medipack.GetComponent<Item>();
			warehouse.thisButton = Prefabs.UIChild(window, "Enter").AddComponent<Button>();
			warehouse.buttonText = Prefabs.TextChild(window, "EnterText");
			warehouse.reduceTimeButton = Prefabs.UIChild(window, "ReduceTime");
		});
		// The start is applied before activation, so warehouseTime already holds a value when the
		// ad test reads it.
		warehouse.applyStartInfos();
		warehouse.gameObject.SetActive(true);
		return warehouse;
	}
}
