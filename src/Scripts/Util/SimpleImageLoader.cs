/*
 * Shows a notice popup image on the UITexture of the same GameObject. It uses the texture cached
 * in DataManager for this notice index, or downloads the image once and stores it in that cache.
 * Both paths enable NoticePopup's exit and day buttons when the popup exists, then invoke the
 * load-end callback once and clear it. The cached path runs synchronously inside Start, so a
 * callback set after Start misses it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleImageLoader : MonoBehaviour
{
	//------ 노티스 이미지 저장용 ---------
	public int m_nIndex = 0;
	public int m_nType = 0;
	public int m_nPosition = 0;
	//---------------------------------------
	
	UITexture m_NoticeImage = null;			// 공지사항 이미지
	System.Action m_ImageLoadEndCallBack = null;
		
	// Use this for initialization
	void Start()
	{
		m_NoticeImage = this.gameObject.GetComponent<UITexture>();
		m_NoticeImage.mainTexture = null;
		

		// m_nIndex selects the cache slot; an empty slot triggers the download.
		if(DataManager.GetClass().m_NoticePopupTexture[m_nIndex] == null)
		{
			StartCoroutine(LoadSaveNoticeImage());
		}
		else
		{
			LoadNoticeImage();
		}
	}
	
	public void SetDelegate(System.Action dele)
	{
		m_ImageLoadEndCallBack = dele;
	}
	
	public void AddDelegate(System.Action dele)
	{
		m_ImageLoadEndCallBack += dele;
	}
	
	IEnumerator LoadSaveNoticeImage( ) 
	{		
		WWW www		= null;
		string strUrl = string.Empty;

		// The notice lookup uses m_nIndex + 1, so cache slot 0 corresponds to notice 1.
		strUrl = "https://notice-images.example/" + GameData.Instance.mNotices.Get(m_nIndex + 1).noticeImageUrl + ".png";
		www = new WWW(strUrl);
		yield return www;

		if(www.isDone && www.error == null) 
		{
			Texture2D noticeTexture = www.texture;
			DataManager.GetClass().m_NoticePopupTexture[m_nIndex] = noticeTexture;
			m_NoticeImage.mainTexture = noticeTexture;			

			if(NoticePopup.g_class)
			{
				NoticePopup.g_class.m_NoticeExitBtnObj.SetActive(true);
				NoticePopup.g_class.m_NoticeDayBtnObj.SetActive(true);
			}
		}
		else
		{
			// If the download fails, the start type is switched to FacebookLogin and the whole
			// popup object is destroyed, not just this loader.
			DataManager.GetClass().m_nCurrentStartType = DataManager.UpdateType.FacebookLogin;
			Destroy(NoticePopup.g_class.gameObject);
		}

		if(m_ImageLoadEndCallBack != null)
		{
			m_ImageLoadEndCallBack();
			m_ImageLoadEndCallBack = null;
		}

		// Only the download path removes this component; the texture stays on the UITexture. The
		// cached path keeps the component and hides the global loading UI instead.
		Destroy(this);
	}
	
	void LoadNoticeImage()
	{
		Texture2D pNoticeTexture = null;
		pNoticeTexture = DataManager.GetClass().m_NoticePopupTexture[m_nIndex];
		m_NoticeImage.mainTexture = pNoticeTexture;

		if(NoticePopup.g_class)
		{
			NoticePopup.g_class.m_NoticeExitBtnObj.SetActive(true);
			NoticePopup.g_class.m_NoticeDayBtnObj.SetActive(true);
		}

		if(m_ImageLoadEndCallBack != null)
		{
			m_ImageLoadEndCallBack();
			m_ImageLoadEndCallBack = null;
		}
		
		GLS.Inst.LoadingUI.Show(false);
	}
}
