/*
 * Fetches the version table from DataManager.m_strDownVersionTableUrl, sets DataManager's
 * download-error flag from the result, then always calls StartParsing and destroys its own
 * GameObject. If the download is still pending after ten seconds, Update takes the same error
 * path.
 */
using UnityEngine;
using System.Collections;

public class DownLoadVersionTable : MonoBehaviour
{
	private float loadingTime;
	
	IEnumerator Start() 
	{
		WWW www = new WWW(DataManager.GetClass().m_strDownVersionTableUrl);
		// Wait until download is done
		yield return www;
		
		if(www.error != null)
		{
			DataManager.GetClass().m_bDataTableDownLoadError = true;
			DataManager.GetClass().StartParsing();//다운로드 에러시에도 xml 파싱처리 해준다.
			Destroy(gameObject);
		}
		else
		{
			GoogleAnalyticsManager.instance.m_GoogleAnalyticsMgr.DispatchHits();
			DataManager.GetClass().m_bDataTableDownLoadError = false;
            DataManager.GetClass().StartParsing();
			Destroy(gameObject);
		}
		
	}
	
	private void NetworkErrorDele()
	{
		DataManager.GetClass().StartParsing();
		Destroy(gameObject);
	}

	private void Update()
	{
		loadingTime += Time.deltaTime;
		// loadingTime is never reset, so the ten seconds count from the component's first frame.
		// On timeout, parsing starts with the error flag set.
		if( loadingTime > 10f)
		{
			DataManager.GetClass().m_bDataTableDownLoadError = true;
			DataManager.GetClass().StartParsing(); //다운로드 에러시에도 xml 파싱처리 해준다.
			Destroy(this.gameObject);
		}
	}
}
