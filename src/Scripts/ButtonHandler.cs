/*
 * Holds the public handlers that menu and in-game buttons call. They load scenes for levels,
 * arenas, the warehouse and the menu, toggle saved options, send analytics events, and call
 * plugins for leaderboards, purchases, ads and cloud saves. Most handlers read or write shared
 * state on the PFGameHandler singleton (currentWorld, currentLevel, levelType, the in-game GUI
 * object), which is how a choice made on one button reaches the scene loaded next. Awake hooks a
 * click sound onto the attached Button. Cloud load and save need two taps, and their counters are
 * reset whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Random = UnityEngine.Random;

public class ButtonHandler : MonoBehaviour {
    /// <summary>
    /// Played on every click of the attached Button. When it is left unassigned in the inspector,
    /// Awake loads it from Resources.
    /// </summary>
    public AudioClip clip;
    Button thisButton;

    /// <summary>
    /// The listener is added only when this object has a Button. Without one, no click sound is
    /// wired, but the public handlers still work.
    /// </summary>
    public void Awake() {
        thisButton = GetComponent<Button>();
        if (clip == null)
            clip = Resources.Load("Sounds/Menu/click") as AudioClip;

        if (thisButton)
            thisButton.onClick.AddListener(PlaySound);
    }

    public void showAchievements() {
        PFPluginManager.instance.pluginGplay.ShowAchievements();
    }

    public void ShowHighscores() {
        PFPluginManager.instance.pluginGplay.ShowLeaderboard();
    }

    public void OpenFB() {
        PFPluginManager.instance.pluginFacebook.OpenPage();
    }

    public void buyPixelcoins(string s) {
        PFPluginManager.instance.GetComponent<PluginInAppPurchase>().BuyConsumable(s);
    }

    public void setCurrentWorldColor(int id) {
        // Only stores the id as the current world. Later handlers and scenes read it from
        // PFGameHandler.
        PFGameHandler.instance.currentWorld = id;
    }

    public void lockPauseButton() {
        // The in-game GUI object may not exist, for example outside a level. In that case the call
        // does nothing.
        if (PFGameHandler.instance.tmpGuiIngameObject) {
            PFGameHandler.instance.tmpGuiIngameObject.GetComponent<IngameUIHandler>().LockPause();
        }
    }

    public void unlockPauseButton() {
        if (PFGameHandler.instance.tmpGuiIngameObject) {
            PFGameHandler.instance.tmpGuiIngameObject.GetComponent<IngameUIHandler>().UnlockPause();
        }
    }

    public void playVungleVid() {
        // Availability is checked first. When no ad is ready, a two-second popup replaces the ad
        // and no analytics event is sent.
        if (Vungle.isAdvertAvailable()) {
            PluginAnalytics.WareHouseAdStarted();
            Vungle.playAd(false, string.Empty, 6);
        } else {
            MainUIHandler.instance.showPopup(2f, "Could not load an ad! Please try again later!");
        }
    }

    void PlaySound() {
        // PlayOneShot on the shared main source layers the click over whatever that source is
        // already playing instead of replacing it.
        PFGameHandler.instance.mainSource.PlayOneShot(clip);
    }

    public void setLevelHighlighted() {
        // Reloads the saved loadout before pushing this object's LevelInfo to the level info
        // panel, so the panel shows the current saved state.
        LoadoutInfos.instance.LoadLoadout();
        LevelHandler.instance.levelInfoHandler.updateLevelInfos(GetComponent<LevelInfo>());
    }

    public void loginOrOutGplay() {
        // Chooses logout or login from the platform's current authentication state, so one button
        // serves both.
        if (Social.localUser.authenticated) {
            PFPluginManager.instance.pluginGplay.Logout();
        } else {
            PFPluginManager.instance.pluginGplay.Login();
        }
    }

    public void ButtonGetPixelcoinsClicked()
    {
        PluginAnalytics.PixelCoinsWindowOpened();

    }

    public void ArenaShopEntered()
    {
        PluginAnalytics.ArenaShopEntered();
    
    }

    public void ButtonEnterWarehouseShopClicked()
    {
        PluginAnalytics.WarehouseShopEntered();
    }

    public void WareHouseWindowEnter(bool indicator)
    {
        // The flag only selects which of two analytics events is sent.
        if(indicator) 
        PluginAnalytics.WareHouseWindowOpenedIndicator();
        else
        PluginAnalytics.WareHouseWindowOpened();
    }

    public void DesertArenaWindowEntered()
    {
        PluginAnalytics.DesertArenaWindowOpened();
    }

    public void PixelArenaWindowEntered()
    {
        PluginAnalytics.PixelArenaWindowOpened();
    }



    public void ButtonHardModeClicked()
    {
        PluginAnalytics.HardmodeWindowOpened();
    }

    public void setArenaHightlighted(int worldID) {
        // Same flow as setLevelHighlighted. It also records worldID as the current world before
        // the arena panel is updated.
        LoadoutInfos.instance.LoadLoadout();
        PFGameHandler.instance.currentWorld = worldID;
        LevelHandler.instance.arenaInfoHandler.updateArenaInfos(GetComponent<ArenaInfo>());
    }

    public void unhighlightArena() {
        // Removes the ArenaInfo on the PFGameHandler object, not on this button. Destroy takes
        // effect at the end of the frame.
        Destroy(PFGameHandler.instance.GetComponent<ArenaInfo>());
    }

    public void unhighlightLevel() {
        Destroy(PFGameHandler.instance.GetComponent<LevelInfo>());
    }

    public void triggerAnimation(string anim) {
        GetComponent<AnimatorReference>().triggerAnimator(anim);
    }

    public void startLevelFromLoadout(GameObject playLevelText) {
        // The active state of the passed text object gates the load. When the text is hidden, the
        // click does nothing.
        if (playLevelText.activeSelf) {
            SceneManager.LoadScene(PFGameHandler.instance.currentLevel.levelName);
            // SceneManager.LoadScene finishes on the next frame, so levelType is already set when
            // the new scene starts.
            PFGameHandler.instance.levelType = PFGameHandler.LEVELTYPE.LEVEL;
        }
    }

    public void startLevel() {
        if (PFGameHandler.instance.currentLevel) {
            // DontDestroyOnLoad only works on root objects. Detaching the level object first lets
            // it survive the scene change until closeLevel destroys it.
            PFGameHandler.instance.currentLevel.gameObject.transform.SetParent(null);
            DontDestroyOnLoad(PFGameHandler.instance.currentLevel.gameObject);
        }
        SceneManager.LoadScene(PFGameHandler.instance.currentLevel.levelName);
        PFGameHandler.instance.levelType = PFGameHandler.LEVELTYPE.LEVEL;
        PluginAnalytics.StartLevel(PFGameHandler.instance.currentLevel.ID);
        PluginAnalytics.Loadout();
    }

    public void setTutorialCompleted() {
        // Stores the "firstTimeOpen" save value as true.
        PFSaveData.instance.saveValue("firstTimeOpen", true);
    }

    public void reloadMenu() {
        SceneManager.LoadScene("Menu");
    }

    public void startArena() {
        SceneManager.LoadScene(PFGameHandler.instance.currentArena.arenaName);
        PFGameHandler.instance.levelType = PFGameHandler.LEVELTYPE.ARENA;
        
    }

    public void LoadLoadout() {
        LoadoutInfos.instance.LoadLoadout();
    }

    public void SaveLoadout() {
        LoadoutInfos.instance.SaveLoadout();
    }

    public void openDVSite() {
        Application.OpenURL("http://www.telbezo.example");
    }

    public void toggleSound(Text text) {
        // The label and the volume follow the value read before the flip. For example, stored true
        // becomes false, the label reads "Sound: On" and the volume stays 1.
        bool state = SaveKeys.getOptionsSound();
        SaveKeys.setOptionsSound(!state);
        text.text = "Sound: " + (state ? "On" : "Off");
        AudioListener.volume = state ? 1 : 0;
    }

    public void togglePowersaveMode(Text text) {
        bool state = SaveKeys.getOptionsPowersave();
        SaveKeys.setOptionsPowersave(!state);
        // The label also follows the pre-flip value: stored true gives "Powersave mode: Off".
        text.text = "Powersave mode: " + (state ? "Off" : "On");
    }

    public void toggleMusic(Text text) {
        bool state = SaveKeys.getOptionsMusic();
        SaveKeys.setOptionsMusic(!state);

        // Also branches on the pre-flip value: stored false is saved as true, the main source
        // stops and the label reads "Music: Off".
        if (!state)
            PFGameHandler.instance.mainSource.Stop();
        else
            PFGameHandler.instance.mainSource.Play();

        text.text = "Music: " + (state ? "On" : "Off");
    }

    public void closeLevel() {
        // Arenas have their own exit path, so closing from an arena goes through closeArena.
        if (PFGameHandler.instance.isInArena()) {
            closeArena();
            return;
        }

        PFGameHandler.instance.pickupHandler.ClearPickups();
        PFGameHandler.instance.levelType = PFGameHandler.LEVELTYPE.MENU;
        PFGameHandler.instance.statistikObject.AddLevelValues();
        if (PFGameHandler.instance.currentLevel)
            Destroy(PFGameHandler.instance.currentLevel.gameObject);
        SceneManager.LoadScene("Menu");
    }

    public void closeArena() {
        PFPlayerController player = PFGameHandler.instance.player;
        // While the player still has hitpoints, the exit goes through the death flow. The in-game
        // GUI is shown, the continue animation plays and the player is killed, and the menu is not
        // loaded.
        if (player && player.GetComponent<Hitpoints>() && player.GetComponent<Hitpoints>().hitpoints > 0) {
            enableIngameGui();
            triggerAnimation("TriggerContinue");
            player.GetComponent<Death>().Kill();
            return;
        }

        Destroy(PFGameHandler.instance.gameObject.GetComponent<ArenaInfo>());
        PFGameHandler.instance.pickupHandler.ClearPickups();
        PFGameHandler.instance.levelType = PFGameHandler.LEVELTYPE.MENU;
        PFGameHandler.instance.statistikObject.AddLevelValues();
        SceneManager.LoadScene("Menu");
    }

    public void disableObject(GameObject obj) {
        obj.SetActive(false);
    }

    public void enableObject(GameObject obj) {
        obj.SetActive(true);
    }

    public void openWarehouse() {
        PluginAnalytics.WareHouseStarted();
        SceneManager.LoadScene("Warehouse");
    }

    public void OnWarehouseQuit() {
        PluginAnalytics.CompleteWarehouse(WarehouseHandler.instance.collectedCash, WarehouseHandler.instance.collectedPixelCoins);
    }

    public void ButtonKeyShopClicked() {
        PluginAnalytics.KeyShopOpened();
    }

    public void disableIngameGui() {
        if (PFGameHandler.instance.tmpGuiIngameObject) {
            PFGameHandler.instance.tmpGuiIngameObject.gameObject.SetActive(false);
        }
    }

    public void enableIngameGui() {
        if (PFGameHandler.instance.tmpGuiIngameObject) {
            PFGameHandler.instance.tmpGuiIngameObject.gameObject.SetActive(true);
        }
    }

    public void changeTimescale(float value) {
        // Sets Unity's global time scale: 0 freezes time-scaled updates and waits, 1 runs them at
        // normal speed.
        Time.timeScale = value;
    }

    public void restartLevel() {
        // Death particles are switched off and every SpawnOnDestroy component is destroyed, so
        // those components are gone before the reload tears the scene down.
        SpawnParticleOnDestroy.shouldSpawnParticlesOnDeath = false;
        UnityEngine.Object[] objs = FindObjectsOfType(typeof(SpawnOnDestroy));
        foreach (SpawnOnDestroy obj in objs) {
            Destroy(obj);
        }
        PFGameHandler.instance.pickupHandler.ClearPickups();
        PFGameHandler.instance.statistikObject.AddLevelValues();
        SceneManager.LoadScene(PFGameHandler.instance.currentLevel.levelName);
        PFGameHandler.instance.levelType = PFGameHandler.LEVELTYPE.LEVEL;
        PluginAnalytics.StartLevel(PFGameHandler.instance.currentLevel.ID);
        PluginAnalytics.Loadout();
    }

    public void QuitLevel()
    {
        // A failure is reported only while in a level and when currentWorld is not 2.
        if (PFGameHandler.instance.isInLevel() && PFGameHandler.instance.currentWorld != 2)
            PluginAnalytics.FailLevel(PFGameHandler.instance.currentLevel.ID);
    }

    void OnEnable() {
        // Resets both confirmations, so a first tap from an earlier showing of this UI never
        // counts as the confirming tap.
        loadTap = 0;
        saveTap = 0;
    }

    /// <summary>
    /// 0 means waiting for the first tap and 1 means waiting for the confirming tap. There is no
    /// timeout, so an armed confirmation stays armed until it is used or the object is re-enabled.
    /// </summary>
    private int loadTap = 0;
    public void loadFromCloud() {
        if (loadTap == 0) {
            MainUIHandler.instance.showPopup(2f, "Press again to confirm load! WARNING: Overrides your current save!");
            loadTap = 1;
        } else if (loadTap == 1) {
            PFPluginManager.instance.pluginGplay.ReadFromCloud();
            loadTap = 0;
        }
    }

    private int saveTap = 0;
    public void saveToCloud() {
        if (saveTap == 0) {
            MainUIHandler.instance.showPopup(2f, "Press again to confirm save! WARNING: Overrides your last cloud save!");
            saveTap = 1;
        } else if (saveTap == 1) {
            // The counter is reset before the save call, so the next save again needs two taps.
            saveTap = 0;
            PFPluginManager.instance.pluginGplay.SaveToCloud();
        }
    }
}
