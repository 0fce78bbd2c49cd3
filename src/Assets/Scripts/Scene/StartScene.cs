/*
 * Drives the start scene as steps polled once per frame. LoadScene shows the loading UI and starts
 * DataManager's version check, and UpdateScene then does nothing until DataManager reaches
 * FacebookLogin. From there, three flags advance one step per UpdateScene call: build shop data
 * and show the notice, then load player data, then, once GameDataManager is no longer loading,
 * fade out and launch the logo scene. ShowNotice moves DataManager to Notice, so the player-data
 * step waits until the stage returns to FacebookLogin.
 */
using UnityEngine;

// 시작화면 씬 : 버전 확인, 테이블, 공지사항, 저장 데이터 로드 후 로고 씬으로
public class StartScene : FadableScene
{
    //-----------------------------------------------------
    private GameObject          m_StartScene = null;
    private GameObject          m_NoticeObj = null;

    private bool                m_bNoticeShow = false;
    private bool                m_bPlayerDataLoad = false;
    private bool                m_LaunchNextScene = false;
    //-----------------------------------------------------
    public override void LoadScene()
    {
        base.LoadScene();

        DoFadeIn();     // 페이드 인(Fade in)

        FindGameObjects();

        // Cleared on every load so a reloaded scene runs all steps again.
        m_bNoticeShow           = false;
        m_bPlayerDataLoad       = false;
        m_LaunchNextScene       = false;

        GLS.Inst.LoadingUI.Show(true);
        DataManager.GetClass().StartVersionCheck();
    }

    public override void DestroyScene()
    {
        m_StartScene.SetActive(false);

        base.DestroyScene();
    }

    // 테이블 로드, 공지사항이 끝나면 FacebookLogin 상태가 된다.
    public override void UpdateScene()
    {
        base.UpdateScene();

        // m_LaunchNextScene blocks every later call once the logo scene has been launched.
        if (m_LaunchNextScene || DataManager.GetClass().m_nCurrentStartType != DataManager.UpdateType.FacebookLogin)
            return;

        if (!m_bNoticeShow)
        {
            // 테이블 로드 완료 : 상점 데이터, 공지사항
            m_bNoticeShow = true;
            GLS.Inst.GameMgr.SetShopData();
            ShowNotice();
        }
        else if (!m_bPlayerDataLoad)
        {
            // 공지사항 끝 : 저장 데이터
            m_bPlayerDataLoad = true;
            PlayerDataLoad();
        }
        else if (!GameDataManager.instance.playerDataLoading)
        {
            m_LaunchNextScene = true;
            DoFadeOut();    // 페이드 아웃(Fade out)

            GLS.Inst.SceneMgr.LaunchScene(SceneType.LogoScene, 0f, false);
        }
    }

    //
    private void FindGameObjects()
    {
        m_StartScene    = GLS.Inst.UIMgrObj.transform.FindChild("StartSceneUI").gameObject;
        m_StartScene.SetActive(true);

        m_NoticeObj     = m_StartScene.transform.FindChild("NoticePopup").gameObject;
    }

    private void ShowNotice()
    {
        DataManager.GetClass().m_nCurrentStartType = DataManager.UpdateType.Notice;
        // One texture slot per notice row; every slot starts as null.
        DataManager.GetClass().m_NoticePopupTexture = new Texture2D[GameData.Instance.mNotices.ToList().Count];

        m_NoticeObj.SetActive(true);
        m_NoticeObj.AddComponent<NoticePopup>();
    }

    private void PlayerDataLoad()
    {
        // Set first so that the check in UpdateScene holds back the launch on every platform until
        // loading has finished.
        GameDataManager.instance.playerDataLoading = true;

        if (GLS.Inst.IsAndroid() || GLS.Inst.IsIPhone())
        {
            GameDataManager.instance.CreateDataset();

            if (GameDataManager.instance.CheckToDataset())
                GameDataManager.instance.LoadFromDataset();
            else
                GameDataManager.instance.FileGameDataInit();    // 새 데이터 (SaveToDataset -> LoadFromDataset)
        }
        else
        {
            // If the file load fails or there is no file, fresh data is created instead.
            if (!GameDataManager.instance.FileGameDataLoad())
                GameDataManager.instance.FileGameDataInit();

            GameDataManager.instance.playerDataLoading = false;
        }

        GameRecordManager.instance.FileGameRecordLoad();
        // The session count is raised only after the record file is loaded, so it adds to the
        // stored total instead of being overwritten by it.
        GameRecordManager.instance._total_sessions++;
    }
}
