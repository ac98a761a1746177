using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Beinhaltet die Animationen der GUI und ist das Managementscript vom Pausemenu.
/// </summary>
public class IngameUIHandler : MonoBehaviour
{
    /// <summary>
    /// public Animator
    /// </summary>
    public Animator ingameAnimator;
    /// <summary>
    /// Bezug zum PickupText - Titel
    /// </summary>
    public Text textPickupTitle;
    /// <summary>
    /// Bezug zum PickupText - Beschreibung
    /// </summary>
    public Text textPickupDesc;
    /// <summary>
    /// Bezug zum Text, wenn ein Sideobjective zuende ist
    /// </summary>
    public Text textSideObjective;

    /// <summary>
    /// Bezug zum ArenaCompletedGUI Scripts - wird genutzt, um die Infos der Arena auf den GUIs zu aktualiseren.
    /// </summary>
    public ArenaCompletedGUI arenaGUIScript;
    /// <summary>
    /// Bezug zum Arenacanvas - Arenainfos im Pausemenu
    /// </summary>
    public GameObject arenaCanvas;
    /// <summary>
    /// Bezug zum Objectivecanvas im Pausemenu - Objectivesinfos im Pausemenu
    /// </summary>
    public GameObject pauseGUIObjectives;

    /// <summary>
    /// Subscribes to game handler events while enabled. OnDisable removes the same handlers, so
    /// both lists must be kept in step or a disabled UI keeps receiving callbacks.
    /// </summary>
    private void OnEnable()
    {
        // Referenzen setzen
        PFGameHandler.instance.pickupHandler.onPickupTaken += this.onPickupTaken;
        PFGameHandler.instance.onObjectiveCompleted += this.onObjectiveCompleted;
        PFGameHandler.instance.onPlayerSpawned += this.onPlayerSpawned;
        // The player may not exist yet. In that case onPlayerSpawned does the registration once a
        // player appears.
        this.tryDeathRegister();
        // The pause menu shows arena info only in an arena and objective info only in a level.
        this.arenaCanvas.SetActive(PFGameHandler.instance.isInArena());
        this.pauseGUIObjectives.SetActive(PFGameHandler.instance.isInLevel());
        this.adjustPauseGUIBasedOnObjectiveShow();
    }

    private void adjustPauseGUIBasedOnObjectiveShow()
    {
        if (!PFGameHandler.instance.isInLevel())
        {
            // Pausemenu anpassen, wenn die Objectives nicht angezeigt werden
            RectTransform objectiveRT = pauseGUIObjectives.transform.parent.GetComponent<RectTransform>();
            // Outside a level the objective panel is hidden, so its parent is resized to close the
            // gap. Only the vertical offsets change and x is kept.
            objectiveRT.offsetMax = new Vector2(objectiveRT.offsetMax.x, -53.5f);
            objectiveRT.offsetMin = new Vector2(objectiveRT.offsetMin.x, 39.1f);
        }
    }

    /// <summary>
    /// Setzt die Arenainfos im Ende-GUI vom Ingame-UI.
    /// </summary>
    private void applyArenaGUIComplete()
    {
        this.arenaGUIScript.applyCompleteInfos();
    }

    /// <summary>
    /// Überprüft, ob ein player auf der map ist und meldet sich am delegate des "playerdead" an.
    /// </summary>
    private void tryDeathRegister()
    {
        if (PFGameHandler.instance.player)
        {
            PFGameHandler.instance.player.GetComponent<Death>().DeathEvent += this.onPlayerDeath;
        }
    }

    /// <summary>
    /// Methode setzt die Animatorvariable LockPause auf true -> Buttons zum Pausieren werden deaktiviert
    /// </summary>
    public void LockPause()
    {
        this.ingameAnimator.SetBool("LockPause", true);
    }

    /// <summary>
    /// Methode setzt die Animatorvariable LockPause zurück auf false -> Buttons zum Pausieren können wieder gedrückt werden
    /// </summary>
    public void UnlockPause()
    {
        this.ingameAnimator.SetBool("LockPause", false);
    }

    /// <summary>
    /// A newly spawned player brings its own Death component, so the handler must be attached to it
    /// again.
    /// </summary>
    private void onPlayerSpawned(PFPlayerController p)
    {
        tryDeathRegister();
    }

    private void OnDisable()
    {
        PFGameHandler.instance.pickupHandler.onPickupTaken -= this.onPickupTaken;
        PFGameHandler.instance.onObjectiveCompleted -= this.onObjectiveCompleted;
        PFGameHandler.instance.onPlayerSpawned -= this.onPlayerSpawned;
        this.unregisterDeath();
    }

    private void unregisterDeath()
    {
        if (PFGameHandler.instance.player)
        {
            PFGameHandler.instance.player.GetComponent<Death>().DeathEvent -= this.onPlayerDeath;
        }
    }

    private void onPlayerDeath(object source, DeathEventArgs killer)
    {
        // Unregisters first so that a later death event of the same player does not run this
        // handler a second time.
        this.unregisterDeath();
        // Level deaths are reported as a failed level and use a different trigger than arena
        // deaths. In any other mode no trigger is set, but the steps below still run.
        if (PFGameHandler.instance.isInLevel())
        {
            PluginAnalytics.FailLevel(PFGameHandler.instance.currentLevel.ID);
			this.ingameAnimator.SetTrigger("TriggerDeath");
        }else if (PFGameHandler.instance.isInArena())
        {
			this.ingameAnimator.SetTrigger("TriggerDeathArena");
        }
        
        SpawnParticleOnDestroy.shouldSpawnParticlesOnDeath = false;
        PFInput.enabled = false;
        PFGameHandler.instance.PlayLooseSound();
        PFGameHandler.instance.closeIngameUI();
    }

    private void onPickupTaken(PickupBase pickup)
    {
        this.ingameAnimator.SetTrigger("TriggerPickup");
        this.textPickupTitle.text = pickup.getDisplayName();
        this.textPickupDesc.text = pickup.getDescription();

    }

    /// <summary>
    /// Arena objectives show nothing. The main objective plays the completion animation, and any
    /// other objective shows its name as a side objective.
    /// </summary>
    private void onObjectiveCompleted(Objective obj)
    {
        if (PFGameHandler.instance.isInArena())
        {
            return;
        }
        if (obj == PFGameHandler.instance.currentLevel.mainObjective)
        {
            this.ingameAnimator.SetTrigger("TriggerComplete");
        }
        else
        {
            this.ingameAnimator.SetTrigger("TriggerSideObjective");
            this.textSideObjective.text = obj.getDisplayName();
        }
    }

    void closeLevel()
    {
        // Pickups are cleared and the level type is reset before the menu scene is loaded.
        PFGameHandler.instance.pickupHandler.ClearPickups();
        PFGameHandler.instance.levelType = PFGameHandler.LEVELTYPE.MENU;
        PFGameHandler.instance.statistikObject.AddLevelValues();
        SceneManager.LoadScene("Menu");
    }

    void setLevelComplete()
    {
        PFGameHandler.instance.levelType = PFGameHandler.LEVELTYPE.MENU;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // On resume, the pause menu opens only if time is still running, so a game already stopped
        // with timeScale 0 is not paused twice.
        if (!pauseStatus && Time.timeScale > 0)
        {
            this.ingameAnimator.SetTrigger("TriggerPause");
            if (PFGameHandler.instance.tmpGuiIngameObject)
            {
                PFGameHandler.instance.tmpGuiIngameObject.gameObject.SetActive(false);
            }
        }
    }

    private void setTimescale(float scale)
    {
        Time.timeScale = scale;
    }
}
