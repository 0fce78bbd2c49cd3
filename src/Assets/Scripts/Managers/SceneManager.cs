/*
 * Owns one instance of each scene class in an array indexed by SceneType and switches between them
 * on request. LaunchScene only records the target, delay and reload flag. Update then counts down
 * the delay while the current scene keeps updating, destroys the current scene, waits for
 * Resources.UnloadUnusedAssets, and loads the next scene. The new scene gets LateLoadScene on the
 * following Update and UpdateScene after that, and OnGUI holds back UpdateGUI until late loading
 * has happened.
 */
using UnityEngine;

[AddComponentMenu("Project/Global/Managers/SceneManager")]
public class SceneManager : MonoBehaviour
{
    private const SceneType START_SCENE_TYPE = SceneType.StartScene;

    /// <summary>
    /// The array is sized by SceneType.Count, with only LogoScene, StartScene and GameScene filled;
    /// other slots stay null.
    /// </summary>
    private SceneBase[] m_Scenes;

    private SceneType m_CurrScene;
    private SceneType m_NextScene;

    private float m_DelayTime;
    /// <summary>
    /// Accumulates Time.deltaTime toward m_DelayTime and is reset only when the next scene
    /// launches.
    /// </summary>
    private float m_DelayDeltaTime;
    private bool m_IsReload;
    private bool m_IsLateLoadCalled;    // 씬 전환 후, 한번이라도 LateLoad 함수가 불렸는지 체크
    private bool m_IsLateLoadCalledOnGUI;
    /// <summary>
    /// Non-null from the moment the current scene is destroyed until the next one launches; Update
    /// uses it to tell which of those two steps is pending.
    /// </summary>
    private AsyncOperation m_UnloadAssetOp;

    void Start()
    {
        CreateScenes();

        m_CurrScene = SceneType.None;
        m_NextScene = SceneType.None;

        m_DelayTime = 0.0f;
        m_DelayDeltaTime = 0.0f;
        m_IsReload = false;
        m_IsLateLoadCalled = false;
        m_IsLateLoadCalledOnGUI = false;
        m_UnloadAssetOp = null;

        SetTextLocalization();

        LaunchScene(START_SCENE_TYPE, 0.0f);
    }

