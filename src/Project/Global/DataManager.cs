using UnityEngine;
using System.IO;

[AddComponentMenu("Project/Global/DataManager")]
/// <summary>
/// 시작 데이터 처리: 버전 확인 -> 테이블 다운로드(자동패치) -> 테이블 파싱.
/// </summary>
public class DataManager : MonoBehaviour
{
	// 시작 단계 (StartScene 이 진행)
	public enum UpdateType
	{
		None = 0,			// 시작 전
		VersionCheck,		// 버전 테이블 확인 (DownLoadVersionTable)
		DataTableDownLoad,	// 데이터 테이블 다운로드 (DownLoadDataTable)
		DataParsing,		// 테이블 로드 (GameData)
		Notice,				// 공지사항 (NoticePopup)
		FacebookLogin,		// 로그인, 저장 데이터 로드
	}

	public static DataManager s_Instance = null;

	public UpdateType m_nCurrentStartType = UpdateType.None;

	public int m_nResourceVersion = GLConst.g_nClientVersion;
	public int m_nAppVersion = GLConst.g_nAppVersion;

	public string m_strDownVersionTableUrl = GLConst.DATATABLE_IP + "/version_Info.txt";
	public string[] downFileList = { "quest_Info.txt", "weapon_Info.txt", "treasure_Info.txt", "item_Info.txt",
									"gem_Info.txt", "hero_Info.txt", "field_Info.txt", "notice_Info.txt" };	// GLConst.DB_QUEST ~ DB_NOTICE
	public string[] m_strDownDataTableUrl;

	public bool m_bDataTableDownLoadError = false;
	public int m_nResProcPercent = 0;	// 자동패치 진도율

	public Texture2D[] m_NoticePopupTexture;	// 공지 이미지 (공지 하나에 하나)

	public bool m_bFacebookDataLoad = false;
	public bool m_bExitAwsSave = false;
	public long startTimeSessions;

	public static DataManager GetClass()
	{
		return s_Instance;
	}

	void Awake()
	{
		s_Instance = this;

		m_strDownDataTableUrl = new string[downFileList.Length];
		for (int i = 0; i < downFileList.Length; i++)
		{
			m_strDownDataTableUrl[i] = GLConst.DATATABLE_IP + "/" + downFileList[i];
		}
	}

	// 버전 확인부터 시작
	public void StartVersionCheck()
	{
		m_nCurrentStartType = UpdateType.VersionCheck;
		new GameObject("DownLoadVersionTable").AddComponent<DownLoadVersionTable>();
	}

	// 버전 확인 후, 다운로드 완료, 에러, 타임아웃 시 호출된다. (한번만 처리)
	public void StartParsing()
	{
		if (m_nCurrentStartType != UpdateType.VersionCheck && m_nCurrentStartType != UpdateType.DataTableDownLoad)
			return;

		// 리소스 버전이 바뀌었으면 테이블을 먼저 받는다.
		if (m_nCurrentStartType == UpdateType.VersionCheck && !m_bDataTableDownLoadError && GLS.Inst.ConfigData.RESOURCEVer != m_nResourceVersion)
		{
			m_nCurrentStartType = UpdateType.DataTableDownLoad;

			GameObject obj = new GameObject("DownLoadDataTable");
			for (int i = 0; i < downFileList.Length; i++)
			{
				obj.AddComponent<DownLoadDataTable>().m_nDownLoadFileStep = i;
			}
			return;
		}

		// 테이블 로드가 끝나면 GameData.DbLoadComplete 가 FacebookLogin 으로 넘긴다.
		m_nCurrentStartType = UpdateType.DataParsing;
		if (m_bDataTableDownLoadError)
			GameData.Instance.LoadClient();		// 클라이언트 기본 테이블
		else
			GameData.Instance.Load();
	}

	public void WriteDataTableFile(string data, int step, string fileName)
	{
		File.WriteAllText(Application.temporaryCachePath + "/" + fileName, data);
	}

	public void SetAllResProcStep(int step)
	{
		m_nResProcPercent = (step + 1) * 100 / downFileList.Length;
	}

	// 받다 만 자동패치 파일 삭제
	public void deleteAutoPatch()
	{
		for (int i = 0; i < downFileList.Length; i++)
		{
			string path = Application.temporaryCachePath + "/" + downFileList[i];
			if (File.Exists(path))
				File.Delete(path);
		}
	}
}
