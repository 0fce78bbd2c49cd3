using UnityEngine;
using System.Collections;

public class DownLoadDataTable : MonoBehaviour 
{
	/// <summary>
	/// Static, so this count is shared by every instance, one instance per file, and nothing here
	/// resets it.
	/// </summary>
	static int m_nDownLoadCompleteCount = 0; //다운로드 마지막 아이템
	
	public int m_nDownLoadFileStep;
	
	private float loadingTime;
	
	IEnumerator Start() 
	{
		WWW www = new WWW(DataManager.GetClass().m_strDownDataTableUrl[m_nDownLoadFileStep]);
		// Wait until download is done
		yield return www;
		
		if(www.error != null)
		{
			GLS.Inst.LoadingUI.Show(false);
			DataManager.GetClass().deleteAutoPatch();
			DataManager.GetClass().m_bDataTableDownLoadError = true;
			DataManager.GetClass().StartParsing(); //다운로드 에러시에도 xml 파싱처리 해준다.
			Destroy(this.gameObject);
			yield break;
		}

		string strbuffer = www.text;
		DataManager.GetClass().WriteDataTableFile(strbuffer, m_nDownLoadFileStep, DataManager.GetClass().downFileList[m_nDownLoadFileStep]);

		// Progress is reported with the count before this file is added, so the first finished
		// file reports 0.
		DataManager.GetClass().SetAllResProcStep(m_nDownLoadCompleteCount);	//  자동패치 진도율 넣어준다 ( init % count )

		m_nDownLoadCompleteCount++;
		// Parsing starts only after the eighth finished file, in whatever order the files finish.
		// The versions are stored first, so a run that fails earlier leaves the stored versions
		// unchanged.
		if( m_nDownLoadCompleteCount >= 8) //다운로드 시작~ 마지막 파일 번호까지 채크
		{
			GLS.Inst.ConfigData.RESOURCEVer = DataManager.GetClass().m_nResourceVersion;
			GLS.Inst.ConfigData.APPVer = DataManager.GetClass().m_nAppVersion;
			DataManager.GetClass().StartParsing();
			Destroy(this.gameObject);
		}
	}
	
	private void NetworkErrorDele()
	{
		Application.Quit();//즉시 종료
	}

	private void Update()
	{
		loadingTime += Time.deltaTime;
		// An instance still alive after 10 seconds flags an error and starts parsing anyway, so a
		// stalled download does not hold up parsing.
		if( loadingTime > 10f)
		{
			DataManager.GetClass().m_bDataTableDownLoadError = true;
			DataManager.GetClass().StartParsing(); //다운로드 에러시에도 xml 파싱처리 해준다.
			Destroy(this.gameObject);
		}
	}
}