    // 설명: 외국어 text 적용
    void SetTextLocalization()
    {
        // Detection runs only while APPStart is false; setting it makes later calls skip detection
        // and keep whatever type is stored.
        if (!GLS.Inst.ConfigData.APPStart)
        {
            GLS.Inst.ConfigData.APPStart = true;
            if (Application.systemLanguage == SystemLanguage.Spanish)
            {           // 스페인어
                GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_SPANISH;
            }
            else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {      // 포르투칼어
                GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_PORTUGUESE;
            }
            else if (Application.systemLanguage == SystemLanguage.Japanese)
            {      // 일본어
                GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_JAPANESE;
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {      // 중국어
                GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_TAIWANESE;
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
            {       // 중국어
                GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_CHINESE;
            }
            else if (Application.systemLanguage == SystemLanguage.Thai)
            {       // 태국어
                GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_THAI;
            }
            else if (Application.systemLanguage == SystemLanguage.Indonesian)
            {       // 인도네시아어
                GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_INDONESIA;
            }
            else
            {                                         // 영어
                GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_ENGLISH;
            }
        }
        // A stored type with no branch below leaves Localization.language unchanged.
        if (GLS.Inst.ConfigData.LOCALIZATIONType == GLConst.L_ENGLISH)
        {       // 영어
            Localization.language = "English";
        }
        else if (GLS.Inst.ConfigData.LOCALIZATIONType == GLConst.L_SPANISH)
        {   // 스페인어
            Localization.language = "Español";
        }
        else if (GLS.Inst.ConfigData.LOCALIZATIONType == GLConst.L_PORTUGUESE)
        {   // 포르투칼어
            Localization.language = "Portugués";
        }
        else if (GLS.Inst.ConfigData.LOCALIZATIONType == GLConst.L_JAPANESE)
        {   // 일본어
            Localization.language = "日本語";
        }
        else if (GLS.Inst.ConfigData.LOCALIZATIONType == GLConst.L_TAIWANESE)
        {   // 중국어
            Localization.language = "繁体中文";
        }
        else if (GLS.Inst.ConfigData.LOCALIZATIONType == GLConst.L_CHINESE)
        {                     // 중국어
            Localization.language = "中文";
        }
        else if (GLS.Inst.ConfigData.LOCALIZATIONType == GLConst.L_THAI)
        {
            Localization.language = "ภาษาไทย";
        }
        else if (GLS.Inst.ConfigData.LOCALIZATIONType == GLConst.L_INDONESIA)
        {
            Localization.language = "Bahasa Indonesia";
        }
    }

    void Update()
    {
        if (m_CurrScene != SceneType.None)
        {
            // LaunchNextScene clears this flag, so the first Update after a switch late-loads the
            // new scene instead of updating it.
            if (!m_IsLateLoadCalled)
            {
                m_Scenes[(int)m_CurrScene].LateLoadScene();
                m_IsLateLoadCalled = true;
            }
            else
            {
                m_Scenes[(int)m_CurrScene].UpdateScene();
            }
        }

        if (m_NextScene != SceneType.None)
        {
            // A request for the scene already running is acted on only with isReload; otherwise
            // m_NextScene stays set until another LaunchScene replaces it.
            if (m_NextScene != m_CurrScene || m_IsReload)
            {
                // A null operation means the delay is still running or the scene is not yet
                // destroyed. Once the operation is set, the next scene loads on the first frame
                // that reports it done.
                if (m_UnloadAssetOp == null)
                {
                    DestroyCurrScene();
                }
                else if (m_UnloadAssetOp.isDone == true)
                {
                    LaunchNextScene();
                }
            }
        }
    }

    void OnGUI()
    {
        if (m_CurrScene != SceneType.None)
        {
            if (!m_IsLateLoadCalledOnGUI)
            {
                // Copies the Update flag, so the first OnGUI call after late loading only sets it,
                // and UpdateGUI begins on the call after.
                m_IsLateLoadCalledOnGUI = m_IsLateLoadCalled;
            }
            else
            {
                m_Scenes[(int)m_CurrScene].UpdateGUI();
            }
        }
    }

    // 호출: 포즈에 따라 발생.
    void OnApplicationPause(bool pause)
    {
        // The null check covers calls made before Start has built the array.
        if (m_Scenes != null && m_Scenes[(int)m_CurrScene] != null)
        {
            m_Scenes[(int)m_CurrScene].OnApplicationPause(pause);
        }
    }

    void OnApplicationQuit()
    {
        if (m_Scenes != null && m_Scenes[(int)m_CurrScene] != null)
        {
            m_Scenes[(int)m_CurrScene].OnApplicationQuit();
        }
    }

    public SceneType CurrSceneType
    {
        get { return m_CurrScene; }
    }

    public SceneBase CurrScene
    {
        // The current scene stays the old one until LaunchNextScene switches, including during the
        // delay and the unload.
        get { return m_Scenes[(int)m_CurrScene]; }
    }

    public void LaunchScene(SceneType nextScene, float delayTime, bool isReload = false)
    {
        // A later call before the switch overwrites target, delay and flag but keeps the time
        // already accumulated. For example, a 2.0 second delay replaced after 1.5 seconds by a 1.0
        // second one destroys the scene on the next Update, since 1.5 is not less than 1.0.
        m_NextScene = nextScene;

        m_DelayTime = delayTime;
        m_IsReload = isReload;

        GoogleAnalyticsManager.instance.m_GoogleAnalyticsMgr.LogScreen(string.Format("SceneManager::LaunchScene({0}->{1})", m_CurrScene.ToString(), m_NextScene.ToString()));
    }

    private void CreateScenes()
    {
        m_Scenes = new SceneBase[(int)SceneType.Count];

        m_Scenes[(int)SceneType.LogoScene] = new LogoScene();
        m_Scenes[(int)SceneType.StartScene] = new StartScene();
        m_Scenes[(int)SceneType.GameScene] = new GameScene();
    }

    private void DestroyCurrScene()
    {
        // With a zero delay this check fails at once. At startup m_CurrScene is None, so nothing
        // is destroyed and only the unload starts.
        if (m_DelayDeltaTime < m_DelayTime)
        {
            m_DelayDeltaTime += Time.deltaTime;
            return;
        }

        if (m_CurrScene != SceneType.None)
        {
            m_Scenes[(int)m_CurrScene].DestroyScene();
        }

        // LaunchNextScene waits until this operation finishes, so assets are released before the
        // next scene loads.
        m_UnloadAssetOp = Resources.UnloadUnusedAssets();
    }

    private void LaunchNextScene()
    {
        // Resetting every transition field returns Update to idle and re-arms both late-load flags
        // for the new scene.
        m_CurrScene = m_NextScene;
        m_NextScene = SceneType.None;

        m_DelayTime = 0.0f;
        m_DelayDeltaTime = 0.0f;
        m_IsReload = false;
        m_IsLateLoadCalled = false;
        m_IsLateLoadCalledOnGUI = false;
        m_UnloadAssetOp = null;

        // The sound manager is reset for the incoming scene type before that scene's LoadScene
        // runs.
        GLS.Inst.SoundMgr.ResetManager(m_CurrScene);
        m_Scenes[(int)m_CurrScene].LoadScene();
    }
}
