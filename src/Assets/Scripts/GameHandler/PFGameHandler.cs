using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Verwaltet das laufende Spiel: Leveltyp, aktuelles Level bzw. Arena, den Spieler, das Ingame-GUI und die Statistiken.
/// Liegt auf dem Objekt der Bootszene (mit dem PickupHandler) und bleibt über alle Szenen erhalten.
/// </summary>
public class PFGameHandler : MonoBehaviour
{
	public static PFGameHandler instance;

	public const string SCENE_MENU = "Menu";

	public enum LEVELTYPE
	{
		MENU,
		LEVEL,
		ARENA
	}

	public delegate void PlayerSpawnedDelegate(PFPlayerController p);
	public delegate void LevelCompletedDelegate();
	public delegate void ObjectiveCompletedDelegate(Objective obj);

	/// <summary>
	/// Wird ausgelöst, wenn der Spieler erstellt wurde (player, playerHP und playerMovementComponent sind gesetzt)
	/// </summary>
	public event PlayerSpawnedDelegate onPlayerSpawned;
	/// <summary>
	/// Wird ausgelöst, wenn das Mainobjective vom Level erfüllt ist
	/// </summary>
	public event LevelCompletedDelegate onLevelCompleted;
	public event ObjectiveCompletedDelegate onObjectiveCompleted;

	/// <summary>
	/// Prefab "GUIIngame" - wird bei jedem Levelstart erstellt
	/// </summary>
	[Header("Prefabs")]
	public GameObject guiIngamePrefab;

	[Header("Sounds")]
	public AudioSource mainSource;
	public AudioClip looseSound;

	[Header("Weltfarben")]
	public Color[] worldColors;
	public Color[] worldButtonColors;

	[Header("Aktuelles Spiel")]
	public LEVELTYPE levelType = LEVELTYPE.MENU;
	public LevelInfo currentLevel;
	public ArenaInfo currentArena;
	public int currentWorld;
	public GameObject currentSelectedCharacter;
	public float globalDifficulty = 1f;

	[Header("Ingame")]
	public PFPlayerController player;
	public Hitpoints playerHP;
	public PFCharacterMovement playerMovementComponent;
	public GameObject tmpGuiIngameObject;
	public CameraFollow cameraFollow;
	[HideInInspector]
	public UIAmmoHandler ammoHandler;
	[HideInInspector]
	public BreathBar playerBreathBar;
	[HideInInspector]
	public BossHPBar bossHPBar;
	[HideInInspector]
	public PickupHandler pickupHandler;

	public Statistik statistikObject = new Statistik();

	public float PLAYERDAMAGE_MULTIPLIER = 1f;
	public float PLAYERDAMAGE_MODIFIER = 0f;
	/// <summary>
	/// Zusätzliche Kameragröße (Sniper, Perk FARSIGHT)
	/// </summary>
	public float ZoomAmount;

	public bool powersaveMode
	{
		get
		{
			return SaveKeys.getOptionsPowersave();
		}
	}

	private bool levelRunning;
	private bool checkObjectives;
	private Camera ingameCamera;
	private float defaultCameraSize;

	void Awake()
	{
		if (instance && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		pickupHandler = GetComponent<PickupHandler>();
		globalDifficulty = Mathf.Max(1f, PFSaveData.instance.getValue<float>("globalDifficulty"));
		statistikObject.LoadStatisticValues();

		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	void Start()
	{
		// Optionen anwenden
		AudioListener.volume = SaveKeys.getOptionsSound() ? 0 : 1;
		if (mainSource)
		{
			if (SaveKeys.getOptionsMusic())
				mainSource.Stop();
			else if (!mainSource.isPlaying)
				mainSource.Play();
		}
	}

	// Der Save wird sonst nur beim Levelabschluss oder mit dem Zurück-Button geschrieben
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			PFSaveData.instance.writeDataToDisk();
		}
	}

	void OnApplicationQuit()
	{
		PFSaveData.instance.writeDataToDisk();
	}

	void Update()
	{
		if (!levelRunning || isInMenu())
			return;

		statistikObject.levelTimer += Time.deltaTime;

		// Mainobjective zuerst, die Sideobjectives brauchen dessen Status
		if (checkObjectives && isInLevel() && currentLevel)
		{
			currentLevel.mainObjective.checkCompletion();
			currentLevel.sideObjective1.checkCompletion();
			currentLevel.sideObjective2.checkCompletion();
		}
	}

