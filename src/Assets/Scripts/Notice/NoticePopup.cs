/*
 * Shows the notices in GameData.Instance.mNotices one image at a time, then sets DataManager's
 * start type to FacebookLogin and destroys itself. Per-notice "hide for today" dates are read from
 * ten config fields at Start and written back when a button records one. Update skips any notice
 * whose stored date equals today. m_nNoticeCount is the current notice index, shared by Update and
 * both button handlers. m_bNoticeExit ensures each notice's image is loaded only once.
 */
using UnityEngine;

public class NoticePopup : MonoBehaviour
{	
	public static NoticePopup g_class = null;
	
	private GameObject m_ImageNoticeObj;
	private GameObject m_NoticeCheckBtnObj;
	public GameObject m_NoticeExitBtnObj;
	public GameObject m_NoticeDayBtnObj;
    
	private bool	m_bIsNotice;
	private bool	m_bNoticeCheck;
	private bool	m_bNoticeExit;
	
	private int		m_nTodayDate;
	private int		m_nNoticeCount;
	
	/// <summary>
	/// Slot i holds the Util.GetNowDate value saved for notice i, so at most ten notices are
	/// remembered.
	/// </summary>
	private int []	m_nNoticeData = new int[10];
	
	// Use this for initialization
	void Start () {
		g_class = this;
		
		m_bIsNotice = false;
		m_bNoticeCheck = false;
		// Starting true lets the first Update call SetUIDatas for notice 0.
		m_bNoticeExit = true;
		
		GetNoticeSaveData();
		
		m_nTodayDate = Util.GetNowDate();
		
		m_ImageNoticeObj = transform.FindChild("Background").gameObject;
		m_ImageNoticeObj.SetActive(false);
		
		m_NoticeCheckBtnObj = transform.FindChild("CheckBtn").gameObject;
		m_NoticeCheckBtnObj.SetActive(false);
		
		m_NoticeExitBtnObj = transform.FindChild("ExitBtn").gameObject;
		m_NoticeExitBtnObj.SetActive(false);
		
		m_NoticeDayBtnObj = transform.FindChild("DayBtn").gameObject;
		m_NoticeDayBtnObj.SetActive(false);
		
		InitHUD();
	}
	
	private void InitHUD()
	{
		// The check button's click does nothing. It is only shown or hidden by Update according to
		// m_bNoticeCheck.
		UIEventListener.Get(m_NoticeCheckBtnObj).onClick = delegate ( GameObject sender ) {
			
		};
		
		UIEventListener.Get(m_NoticeExitBtnObj).onClick = delegate ( GameObject sender ) {
			// Advances first, so m_nNoticeCount-1 below is the notice just closed. For example,
			// with 3 notices, closing notice 0 makes the count 1 and writes slot 0.
			m_nNoticeCount++;
			if(m_nNoticeCount >= GameData.Instance.mNotices.ToList().Count)
			{
				if(m_bNoticeCheck)
				{
					m_nNoticeData[m_nNoticeCount-1] = m_nTodayDate;
					SetNoticeSaveData();
				}
				
				DataManager.GetClass().m_nCurrentStartType = DataManager.UpdateType.FacebookLogin;
				DestroyObject(gameObject);
			}
			else
			{
				m_bNoticeExit = true;
				m_ImageNoticeObj.SetActive(false);
				m_NoticeExitBtnObj.SetActive(false);
				m_NoticeDayBtnObj.SetActive(false);
				m_NoticeCheckBtnObj.SetActive(false);
				
				if(m_bNoticeCheck)
				{
					m_nNoticeData[m_nNoticeCount-1] = m_nTodayDate;
					SetNoticeSaveData();
				}
				
				m_bNoticeCheck = false;
			}
		};
		
		// m_bNoticeCheck is false whenever a notice opens, so this toggle sets it true, and the
		// press saves today's date for the closed notice.
		UIEventListener.Get(m_NoticeDayBtnObj).onClick = delegate ( GameObject sender ) {
			m_bIsNotice = true;
			
			if(m_bNoticeCheck)
			{
				m_bNoticeCheck = false;
			}
			else
			{
				m_bNoticeCheck = true;
			}
			
			m_nNoticeCount++;
			if(m_nNoticeCount >= GameData.Instance.mNotices.ToList().Count)
			{
				if(m_bNoticeCheck)
				{
					m_nNoticeData[m_nNoticeCount-1] = m_nTodayDate;
					SetNoticeSaveData();
				}
				
				DataManager.GetClass().m_nCurrentStartType = DataManager.UpdateType.FacebookLogin;
				DestroyObject(gameObject);
			}
			else
			{
				m_bNoticeExit = true;
				m_ImageNoticeObj.SetActive(false);
				m_NoticeDayBtnObj.SetActive(false);
				m_NoticeExitBtnObj.SetActive(false);
				m_NoticeCheckBtnObj.SetActive(false);
				
				if(m_bNoticeCheck)
				{
					m_nNoticeData[m_nNoticeCount-1] = m_nTodayDate;
					SetNoticeSaveData();
				}
				
				m_bNoticeCheck = false;
			}
		};
	}
	
