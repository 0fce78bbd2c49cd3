/*
 * Builds a two-button popup that reports the player's choice through a bool callback.
 * SetMessageText must run first: it instantiates the prefab, finds its child objects, caches the
 * labels and wires the click handlers. Only after that can the PopupBase hooks reset the scale and
 * play the open sound. Yes sends true and clears the callback before asking the popup manager to
 * destroy the popup. DestroyPopup sends false only if a callback is still set, so a listener hears
 * at most one result.
 */
using UnityEngine;
using System;


public class AdFairyPopup : PopupBase
{
	/// <summary>
	/// FindGameObjects fills these; they stay null until SetMessageText has run.
	/// </summary>
	private GameObject	 m_GUIParent,
						 m_AdFairyPopup,
						 m_PopupParentObj,
						 m_MessageTextObj,
						 m_TitleTextObj,
						 m_YesTextObj,
						 m_NoTextObj,
						 m_YesBtnObj,
						 m_NoBtnObj;
	
	
	private UILabel		 m_MessageText,
						 m_TitleText,
						 m_YesText,
						 m_NoText;
	
	/// <summary>
	/// SetDelegate replaces every listener, while AddDelegate appends to the multicast list.
	/// </summary>
	private Action<bool> 	 m_ConfirmCallBack;
	
	private string		 m_MessageString;
	private string		 m_TitleString;

	
	public override void LoadPopup()
	{
		m_AdFairyPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;
	}
	
	
	public override void LateLoadPopup()
	{
		GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
	}
	
	
	public override void DestroyPopup()
	{
		// A callback still set here means Yes never fired, so listeners learn the popup closed
		// without a yes.
		if(m_ConfirmCallBack != null)
		{
			m_ConfirmCallBack(false);
			m_ConfirmCallBack = null;
		}
		
		UnityEngine.Object.Destroy(m_AdFairyPopup);
	}
	
	
	public void SetDelegate(Action<bool> dele)	
	{
		m_ConfirmCallBack = dele;
	}
	
	
	public void AddDelegate(Action<bool> dele)	
	{
		m_ConfirmCallBack += dele;
	}
	
	
	public void SetMessageText()
	{
		FindGameObjects();
		InitUIControls();
		
		m_TitleText.text = Localization.Get("adFairTapTitle");
		m_MessageText.text = Localization.Format("adFairTapInfo", Util.DoubleToStringPrint(GameUIManager.instance.QuestBonusGold()));
		
		// The yes label offers the Facebook share until the stored share date equals today's
		// value, then offers watching instead.
		if (GLS.Inst.ConfigData.GameFacebookShare != Util.GetNowDate())
		{
			m_YesText.text = Localization.Get("faceBook");
		}
		else
		{
			m_YesText.text = Localization.Get("watch");
		}
		
		m_NoText.text = Localization.Get("close");
	}
	
	
	private void FindGameObjects()
	{
		m_GUIParent      = GLS.Inst.UIRootObj;		
		m_AdFairyPopup   = Instantiate(Resources.Load("Prefabs/Popup/AdFairyPopup")) as GameObject;
		
		// Parenting under the UI root keeps the popup inside the UI hierarchy.
		m_AdFairyPopup.transform.parent = m_GUIParent.transform;
		
		m_PopupParentObj = m_AdFairyPopup.transform.FindChild("Popup").gameObject;
		m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
		m_TitleTextObj = m_PopupParentObj.transform.FindChild("MessageText/TitleText").gameObject;
		m_YesTextObj = m_PopupParentObj.transform.FindChild("FacebookBtn/Text").gameObject;
		m_NoTextObj = m_PopupParentObj.transform.FindChild("CloseBtn/Text").gameObject;
		m_YesBtnObj		 = m_PopupParentObj.transform.FindChild("FacebookBtn").gameObject;
		m_NoBtnObj		 = m_PopupParentObj.transform.FindChild("CloseBtn").gameObject;
	}
	
	
	private void InitUIControls()
	{
		m_MessageText 	 = m_MessageTextObj		 .GetComponent<UILabel>();
		m_TitleText 	 = m_TitleTextObj		 .GetComponent<UILabel>();
		m_YesText 		 = m_YesTextObj			 .GetComponent<UILabel>();
		m_NoText		 = m_NoTextObj			 .GetComponent<UILabel>();
		
		UIEventListener.Get(m_YesBtnObj).onClick   = delegate { OnYesBtnClick(); };
		UIEventListener.Get(m_NoBtnObj ).onClick   = delegate { OnNoBtnClick();  };
	}
	
	
	private void OnYesBtnClick()
	{
		if(m_ConfirmCallBack != null)
		{
			m_ConfirmCallBack(true);
			// Clearing here stops DestroyPopup from also sending false after this true.
			m_ConfirmCallBack = null;
		}
		
		GLS.Inst.PopupMgr.DestroyPopup(this);
	}
	
	
	private void OnNoBtnClick()
	{
		// Leaves the callback set, so DestroyPopup, when it runs, reports false.
		GLS.Inst.PopupMgr.DestroyPopup(this);
	}
}