	void LateUpdate()
	{
		if (ingameCamera)
		{
			ingameCamera.orthographicSize = defaultCameraSize + ZoomAmount;
		}
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		levelRunning = false;
		checkObjectives = false;

		if (scene.name == SCENE_MENU)
		{
			levelType = LEVELTYPE.MENU;
			// Levelflagge vom letzten Level (DontDestroyOnLoad) entfernen, wenn es ohne ButtonHandler.closeLevel verlassen wurde
			if (currentLevel)
			{
				Destroy(currentLevel.gameObject);
			}
			// Sterne der Weltkarte (schon gespeichert) an die Google Play Bestenliste
			PFPluginManager.instance.pluginGplay.CountStars();
			return;
		}

		if (currentLevel && scene.name == currentLevel.levelName)
		{
			levelType = LEVELTYPE.LEVEL;
		}
		else if (currentArena && scene.name == currentArena.arenaName)
		{
			levelType = LEVELTYPE.ARENA;
		}

		GameObject spawnPoint = GameObject.FindGameObjectWithTag("Respawn");
		if (spawnPoint || isInLevel() || isInArena())
		{
			startLevel(scene, spawnPoint);
		}
	}

	/// <summary>
	/// Levelstart: Werte zurücksetzen, Ingame-GUI und Spieler erstellen, Level initialisieren.
	/// Läuft nach Awake/OnEnable der Szenenobjekte und vor deren Start.
	/// </summary>
	private void startLevel(Scene scene, GameObject spawnPoint)
	{
		statistikObject.ResetLevelValues();
		PLAYERDAMAGE_MULTIPLIER = 1f;
		PLAYERDAMAGE_MODIFIER = 0f;
		ZoomAmount = 0f;
		PFInput.enabled = true;

		// Ziele zählen, bevor das GUI (SmallObjectiveInfos) sie anzeigt
		if (isInLevel() && currentLevel && scene.name == currentLevel.levelName)
		{
			currentLevel.OnLevelStart();
			checkObjectives = true;
		}

		// GUI vor dem Spieler erstellen, damit UIAmmoHandler.Start vor PFCharacterController.Start läuft
		if (guiIngamePrefab)
		{
			tmpGuiIngameObject = Instantiate(guiIngamePrefab);
		}

		if (currentSelectedCharacter)
		{
			Vector3 spawnPosition = spawnPoint ? spawnPoint.transform.position : Vector3.zero;
			GameObject playerObject = Instantiate(currentSelectedCharacter, spawnPosition, Quaternion.identity);
			player = playerObject.GetComponent<PFPlayerController>();
			playerHP = playerObject.GetComponent<Hitpoints>();
			playerMovementComponent = playerObject.GetComponent<PFCharacterMovement>();
		}

		ingameCamera = Camera.main;
		if (ingameCamera)
		{
			defaultCameraSize = ingameCamera.orthographicSize;
			cameraFollow = ingameCamera.GetComponent<CameraFollow>();
		}

		levelRunning = true;

		if (player && onPlayerSpawned != null)
		{
			onPlayerSpawned(player);
		}
	}

	public bool isInMenu()
	{
		return levelType == LEVELTYPE.MENU;
	}

	public bool isInLevel()
	{
		return levelType == LEVELTYPE.LEVEL;
	}

	public bool isInArena()
	{
		return levelType == LEVELTYPE.ARENA;
	}

	public void ObjectiveCompleted(Objective obj)
	{
		if (onObjectiveCompleted != null)
		{
			onObjectiveCompleted(obj);
		}
	}

	public void LevelCompleted()
	{
		levelRunning = false;
		statistikObject.totalLevelsCompleted++;
		if (onLevelCompleted != null)
		{
			onLevelCompleted();
		}
	}

	/// <summary>
	/// Zeigt die Bosslebensanzeige wieder an (Gegenstück zu BossHPBar.disableBar)
	/// </summary>
	public void enableBossBar()
	{
		bossHPBar.transform.parent.parent.gameObject.SetActive(true);
	}

	public Color getCurrentWorldColor(bool isButton)
	{
		Color[] colors = isButton ? worldButtonColors : worldColors;
		if (colors == null || currentWorld < 0 || currentWorld >= colors.Length)
		{
			return Color.white;
		}
		return colors[currentWorld];
	}

	public void PlayLooseSound()
	{
		if (mainSource && looseSound)
		{
			mainSource.PlayOneShot(looseSound);
		}
	}

	/// <summary>
	/// Schließt das Ingame-UI (Kind "IngameUI" vom GUI: Steuerung und Anzeigen), Animator und Menüs vom GUI bleiben
	/// </summary>
	public void closeIngameUI()
	{
		if (tmpGuiIngameObject)
		{
			Transform ingameUI = tmpGuiIngameObject.transform.Find("IngameUI");
			if (ingameUI)
			{
				ingameUI.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Schließt den Rest vom Ingame-GUI
	/// </summary>
	public void closeGuiRest()
	{
		if (tmpGuiIngameObject)
		{
			tmpGuiIngameObject.SetActive(false);
		}
	}
}
