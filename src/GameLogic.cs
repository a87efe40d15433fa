using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the game together and sets it going, kept across scene loads: OnInitGame once, OnInitLevel
/// after every scene load, OnStartLevel at StartLevel; the scene's own managers are looked up anew.
/// </summary>
public class GameLogic : Singleton<GameLogic>
{
    public delegate void EventHandler();
    public event EventHandler onLevelStartedEvent;
    public event EventHandler winGameEvent;

    public AchievementManager achievementManager;
    public Money moneyManager;
    public ZOffsetManager zOffsetManager;
    public CameraManager cameraManager;
    public CoffeeManager coffeManager;
    public StarManager starManager;
    public PauseManager pauseManager;
    public LevelAudioManager levelAudioManager;
    public TowerManager towerManager;
    public PowerupManager powerupManager;

    [HideInInspector]
    public WaveManager waveManager;
    [HideInInspector]
    public CollectableSpawner coffeSpawner;
    [HideInInspector]
    public LooseGame looseGame;
    [HideInInspector]
    public TileManager tileManager;
    [HideInInspector]
    public ProgressTool progressTool;
    [HideInInspector]
    public Pausable pausable;

    public ProfileManager profileManager;
    public TextManager textManager = new TextManager();
    public RecordManager recordManager = new RecordManager();

    public GlobalDescriptor globalDescriptor = new GlobalDescriptor();
    /// <summary>
    /// One entry per level scene, found by levelID.
    /// </summary>
    public LevelEntry[] levels;
    public TowerDatabase towerDatabase;
    public TowerDatabase towerDescriptorDatabase;
    public PowerupDatabase powerupDatabase;
    public PowerupDatabase powerupDescriptorDatabase;
    public EnemyDatabase enemyDatabase;
    public EnemyDatabase enemyDescriptorDatabase;
    public AchievementDatabase achievementDatabase;
    public ZOrderDescriptor zOrderDescriptor;

    public bool localMoney;
    [HideInInspector]
    public bool showLoadingPanel = true;
    public bool skippingLevelsEnabled;

    LevelEntry currentLevel;
    bool started;

    public GlobalDescriptor GlobalDescriptor { get { return globalDescriptor; } }
    /// <summary>
    /// The entry of the level last loaded; before any level, the first entry.
    /// </summary>
    public LevelEntry CurrentLevelDescriptor { get { return currentLevel; } }
    public TowerDatabase CurrentTowerDatabase { get { return towerDatabase; } }
    public TowerDatabase CurrentTowerDescriptorDatabase { get { return towerDescriptorDatabase; } }
    public PowerupDatabase CurrentPowerupDatabase { get { return powerupDatabase; } }
    public PowerupDatabase CurrentPowerupDescriptorDatabase { get { return powerupDescriptorDatabase; } }
    public EnemyDatabase CurrentEnemyDatabase { get { return enemyDatabase; } }
    public EnemyDatabase CurrentEnemyDescriptorDatabase { get { return enemyDescriptorDatabase; } }
    public AchievementDatabase CurrentAchievementDatabase { get { return achievementDatabase; } }

    protected override void Awake()
    {
        base.Awake();
        if ((object)Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        profileManager = new ProfileManager();
        if (levels != null && levels.Length > 0)
            currentLevel = levels[0];
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    // The first scene is set going here; every later one from sceneLoaded.
    void Start()
    {
        if ((object)Instance != this)
            return;
        foreach (MonoBehaviour manager in new MonoBehaviour[] { achievementManager, moneyManager, zOffsetManager })
        {
            if (manager != null)
                ((IGameManager)manager).OnInitGame();
        }
        // The volumes and cursor that the options saved are put back at start.
        foreach (string volume in new string[] { "MusicVolume", "SFXVolume" })
        {
            if (PlayerPrefs.HasKey(volume))
                globalDescriptor.masterMixer.SetFloat(volume, PlayerPrefs.GetFloat(volume));
        }
        SetCursor cursor = FindObjectOfType<SetCursor>();
        if (cursor != null)
            cursor.UpdateCursor();
        started = true;
        InitLevel();
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (started)
            InitLevel();
    }

    void InitLevel()
    {
        // A level reloaded by name (restart, lose) or loaded directly keeps or gets its own entry.
        LevelEntry entry = FindLevel(Application.loadedLevelName);
        if (entry != null)
            currentLevel = entry;

        waveManager = FindObjectOfType<WaveManager>();
        coffeSpawner = FindObjectOfType<CollectableSpawner>();
        looseGame = FindObjectOfType<LooseGame>();
        tileManager = FindObjectOfType<TileManager>();
        progressTool = FindObjectOfType<ProgressTool>();
        pausable = new GameObject("Pausable").AddComponent<Pausable>();

        foreach (MonoBehaviour manager in LevelManagers())
            ((ILevelManager)manager).OnInitLevel(Application.loadedLevel);
        StartCoroutine(EnableBackKey());
    }

    // BackKeyManager switches itself off in its Start and nothing else switches it on: the back
    // key is switched on here once the scene's Starts have run.
    IEnumerator EnableBackKey()
    {
        BackKeyManager backKey = FindObjectOfType<BackKeyManager>();
        yield return null;
        if (backKey != null)
            backKey.enabled = true;
    }

    /// <summary>
    /// The camera comes last: its OnInitLevel sets the scene's intro going.
    /// </summary>
    List<MonoBehaviour> LevelManagers()
    {
        var managers = new List<MonoBehaviour>();
        foreach (MonoBehaviour manager in new MonoBehaviour[] { moneyManager, coffeManager, starManager, pauseManager,
            levelAudioManager, towerManager, powerupManager, coffeSpawner, looseGame, waveManager, cameraManager })
        {
            if (manager != null)
                managers.Add(manager);
        }
        return managers;
    }

    LevelEntry FindLevel(string sceneName)
    {
        if (levels != null)
        {
            foreach (LevelEntry entry in levels)
            {
                if (entry.levelID.ToString() == sceneName)
                    return entry;
            }
        }
        return null;
    }

    public void LoadLevel(LevelIDs id)
    {
        currentLevel = FindLevel(id.ToString()) ?? currentLevel;
        profileManager.SetInteger("LastLoadedLevel", (int)id);
        Application.LoadLevel(id.ToString());
    }

    public void StartLevel()
    {
        foreach (MonoBehaviour manager in LevelManagers())
            ((ILevelManager)manager).OnStartLevel();
        if (onLevelStartedEvent != null)
            onLevelStartedEvent();
    }

    public void RaiseWinGameEvent()
    {
        if (winGameEvent != null)
            winGameEvent();
    }
}
