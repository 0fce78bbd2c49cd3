/*
 * Runs the logo screen as a fadable scene. LoadScene fades in, activates the LogoSceneUI child of
 * the shared UI manager, hooks the Tapjoy connect events, resets the logo timer and launch flag,
 * and plays the start music. Because the launch flag is reset to true, the first UpdateScene
 * afterwards shows the loading UI, fades out and launches the game scene, then clears the flag so
 * the launch is requested once. ShowLogoUpdate keeps a per-logo timer that raises the same flag
 * after the last logo.
 */
using UnityEngine;

using TapjoyUnity;

// 로고화면 씬
public class LogoScene : FadableScene
{
    private const string        SCENE_RES_PATH = "Prefabs/LogoScene/";
    private const string        SCENE_TEX_PATH = "Textures/LogoScene/";

    /// <summary>
    /// Number of logos; ShowLogoUpdate raises the launch flag once m_CurrLogoIndex reaches this
    /// count.
    /// </summary>
    private const int           LOGO_COUNT = 1; // 로고 이미지 수

    /// <summary>
    /// Seconds per logo, compared with the running sum of Time.deltaTime kept in m_CurrDeltaTime.
    /// </summary>
    private const float         SHOW_DURATION = 0.8f;	// 로고 보여줄 시간.

    //-----------------------------------------------------
    private GameObject          m_UIManager = null;

    private GameObject          m_LogoScene = null;
    private Texture2D[]         m_LogoTextures = null;

    private int                 m_CurrLogoIndex = 0;
    private float               m_CurrDeltaTime = 0f;

    /// <summary>
    /// While true, the next UpdateScene starts the move to the game scene and sets it back to
    /// false.
    /// </summary>
    private bool                m_LaunchNextScene = true;
    //-----------------------------------------------------
    public override void LoadScene()
    {
        base.LoadScene();

        DoFadeIn();     // 페이드 인(Fade in)

        FindGameObjects();
        TapjoyConnect();    // Tapjoy connect.

        m_CurrLogoIndex         = 0;
        m_CurrDeltaTime         = 0f;
        m_LaunchNextScene       = true;

		GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.BGMStartNormal);
    }

    public override void LateLoadScene()
    {
    }

    public override void DestroyScene()
    {
        // m_LogoScene is assigned only in FindGameObjects, so LoadScene must have run before the
        // scene is destroyed.
        m_LogoScene.SetActive(false);

        base.DestroyScene();
    }
    //
    public override void UpdateScene()
    {
        base.UpdateScene();

        if (m_LaunchNextScene)
        {
            GLS.Inst.LoadingUI.Show(true);
            m_LaunchNextScene = false;

            DoFadeOut();	// 페이드 아웃(Fade out)

            GLS.Inst.SceneMgr.LaunchScene(SceneType.GameScene, 0f, false);
        }
    }


    //
    private void FindGameObjects()
    {
        m_UIManager     = GLS.Inst.UIMgrObj;

        m_LogoScene     = m_UIManager.transform.FindChild("LogoSceneUI").gameObject;
        m_LogoScene.SetActive(true);
    }

    private void ShowLogoUpdate()
    {
        if (m_CurrDeltaTime < SHOW_DURATION)
        {
            m_CurrDeltaTime += Time.deltaTime;
        }
        else
        {
            // At 60 frames per second the timer reaches 0.8 after about 48 frames; with LOGO_COUNT
            // of 1 the index becomes 1, which is not below the count, so the else branch sets the
            // launch flag.
            m_CurrLogoIndex++;

            m_CurrDeltaTime = 0f;

            if (m_CurrLogoIndex < LOGO_COUNT)
            {
                DoFadeOut();
            }
            else
            {
                m_LaunchNextScene = true;
            }
        }
    }

    //--------------------------Tapjoy Connect-----------------------------------//
    public bool                 isConnected = false;

    private void                TapjoyConnect()
    {
        Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        Tapjoy.OnConnectFailure += HandleConnectFailure;
    }

    public void                 HandleConnectSuccess()
    {
        // Raised through the Tapjoy success event registered in TapjoyConnect; nothing in this
        // class sets it back to false.
        isConnected = true;
    }

    public void                 HandleConnectFailure()
    {
    }
}
