using UnityEngine;

/// <summary>
/// 구글 애널리틱스 (씬의 GAv4 오브젝트).
/// </summary>
public class GoogleAnalyticsManager
{
	private static GoogleAnalyticsManager m_Instance = null;
	public static GoogleAnalyticsManager instance{
		get{
			if(m_Instance == null){
				m_Instance = new GoogleAnalyticsManager();
			}
			return m_Instance;
		}
	}

	public GoogleAnalyticsV4 m_GoogleAnalyticsMgr;

	public GoogleAnalyticsManager(){
		m_GoogleAnalyticsMgr = GameObject.Find("GAv4").GetComponent<GoogleAnalyticsV4>();
	}

	// 게임 중단, 종료 시점의 스테이지
	public void LogEventGame(){
		m_GoogleAnalyticsMgr.LogEvent("Game", "Stage", "nowStage", GameDataManager.instance._nowStage);
	}
}
