/*
 * Shows a notice that a hero is now unlocked: the hero's name in two localized lines, its sprite,
 * and an OK button that closes the popup. SetMessageText does the whole setup, instantiating the
 * prefab, looking up components and wiring the button, so it must run before LoadPopup, which only
 * rescales objects that SetMessageText created. The parameterless callback runs once when the
 * popup is destroyed.
 */
using UnityEngine;
using System;

public class HeroUnlockPopup : PopupBase {
	public delegate void HeroUnlockPopupDelegate();
	
	GameObject m_GUIParent;
	
	GameObject m_HeroUnlockPopup;
	GameObject m_PopupParentObj;
	
	GameObject m_HeroSpriteObj;
	GameObject m_MessageTextObj;
	GameObject m_InfoTextObj;
	GameObject m_YesTextObj;
	
	GameObject m_YesBtnObj;
	
	UISprite m_HeroSprite;
	UILabel m_MessageText;
	UILabel m_InfoText;
	UILabel m_YesText;
	
	/// <summary>
	/// Takes no result; DestroyPopup calls it once and then clears it.
	/// </summary>
	HeroUnlockPopupDelegate m_AlertCallBack;
	
	public override void LoadPopup()
	{
		// m_HeroUnlockPopup is assigned only in SetMessageText, so that call must come first.
		m_HeroUnlockPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;
	}
	
	public override void LateLoadPopup()
	{
		GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
	}

	public override void DestroyPopup()
	{	 
		if (m_AlertCallBack != null) {
			m_AlertCallBack ();			
			m_AlertCallBack = null;
		}
		Destroy (m_HeroUnlockPopup);
	}
	
	public void SetDelegate(HeroUnlockPopupDelegate dele) {
		m_AlertCallBack = dele;
	}
	
	public void AddDelegate(HeroUnlockPopupDelegate dele) {
		m_AlertCallBack += dele;
	}
	
	/// <summary>
	/// Each call instantiates a new copy of the prefab; the index picks the name key, so 3 reads
	/// "heroName3" and inserts it into both "heroPopupUnlock1" and "heroPopupUnlock2".
	/// </summary>
	public void SetMessageText(int index,String heroSprite)
	{
		FindGameObjects ();
		InitUIControls ();	
		
		
		m_MessageText.text = string.Format (Localization.Get ("heroPopupUnlock1"), Localization.Get ("heroName" + index.ToString()));
		m_InfoText.text = string.Format (Localization.Get ("heroPopupUnlock2"), Localization.Get ("heroName" + index.ToString()));  
		m_YesText.text = Localization.Get ("ok");

		m_HeroSprite.spriteName = heroSprite;

	}
	
	void FindGameObjects () {
		m_GUIParent = GLS.Inst.UIRootObj;
		
		m_HeroUnlockPopup = GameObject.Instantiate(Resources.Load ("Prefabs/Popup/HeroUnlockPopup")) as GameObject;
		m_HeroUnlockPopup.transform.parent = m_GUIParent.transform;
		
		m_PopupParentObj = m_HeroUnlockPopup.transform.FindChild ("Popup").gameObject;
		
		m_HeroSpriteObj =  m_PopupParentObj.transform.FindChild ("HeroPanel/HeroSprite").gameObject;
		m_MessageTextObj = m_PopupParentObj.transform.FindChild ("MessageText/Text").gameObject;
		m_InfoTextObj = m_PopupParentObj.transform.FindChild ("MessageText/InfoText").gameObject;
		m_YesTextObj = m_PopupParentObj.transform.FindChild ("YesBtn/Text").gameObject;
				
		m_YesBtnObj = m_PopupParentObj.transform.FindChild ("YesBtn").gameObject;
	}
	
	void InitUIControls ()
	{
		m_HeroSprite = m_HeroSpriteObj.GetComponent<UISprite> ();
		m_MessageText = m_MessageTextObj.GetComponent<UILabel> ();
		m_InfoText = m_InfoTextObj.GetComponent<UILabel> ();
		m_YesText = m_YesTextObj.GetComponent<UILabel> ();
		
		UIEventListener.Get(m_YesBtnObj).onClick = delegate(GameObject sender) {
			OnYesBtnClick();
		};
	}
	
	void OnYesBtnClick()
	{
		// The OK button only closes the popup; any callback runs in DestroyPopup.
		GLS.Inst.PopupMgr.DestroyPopup(this);
	}
}
