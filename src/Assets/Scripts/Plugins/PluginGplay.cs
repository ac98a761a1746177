/*
 * Wraps Google Play Games for achievements, leaderboards, sign-in and cloud saves through Unity's
 * Social API. Init must run first, since it activates PlayGamesPlatform as Social.Active, which
 * the other calls and the SignOut cast rely on. The static reporting helpers do nothing while the
 * local user is not authenticated. Sign-in outcomes are written to SaveKeys' autologin-disabled
 * flag, and cloud save calls are forwarded to the required GPG_CloudSaveSystem singleton.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

[RequireComponent(typeof(GPG_CloudSaveSystem))]
public class PluginGplay : MonoBehaviour
{
    public static AchievementInfo achievementKiller = new AchievementInfo("CgkIyoLUnIUGEAIQAQ");
    public static AchievementInfo achievementHitman = new AchievementInfo("CgkIyoLUnIUGEAIQAg");
    public static AchievementInfo achievementBloodbath = new AchievementInfo("CgkIyoLUnIUGEAIQAw");
    public static AchievementInfo achievementMassacre = new AchievementInfo("CgkIyoLUnIUGEAIQBA");

    public static AchievementInfo achievementPoorMan = new AchievementInfo("CgkIyoLUnIUGEAIQBQ");
    public static AchievementInfo achievementMiddleClass = new AchievementInfo("CgkIyoLUnIUGEAIQBg");
    public static AchievementInfo achievementEntrepreneur = new AchievementInfo("CgkIyoLUnIUGEAIQBw");

    public static AchievementInfo achievementWeaponNewbie = new AchievementInfo("CgkIyoLUnIUGEAIQCA");
    public static AchievementInfo achievementWeaponExpert = new AchievementInfo("CgkIyoLUnIUGEAIQCQ");
    public static AchievementInfo achievementWeaponGod = new AchievementInfo("CgkIyoLUnIUGEAIQCg");

    public static AchievementInfo achievementCrateDestroyer = new AchievementInfo("CgkIyoLUnIUGEAIQEQ");
    public static AchievementInfo achievementCrateGenocide = new AchievementInfo("CgkIyoLUnIUGEAIQEg");

    public static AchievementInfo achievementOilSpill = new AchievementInfo("CgkIyoLUnIUGEAIQEw");
    public static AchievementInfo achievementRefinery = new AchievementInfo("CgkIyoLUnIUGEAIQFA");
    public static AchievementInfo achievementOilRig = new AchievementInfo("CgkIyoLUnIUGEAIQFQ");



    /// <summary>
    /// Holds an achievement id and an in-memory unlocked flag. The flag starts false and is set in
    /// unlockAchievement's callback.
    /// </summary>
    public class AchievementInfo
    {
        public string id;
        public bool unlocked;

        public AchievementInfo(string id_)
        {
            id = id_;
        }
    }

    public static string leaderBoardEnemies = "CgkIyoLUnIUGEAIQCw";
    public static string leaderBoardCrates = "CgkIyoLUnIUGEAIQFg";
    public static string leaderBoardOilDrums = "CgkIyoLUnIUGEAIQDA";
    public static string leaderBoardGenerators = "CgkIyoLUnIUGEAIQDQ";
    public static string leaderBoardDamage = "CgkIyoLUnIUGEAIQDg";
    public static string leaderBoardHostage = "CgkIyoLUnIUGEAIQDw";
    public static string leaderBoardCash = "CgkIyoLUnIUGEAIQEA";
    public static string leaderboardStars = "CgkIyoLUnIUGEAIQGQ";
    public static string leaderBoardDesertArena = "CgkIyoLUnIUGEAIQFw";
    public static string leaderBoardPixelArena = "CgkIyoLUnIUGEAIQGA";

    /// <summary>
    /// Sums getStars() over every LevelInfo under each direct child of the level handler and
    /// reports the total to the stars leaderboard. The handler is found by a fixed scene path, so
    /// the world map hierarchy must match it. GetComponentsInChildren also includes a LevelInfo on
    /// the child itself.
    /// </summary>
    public void CountStars() {
        GameObject levelHandler = GameObject.Find("/Worldmap/ChooseLevel Canvas/LevelSelect/WorldMap/ScrollView/LevelHandler");
        List<LevelInfo> levelInfos = new List<LevelInfo>();

        foreach (Transform portal in levelHandler.transform)
        {
            levelInfos.AddRange(portal.transform.GetComponentsInChildren<LevelInfo>());
        }
        int starsCollected = 0;
        foreach (LevelInfo info in levelInfos)
        {
            starsCollected = starsCollected + info.getStars();
        }
        UpdateLeaderboard(PluginGplay.leaderboardStars, starsCollected);
    }

    /*Helper Methods*/
    public static void unlockAchievement(AchievementInfo achievement)
    {
        // Already-unlocked achievements are skipped. The flag takes the callback's success value,
        // so a failed report leaves it false and a later call retries.
        if (!achievement.unlocked)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress(achievement.id, 100.0, (bool success) =>
                    {
                        achievement.unlocked = success;
                    });
            }
        }
    }

    /// <summary>
    /// Increments through PlayGamesPlatform directly. It neither checks nor updates the unlocked
    /// flag, and the callback ignores the result.
    /// </summary>
    public static void incrementAchievement(AchievementInfo achievement, int value)
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(
                 achievement.id, value, (bool success) =>
            {
            });
        }

    }

    /// <summary>
    /// Does nothing while signed out, and the callback discards the result.
    /// </summary>
    public static void UpdateLeaderboard(string board, int value)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(value, board, (bool success) =>
            {
            });
        }
    }

    /*Main*/
    public void Init()
    {
        // Enabling saved games here is what the cloud save calls below depend on. Activate then
        // makes Play Games the Social.Active platform.
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.
            Builder().EnableSavedGames().Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
    }

    public void ShowSelectUI()
    {
        GPG_CloudSaveSystem.Instance.showUI();
    }
    public void SaveToCloud()
    {
        GPG_CloudSaveSystem.Instance.SaveToCloud();
    }
    public void ReadFromCloud()
    {
        GPG_CloudSaveSystem.Instance.LoadFromCloud();
    }

    //Login
    public void Login()
    {
        // A failed sign-in sets autologin-disabled to true and a successful one clears it. A user
        // who is already signed in triggers nothing.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (!success)
                {
                    SaveKeys.setAutologinDisabled(true);
                    return;
                }
                SaveKeys.setAutologinDisabled(false);
            });

        }
    }

    //Logout
    public void Logout()
    {
        // The cast relies on Init having activated PlayGamesPlatform. Signing out also disables
        // autologin.
        if (Social.localUser.authenticated)
        {
            (Social.Active as PlayGamesPlatform).SignOut();
            SaveKeys.setAutologinDisabled(true);
        }
    }

    //ShowAchievements
    public void ShowAchievements()
    {
        // When signed out, the UI opens only after a successful sign-in, and the autologin flag is
        // updated as in Login.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowAchievementsUI();
                    SaveKeys.setAutologinDisabled(false);
                    return;
                }

                SaveKeys.setAutologinDisabled(true);

            });

        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }

    //Show Leaderboard
    public void ShowLeaderboard()
    {
        // Same flow as ShowAchievements, but for the leaderboard UI.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                    SaveKeys.setAutologinDisabled(false);
                    return;
                }

                SaveKeys.setAutologinDisabled(true);

            });

        }
        else
        {
            Social.ShowLeaderboardUI();

        }
    }


}
