/*
 * Persistent scene singleton that links the other managers, applies saved settings, tracks pause
 * state and exposes elapsed-time helpers. Start loads player data, applies language and sound, and
 * stamps the first-play and session-start times. It then saves, calls the Initialize hook, and
 * broadcasts ON_GAME_LAUNCHED. Each frame, Update handles the back key, debug shortcuts and a
 * hidden touch gesture, and reapplies timeScale unless paused. Losing focus pauses the game.
 * Pausing or quitting the app saves a last-played timestamp.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Heyzap;
using UnityEngine;
using UnityEngine.Events;


public class GameControllerBase : MonoBehaviour
{
    private static GameControllerBase instance;
    [Header("Managers")]
    public AdsManager adsManager;
    public DataManager dataManager;
    public PurchaseManager purchaseManager;
    public QualityManager qualityManager;
    public ShareManager shareManager;
    public SocialManager socialManager;
    public SoundManager soundManager;
    public EffectManager effectManager;
    [Header("GameText")]
    public GameTextSet quitText;
    public GameTextSet confirmText;
    public GameTextSet cancelText;

    /// <summary>
    /// Found with FindObjectOfType on first access and cached. It stays null if no controller
    /// exists in the scene.
    /// </summary>
    public static GameControllerBase Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameControllerBase>();
            }
            return instance;
        }
    }

    [Header("Properties")]
    [Range(0, 1f)] public float timeScale = 1f;
    
    /// <summary>
    /// When false, focus changes neither pause nor resume the game, and no focus events are
    /// broadcast.
    /// </summary>
    private bool autoPause = true;


    #region GameEvents

    public const string ON_GAME_LAUNCHED = "OnGameLaunched";
    public const string ON_BACK_KEY_PRESSED = "OnBackKeyPressed";
    public const string ON_LANGUAGE_CHANGED = "OnLanguageChanged";
    public const string ON_GAME_FOCUS_IN = "OnGameFocusIn";
    public const string ON_GAME_FOCUS_OUT = "OnGameFocusOut";

    #endregion

    private bool isPaused = false;
    private bool debugMode;
    private bool debugGameData;
    /// <summary>
    /// Gesture progress. 0 is idle. 1 means the press began on the left edge between 40% and 60% of
    /// the height. 2 means the press was then dragged into the top tenth on the left edge.
    /// Releasing in the top-right corner while at 2 opens debug mode.
    /// </summary>
    private int debugPhase;
    private bool logToiOS;
    private string startedTime = string.Empty;

    private void Awake()
    {
        // Make frame rate 60//
        Application.targetFrameRate = 60;

        BetterStreamingAssets.Initialize();

        Application.logMessageReceived += HandleLog;

        //Make singleton
        if (FindObjectsOfType<GameControllerBase>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(this);
        }
    }

    private void Start()
    {
        //Load playerdata.
        dataManager.LoadPlayerData();

        // The device language is applied only until the player has picked one. The Language setter
        // also broadcasts ON_LANGUAGE_CHANGED.
        if (!dataManager.Data.hasLanguageChanged)
        {
            Language = GameTextUtils.GetSystemLanguage();    
        }
        
        // Assigning Sound also sets AudioListener.pause to match the saved flag.
        Sound = dataManager.Data.sound;

        // The first-play date is stamped only once, and the save below persists it along with the
        // language.
        if (dataManager.Data.firstPlayedDate == string.Empty)
        {
            dataManager.Data.firstPlayedDate = UnbiasedTime.Instance.Now().ToString();
        }

        dataManager.SavePlayerData();

        startedTime = UnbiasedTime.Instance.Now().ToString();

        Initialize();
        
        
        //Broadcast Game Launched Event.
        var loader = FindObjectOfType<LoaderBase>();
        if (loader != null)
        {
            loader.OnLoaderComplete = () => { Messenger.Broadcast(ON_GAME_LAUNCHED); };
        }
        else
        {
            DelayedCaller.DelayedCall(0.1f, () => {Messenger.Broadcast(ON_GAME_LAUNCHED); });
        }
    }
    
    /// <summary>
    /// Empty hook, called after player data and settings are applied.
    /// </summary>
    protected virtual void Initialize()
    {
        
    }
    
    

    protected virtual void OnBackKeyPressed()
    {
        // Cancel does nothing and confirm quits. The broadcast goes out immediately, without
        // waiting for the player's choice.
        MobileNative.Alert(string.Empty, quitText.Text, cancelText.Text, () => { }, confirmText.Text, Application.Quit);
        Messenger.Broadcast(ON_BACK_KEY_PRESSED);
    }

    protected virtual void HandleLog(string logString, string stackTrace, LogType type)
    {
    }

    protected void OnGUI()
    {
        if (!debugMode)
        {
            return;
        }

        // Scales the GUI as if the screen were 600 pixels tall. For example, at a height of 1200
        // pixels every element is drawn twice as large.
        float maxY = 600;
        Vector3 scale = Vector3.one;
        scale.y = Screen.height / maxY;
        scale.x = scale.y;
        scale.z = 1f;

        Matrix4x4 backupMat = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

        if(debugGameData)
        {
            DrawGamedataDebug();    
        }
        else
        {
            DrawDefaultDebug();

        }
        

        if (GUILayout.Button("Close Debug"))
        {
            debugMode = false;
            debugGameData = false;
        }

        GUI.matrix = backupMat;
    }

    /// <summary>
    /// This is a function for gamedata debug.
    /// </summary>
    protected virtual void DrawGamedataDebug()
    {
        
    }

    /// <summary>
    /// These buttons call into the managers directly. The purchase button first replaces
    /// OnPurchaseSucceed with a log-only callback and then buys productDatas[0].
    /// </summary>
    private void DrawDefaultDebug()
    {
        GUILayout.Label(Application.identifier);
        GUILayout.Label("Version : " + Application.version);
        GUILayout.Label("Width : " + Screen.width);
        GUILayout.Label("Height : " + Screen.height);

        logToiOS = GUILayout.Toggle(logToiOS, "Log to iOS");

        if (GUILayout.Button("Show GameData"))
        {
            debugGameData = true;
        }

        if (GUILayout.Button("Ads Test Panel"))
        {
            HeyzapAds.ShowMediationTestSuite();
        }

        if (GUILayout.Button("Show Rewarded Video"))
        {
            adsManager.ShowRewardedVideo();
        }

        if (GUILayout.Button("Show Intersitials"))
        {
            adsManager.ShowInterstitial();
        }

        if (GUILayout.Button("Show Banner"))
        {
            adsManager.ShowBanner();
        }

        if(GUILayout.Button("Purchase Product"))
        {
            purchaseManager.OnPurchaseSucceed = () =>
            {
                Debug.Log("Purchase Succeed!!");
            };

            purchaseManager.PurchaseProduct(Instance.purchaseManager.productDatas[0]);
        }

        if(GUILayout.Button("Show Leaderboard"))
        {
            socialManager.ShowLeaderboard();
        }

        // The button is labelled with the current language and advances it one step along the
        // cycle. It marks the choice as manual so Start will not override it. The flag is stored
        // at the next save, such as on pause or quit.
        if (GUILayout.Button(Language.ToString()))
        {
            Language = GameTextUtils.GetNextLanguage();
            dataManager.Data.hasLanguageChanged = true;
        }

        if (GUILayout.Button(qualityManager.CurrentQuality.ToString()))
        {
            qualityManager.ChangeQuality(qualityManager.GetNextQuality());
        }

        if (GUILayout.Button("Share Screenshot."))
        {
            shareManager.ShareScreenShot("Share ScreenShot!");
        }

        if (GUILayout.Button("Reset"))
        {
            MobileNative.Alert("Reset", "Are you sure to reset all datas and quit?", "YES", () =>
            {
                // A local lookup shadows the field. ResetPlayerData clears the prefs and saves
                // defaults before the app quits.
                var dataManager = FindObjectOfType<DataManager>();
                dataManager.ResetPlayerData();
                Application.Quit();
                
            }, "NO", () => { }, null, null);
        }
    }

    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackKeyPressed();    
        }
        

        // D toggles the debug overlay, and L cycles the language the same way the debug button
        // does.
        if (Input.GetKeyDown(KeyCode.D))
        {
            debugMode = !debugMode;
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            Language = GameTextUtils.GetNextLanguage();
            dataManager.Data.hasLanguageChanged = true;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (Input.mousePosition.x < Screen.width * 0.1f
                && Input.mousePosition.y > Screen.height * 0.4f
                && Input.mousePosition.y < Screen.height * 0.6f)
            {
                debugPhase = 1;
            }
            else
            {
                debugPhase = 0;
            }
        }

        if (debugPhase == 1)
        {
            if (Input.mousePosition.x < Screen.width * 0.1f)
            {
                if (Input.mousePosition.y > Screen.height * 0.9f && debugPhase == 1)
                {
                    debugPhase = 2;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (Input.mousePosition.x > Screen.width * 0.9f)
            {
                if (Input.mousePosition.y > Screen.height * 0.9f && debugPhase == 2)
                {
                    debugMode = true;
                }
            }
            debugPhase = 0;
        }

        // Skipped while paused, so Pause's zero time scale stays in force.
        if (!isPaused)
        {
            Time.timeScale = timeScale;
        }
    }

    private void OnApplicationQuit()
    {
        dataManager.Data.lastPlayedDate = UnbiasedTime.Instance.Now().ToString();
        dataManager.SavePlayerData();
    }

    /// <summary>
    /// Stamps and saves both when pausing and when resuming, because the flag is not checked.
    /// ElapsedTimeSinceLastPlay measures from this stamp.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        dataManager.Data.lastPlayedDate = UnbiasedTime.Instance.Now().ToString();
        dataManager.SavePlayerData();
    }

    private void OnApplicationFocus(bool focus)
    {
        if(!autoPause)
        {
            return;
        }

        // Resume also ends a pause started by an ad, because the paused state is a single flag.
        if (focus)
        {
            Resume();
            Messenger.Broadcast(ON_GAME_FOCUS_IN);
        }
        else
        {
            Pause();
            Messenger.Broadcast(ON_GAME_FOCUS_OUT);
        }
    }


    public bool IsPaused
    {
        get { return isPaused; }
    }
    public void Pause()
    {
        isPaused = true;
        Time.timeScale = 0;
        AudioListener.volume = 0;
    }

    public void Resume()
    {
        isPaused = false;
        Time.timeScale = timeScale;
        AudioListener.volume = 1;
    }

    public void ResetStartTime()
    {
        startedTime = UnbiasedTime.Instance.Now().ToString();
    }

    /// <summary>
    /// This is a time elapsed in hours since app started.
    /// </summary>
    public float ElapsedTimeSinceStart
    {
        // Hours as a float. For example, a start 90 minutes ago gives 1.5.
        get { return (float)(UnbiasedTime.Instance.Now() - startedTime.ToDateTime()).TotalHours; }
    }

    /// <summary>
    /// This is an hour elapsed since last game played.
    /// </summary>
    public float ElapsedTimeSinceLastPlay
    {
        get { return (float)(UnbiasedTime.Instance.Now() - dataManager.Data.lastPlayedDate.ToDateTime()).TotalHours; }
    }

    public int ElapsedDaySinceLastPlay
    {
        // Whole days, rounded down: 50 hours gives 50 / 24 = 2.08, which floors to 2.
        get { return Mathf.Floor(ElapsedTimeSinceLastPlay / 24).ToInt(); }
    }

    public GameLanguage Language
    {
        // These settings write straight into the player data object. None of them saves, so
        // changes persist only at the next SavePlayerData.
        get => dataManager.Data.language;
        set
        {
            dataManager.Data.language = value;
            Messenger.Broadcast(ON_LANGUAGE_CHANGED);
        }
    }

    public bool Sound
    {
        get => dataManager.Data.sound;
        set
        {
            dataManager.Data.sound = value;
            AudioListener.pause = !value;
        }
    }

    public bool Haptic
    {
        get => dataManager.Data.haptic;
        set
        {
            dataManager.Data.haptic = value;
        }
    }

    public bool AutoPause
    {
        get { return autoPause; }
        set { autoPause = value; }
    }
}
