/*
 * Serves as a lazily created singleton that owns the global scene objects, the manager components
 * and the shared loading UI and config. The private constructor only applies application-wide
 * settings. Everything else stays null until Start runs FindGameObjects, InitManagers and
 * InitGlobalUI, in that order, because each step uses objects the previous one found or created.
 */
using UnityEngine;

public class GLS
{
    private const string GLGUI_RES_PATH = "Prefabs/GUI/";

    private GameObject m_GUIParentObj;
    private GameObject m_UIMgrObj;
    private GameObject m_UIRootObj;
    private GameObject m_LoadingObj;

    private GameObject m_MgrScriptsObj;
    private GameObject m_LogoSceneObj;
    private GameObject m_GameSceneObj;
    private SceneManager m_SceneMgr;
    private PopupManager m_PopupMgr;
    private SoundManager m_SoundMgr;
    private GameManager m_GameMgr;
    private DataManager m_DataMgr;
    private TapjoyManager m_TapjoyMgr;
    private AmazonMobileAnalytics m_AwsAnalyticsMgr;
    private GPGSManager m_GPGSMgr;
    private IAPManager m_IAPMgr;
    private GameCenterManager m_GameCenterMgr;
    
    private LoadingUI m_LoadingUI;
    private ConfigData m_ConfigData;

    /// <summary>
    /// Reachable only through Inst, so InitApplication runs once, on the first access.
    /// </summary>
    private GLS()
    {
        InitApplication();
    }

    private static GLS m_Instance = null;
    /// <summary>
    /// Creates the instance on first access with no locking, so it assumes callers are on Unity's
    /// main thread.
    /// </summary>
    public static GLS Inst
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GLS();                
            }
            
            return m_Instance;
        }
    }

    /// <summary>
    /// InitManagers needs m_MgrScriptsObj from FindGameObjects, and InitGlobalUI needs m_LoadingObj
    /// and the scene UI objects it found.
    /// </summary>
    public void Start()
    {
        FindGameObjects();
        InitManagers();        
        InitGlobalUI();
    }

    /// <summary>
    /// Each manager property returns null until InitManagers has run.
    /// </summary>
    public SceneManager SceneMgr
    {
        get { return m_SceneMgr; }
    }
    public PopupManager PopupMgr
    {
        get { return m_PopupMgr; }
    }
    public SoundManager SoundMgr
    {
        get { return m_SoundMgr; }
    }
    public GameManager GameMgr
    {
        get { return m_GameMgr; }
    }
    public DataManager DataMgr
    {
        get { return m_DataMgr; }
    }
    public TapjoyManager TapjoyMgr
    {
        get { return m_TapjoyMgr; }
    }
    public AmazonMobileAnalytics AwsAnalyticsMgr
    {
        get { return m_AwsAnalyticsMgr; }
    }
    public GPGSManager GPGSMgr
    {
        get { return m_GPGSMgr; }
    }
    public IAPManager IAPMgr
    {
        get { return m_IAPMgr; }
    }
    public GameCenterManager GameCenterMgr
    {
        get { return m_GameCenterMgr; }
    }

    public GameObject GUIParentObj
    {
        get { return m_GUIParentObj; }
    }
    public GameObject UIMgrObj
    {
        get { return m_UIMgrObj; }
    }
    public GameObject UIRootObj
    {
        get { return m_UIRootObj; }
    }
    public LoadingUI LoadingUI
    {
        get { return m_LoadingUI; }
    }
    /// <summary>
    /// Null until InitGlobalUI, so code that reads settings must run after Start.
    /// </summary>
    public ConfigData ConfigData
    {
        get { return m_ConfigData; }
    }

    public void Vibrate()
    {
        if (SystemInfo.supportsVibration)
        {
            Handheld.Vibrate();
        }
    }
    /// <summary>
    /// Checks the running player platform, so it returns false in the editor even when the build
    /// target is Android.
    /// </summary>
    public bool IsAndroid()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return true;
        }
        return false;
    }
    public bool IsIPhone()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return true;
        }
        return false;
    }

    private void InitApplication()
    {
        Application.targetFrameRate = GLConst.TARGET_FRAME_RATE;
        // NeverSleep keeps the screen from dimming while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;        
    }

    /// <summary>
    /// GameObject.Find only returns active objects. If "GUI Parent" or "UI Root (3D)" is missing or
    /// inactive, the next line throws NullReferenceException. FindChild looks only at the named
    /// children of each transform.
    /// </summary>
    public void FindGameObjects()
    {
        m_GUIParentObj = GameObject.Find("GUI Parent");
        m_UIMgrObj = m_GUIParentObj.transform.FindChild("UI Manager").gameObject;
        m_UIRootObj = GameObject.Find("UI Root (3D)");
        m_LoadingObj = m_UIRootObj.transform.FindChild("LoadingUI").gameObject;
        m_LogoSceneObj = m_UIMgrObj.transform.FindChild("LogoSceneUI").gameObject;
        m_GameSceneObj = m_UIMgrObj.transform.FindChild("GameSceneUI").gameObject;      
        

        // Each call creates a new ManagerScripts object. Calling Start twice would leave two of
        // them, each with its own set of managers.
        m_MgrScriptsObj = new GameObject("ManagerScripts");
        m_MgrScriptsObj.transform.parent = GameObject.Find("GlobalScripts").transform;        
    }

    /// <summary>
    /// Every manager is a component on the one ManagerScripts object. AddComponent runs each
    /// component's Awake immediately, in this order, and their Start calls come later in the frame
    /// cycle.
    /// </summary>
    public void InitManagers()
    {
        m_SceneMgr = m_MgrScriptsObj.AddComponent<SceneManager>();
        m_PopupMgr = m_MgrScriptsObj.AddComponent<PopupManager>();
        m_SoundMgr = m_MgrScriptsObj.AddComponent<SoundManager>();
        m_GameMgr = m_MgrScriptsObj.AddComponent<GameManager>();
        m_DataMgr = m_MgrScriptsObj.AddComponent<DataManager>();
        m_TapjoyMgr = m_MgrScriptsObj.AddComponent<TapjoyManager>();
        m_AwsAnalyticsMgr = m_MgrScriptsObj.AddComponent<AmazonMobileAnalytics>();
        m_GPGSMgr = m_MgrScriptsObj.AddComponent<GPGSManager>();
        m_IAPMgr = m_MgrScriptsObj.AddComponent<IAPManager>();
        m_GameCenterMgr = m_MgrScriptsObj.AddComponent<GameCenterManager>();
    }    

    public void InitGlobalUI()
    {
        m_LoadingUI = m_LoadingObj.AddComponent<LoadingUI>();
        m_ConfigData = new ConfigData();

        // Both scene UIs start hidden; only the loading UI stays active.
        m_LogoSceneObj.SetActive(false);
        m_GameSceneObj.SetActive(false);
    }
}