	// Update is called once per frame
	void Update () {
		// Skips a notice hidden today, and ends at once when there are no notices: the count
		// becomes 1, which is at least 0, so the object is destroyed.
		if((m_nNoticeData[m_nNoticeCount] == m_nTodayDate)||(GameData.Instance.mNotices.ToList().Count == 0))
		{
			m_nNoticeCount++;
			if(m_nNoticeCount >= GameData.Instance.mNotices.ToList().Count)
			{		
				DataManager.GetClass().m_nCurrentStartType = DataManager.UpdateType.FacebookLogin;
				DestroyObject(gameObject);
			}
		}
		else if(m_bNoticeExit)
		{
			SetUIDatas();
		}
		
		if(m_bIsNotice)
		{
			m_bIsNotice = false;
			if(m_bNoticeCheck)
			{
				m_NoticeCheckBtnObj.SetActive(true);
			}
			else if(!m_bNoticeCheck)
			{
				m_NoticeCheckBtnObj.SetActive(false);
			}
		}
	}
	
	void SetUIDatas()
	{
		// Reads the list at m_nNoticeCount+1, while the loader receives m_nNoticeCount itself.
		if(GameData.Instance.mNotices.Get(m_nNoticeCount+1).noticeImageUrl != null)
		{
			m_bNoticeExit = false;
			
			m_ImageNoticeObj.SetActive(true);
			// Image loading is handed to SimpleImageLoader. Clearing m_bNoticeExit above stops
			// Update from adding another loader until a button closes this notice.
			SimpleImageLoader m_simpleImageLoader = m_ImageNoticeObj.AddComponent<SimpleImageLoader>();
			m_simpleImageLoader.m_nType = 1;
			m_simpleImageLoader.m_nIndex = m_nNoticeCount;
			m_simpleImageLoader.m_nPosition = 0;
		}
	}
	
	/// <summary>
	/// Slot i maps to config field CHECKNotice(i+1). SetNoticeSaveData writes the same mapping
	/// back.
	/// </summary>
	private void GetNoticeSaveData()
	{
		m_nNoticeData[0] = GLS.Inst.ConfigData.CHECKNotice1;
		m_nNoticeData[1] = GLS.Inst.ConfigData.CHECKNotice2;
		m_nNoticeData[2] = GLS.Inst.ConfigData.CHECKNotice3;
		m_nNoticeData[3] = GLS.Inst.ConfigData.CHECKNotice4;
		m_nNoticeData[4] = GLS.Inst.ConfigData.CHECKNotice5;
		m_nNoticeData[5] = GLS.Inst.ConfigData.CHECKNotice6;
		m_nNoticeData[6] = GLS.Inst.ConfigData.CHECKNotice7;
		m_nNoticeData[7] = GLS.Inst.ConfigData.CHECKNotice8;
		m_nNoticeData[8] = GLS.Inst.ConfigData.CHECKNotice9;
		m_nNoticeData[9] = GLS.Inst.ConfigData.CHECKNotice10;
	}
	
	private void SetNoticeSaveData()
	{
		GLS.Inst.ConfigData.CHECKNotice1 = m_nNoticeData[0];
		GLS.Inst.ConfigData.CHECKNotice2 = m_nNoticeData[1];
		GLS.Inst.ConfigData.CHECKNotice3 = m_nNoticeData[2];
		GLS.Inst.ConfigData.CHECKNotice4 = m_nNoticeData[3];
		GLS.Inst.ConfigData.CHECKNotice5 = m_nNoticeData[4];
		GLS.Inst.ConfigData.CHECKNotice6 = m_nNoticeData[5];
		GLS.Inst.ConfigData.CHECKNotice7 = m_nNoticeData[6];
		GLS.Inst.ConfigData.CHECKNotice8 = m_nNoticeData[7];
		GLS.Inst.ConfigData.CHECKNotice9 = m_nNoticeData[8];
		GLS.Inst.ConfigData.CHECKNotice10 = m_nNoticeData[9];
	}
}
