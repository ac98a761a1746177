/*
 * Represents one level on the world map and its three objectives. On enable it subscribes to level
 * completion, takes the Objective components on the same object, and repaints its map marker from
 * saved stars. OnLevelStart counts tagged scene objects, raises enemy health by difficulty and
 * resets the objectives. On completion it saves one star per completed objective, but only if this
 * beats the stored count, and it writes an optional unlock flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelInfo : MonoBehaviour
{
    public const string PREFIX_LEVEL = "lvl";

    [Header("ID Stuff")]
    public int ID;
    public int requiredID;
    public string levelName;
    [Header("Level Display Name Ingame")]
    public string ingameLevelName;
    [Header("Level Information")]
    public bool unlocked;
    [HideInInspector]
    public int stars;
    [HideInInspector]
    public int enemies;
    [HideInInspector]
    public int oilBarrels;
    [HideInInspector]
    public int hostages;
    [HideInInspector]
    public int generators;
    [HideInInspector]
    public int hidden;
    [HideInInspector]
    public int bosses;
    [HideInInspector]
    public int crates;
    public bool hasWater;

    public int worldID;

    [Header("Objectives")]
    public Objective mainObjective;
    public Objective sideObjective1;
    public Objective sideObjective2;

    [Header("Savestring Unlock")]
    public string saveStringUnlock;

    public Sprite spriteFromUnlock;

    private void OnEnable()
    {
        PFGameHandler.instance.onLevelCompleted += this.OnLevelComplete;

        // Component order sets the roles: the first Objective is the main objective, and the
        // second and third are side objectives.
        Objective[] objectiveArr = GetComponents<Objective>();
        if (objectiveArr.Length > 0)
        {
            this.mainObjective = objectiveArr[0];
            this.sideObjective1 = objectiveArr[1];
            this.sideObjective2 = objectiveArr[2];
        }

        this.loadLevelInfos();
    }

    private void OnDisable()
    {
        PFGameHandler.instance.onLevelCompleted -= this.OnLevelComplete;
    }

	/// <summary>
	/// Laden der letztzen Leveldaten aus dem Save heraus (und dem ReferenzLevelScript)
	/// </summary>
	public void loadLevelInfos()
	{

		// The child layout is assumed to be the path at child 0 and the level image at child 1,
		// with the star row beneath the image.
		if(Application.isPlaying && PFGameHandler.instance && !PFGameHandler.instance.isInLevel() && transform.childCount >= 2) // nicht in editor von leveldesignern
        {
		    //setze alle Sternebilder im LevelInfoMenu
		    if(transform.childCount >= 2 && transform.GetChild(1).GetChild(0))
		    {
				// The star row is filled from the saved star count for this level.
				transform.GetChild(1).GetChild(0).GetComponent<FlagStarApply>().applyStarImages(getStars());
		    }

        	//setze die Unlocked Variable vom LevelInfo anhand des vortleztzen Levels
        	if (requiredID != -1 && LevelHandler.instance.getLevelByID(requiredID) != null)
        	{
        	    // A requiredID of -1, or one that LevelHandler cannot find, leaves the serialized
        	    // unlocked value as it is.
        	    unlocked = LevelHandler.instance.getLevelByID(requiredID).getStars() > 0;
        	}
		
        	//setze die Wege auf Grün und die Level je nach Status
        	PathToLevels path = transform.GetChild(0).GetComponent<PathToLevels>();
        	Image levelImage = transform.GetChild(1).GetComponent<Image>();
			// Green means finished, yellow means unlocked but not yet finished, and red means
			// locked. The button stays interactable in all three cases.
			if (unlocked && getStars() > 0)
			{
				path.activatePath();
				levelImage.color = Color.green;
				transform.GetComponent<Button>().interactable = true;
			}else if (unlocked)
			{
				// Colours the path red first, then colours the level image yellow.
				path.setCurrentLevelUnfinished();
				levelImage.color = Color.yellow;
				transform.GetComponent<Button>().interactable = true;
			}else
			{
				path.deactivatePath();
				levelImage.color = Color.red;
				transform.GetComponent<Button>().interactable = true;
			}

            // Stern im Level anzeigen, wenn das Level freigeschaltet ist
			transform.GetChild(1).GetChild(0).gameObject.SetActive(unlocked);
		}
    }

    public int getStars()
    {
        // The save key is "lvl" plus levelName plus "_stars". For example, levelName "Jungle"
        // reads "lvlJungle_stars". The same key is written on completion.
        return PFSaveData.instance.getValue<int>(this.getLevelIdentifier() + "_stars");
    }

    private string getLevelIdentifier()
    {
        return PREFIX_LEVEL + this.levelName;
    }

	public void OnLevelStart()
	{
		// Only active objects with each tag are counted at the moment the level starts.
		this.enemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
		this.oilBarrels = GameObject.FindGameObjectsWithTag("OilBarrel").Length;
		this.generators = GameObject.FindGameObjectsWithTag("Generator").Length;
		this.hostages = GameObject.FindGameObjectsWithTag("Hostage").Length;
        this.bosses = GameObject.FindGameObjectsWithTag("Boss").Length;
        // Set to true when at least one Water-tagged object is active.
        this.hasWater = GameObject.FindGameObjectsWithTag("Water").Length >= 1;
        this.crates = GameObject.FindGameObjectsWithTag("Crate").Length;
        this.hidden = GameObject.FindGameObjectsWithTag("Hidden").Length;

        // Every Enemy-tagged object must carry a Hitpoints component.
        this.applyDifficultySettings();

		// Restores each objective's completion state to its configured starting value for the new
		// run.
		this.mainObjective.complete = this.mainObjective.defaultStartState; 
		this.sideObjective1.complete = this.sideObjective1.defaultStartState; 
		this.sideObjective2.complete = this.sideObjective2.defaultStartState;
	}

	private void applyDifficultySettings()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

		foreach (GameObject enemy in enemies)
		{
			Hitpoints hp = enemy.GetComponent<Hitpoints>();

			// Adds 6 × (difficulty − 1) to both maximum and current hitpoints. Difficulty 1 adds
			// 0, 2 adds 6, and 0.5 subtracts 3.
			hp.maxHitpoints += 6f * PFGameHandler.instance.globalDifficulty - 6f;
			hp.hitpoints += 6f * PFGameHandler.instance.globalDifficulty - 6f;
		}
	}

    public void OnLevelComplete()
    {
        // The coroutine counts stars one frame later, after this frame's other handlers have run.
        // The disk write below therefore happens before the star save, which writes to disk again
        // itself.
        StartCoroutine(saveLevelInfos());
        // The unlock flag is only saved when the level defines a non-empty key.
        if (this.saveStringUnlock != null && this.saveStringUnlock != string.Empty)
        {
            PFSaveData.instance.saveValue<bool>(this.saveStringUnlock, true);
        }
        PFSaveData.instance.writeDataToDisk();
    }

    private IEnumerator saveLevelInfos()
    {
        // Waits one frame before reading the objective states.
        yield return 0;
        // Each completed objective adds one star, giving 0 to 3. For example, main objective plus
        // one side objective gives 2.
        int tmpStars = System.Convert.ToInt32(this.sideObjective1.complete) + System.Convert.ToInt32(this.sideObjective2.complete) + System.Convert.ToInt32(this.mainObjective.complete);
        // nur speichern, wenn vorher weniger sterne vorher erreicht worden sind
        if (tmpStars > this.getStars())
        {
            // Uses the same key that getStars reads, so the map marker and star totals pick up the
            // new value.
            PFSaveData.instance.saveValue<int>(this.getLevelIdentifier() + "_stars", tmpStars);
            PFSaveData.instance.writeDataToDisk();
        }
    }
}
