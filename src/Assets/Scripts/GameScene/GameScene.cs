/*
 * Game-play scene that shows the game UI, forwards loading and per-frame updates to GameUIManager,
 * and fades in once on its first update. It saves game data and records on pause or quit, and adds
 * each session's length to the total play time.
 */
using UnityEngine;

public class GameScene : FadableScene
{
	private const string SCENE_RES_PATH = "Prefabs/GameScene/";

	private GameObject m_GameSceneUI;
	private GameObject m_UIManager;

	private bool m_bInit = false;

	/////////////////////////////////////////////////////////////////////////
	//Override 
	/////////////////////////////////////////////////////////////////////////
	public override void LoadScene()
	{
		base.LoadScene ();

		// Session start stored as a DateTime binary, read back in OnApplicationQuit to measure the
		// session.
		DataManager.s_Instance.startTimeSessions = System.DateTime.Now.ToBinary();

		FindGameObjects();
		GameUIManager.instance.LoadScene();
	}

	public override void LateLoadScene()
	{
		base.LateLoadScene();

		GLS.Inst.LoadingUI.Show(false);
		// Cleared so the first UpdateScene after loading triggers one fade-in.
		m_bInit = false;
	}

	public override void DestroyScene ()
	{
		base.DestroyScene ();
	}

	public override void UpdateScene ()
	{
		base.UpdateScene ();

		GameUIManager.instance.UpdateScene();

		if (!m_bInit) 
		{
			DoFadeIn();
			m_bInit = true;
		}
	}
	public override void OnApplicationPause(bool pause)
	{
		// Saves only when going into the background, not on resume.
		if(pause)
		{
			GoogleAnalyticsManager.instance.LogEventGame();
			
			GameDataManager.instance._lastLogoutTime = System.DateTime.Now.ToBinary();
			GameDataManager.instance.FileGameDataSave ();
			GameRecordManager.instance.FileGameRecordSave ();
		}
	}

	public override void OnApplicationQuit() 
	{
		GoogleAnalyticsManager.instance.LogEventGame();
		
		GameDataManager.instance._lastLogoutTime = System.DateTime.Now.ToBinary();
		GameDataManager.instance.FileGameDataSave();
		
		double totalsec = 0f;
		long nowTimeBinary = System.DateTime.Now.ToBinary();
		System.DateTime nowDT = System.DateTime.FromBinary(nowTimeBinary);
		System.DateTime lastTimeSessionsDT = System.DateTime.FromBinary (DataManager.s_Instance.startTimeSessions);
		// Example: quitting 10 minutes after LoadScene adds 600 seconds to _total_time_sessions.
		System.TimeSpan logoutTime = nowDT - lastTimeSessionsDT;
		totalsec = logoutTime.TotalSeconds;
		GameRecordManager.instance._total_time_sessions += totalsec;
		
		// Saved after the session time is added, so the total includes this session.
		GameRecordManager.instance.FileGameRecordSave ();
	}
	/////////////////////////////////////////////////////////////////////////
	//End Override
	/////////////////////////////////////////////////////////////////////////

	void FindGameObjects()
	{
		m_UIManager = GLS.Inst.UIMgrObj;
		// Throws if UIMgrObj has no child named GameSceneUI.
		m_GameSceneUI = m_UIManager.transform.FindChild("GameSceneUI").gameObject;
		m_GameSceneUI.SetActive(true);
	}
}
