/*
 * Shows a gift-box popup that either lists a box's contents or offers a reward to receive, chosen
 * by the mode stored with SetMessageText. LoadPopup instantiates the prefab and caches its child
 * objects. LateLoadPopup then reads their label components, blanks and hides everything, and fills
 * in the title, sprite, message and amounts for the chosen mode. The Action<bool> callback is
 * called with true by the receive button, or with false from DestroyPopup if it is still set, and
 * is cleared after either call.
 */
using UnityEngine;
using System;

public class GiftBoxPopup : PopupBase {
	public delegate void GiftBoxPopupDelegate();

	/// <summary>
	/// Mode set through SetMessageText: 0 shows the box contents with only the No button; 1 or more
	/// shows the receive button and the gem and key amounts from row m_nIndex - 1 of gemPoint and
	/// keyPoint.
	/// </summary>
	int m_nIndex;

	GameObject m_GUIParent;
	
	GameObject m_GiftBoxPopup;
	GameObject m_PopupParentObj;
	
	GameObject m_GiftBoxSpriteObj;
	GameObject m_GemSpriteObj;
	GameObject m_KeySpriteObj;
	GameObject m_MessageTextObj;
	GameObject m_TitleTextObj;
	GameObject m_GemTextObj;
	GameObject m_KeyTextObj;
	GameObject m_YesTextObj;
	GameObject m_NoTextObj;
	
	GameObject m_YesBtnObj;
	GameObject m_NoBtnObj;
	
	UISprite m_GiftBoxSprite;
	UILabel m_MessageText;
	UILabel m_TitleText;
	UILabel m_GemText;
	UILabel m_KeyText;
	UILabel m_YesText;
	UILabel m_NoText;
	
	/// <summary>
	/// Cleared after each call, so it runs at most once per assignment.
	/// </summary>
	Action<bool> m_GiftBoxCallBack;
	
	String m_MessageString;
	String m_TitleString;
	String m_GemString;
	String m_KeyString;
	
	public override void LoadPopup()
	{
		FindGameObjects ();
		m_GiftBoxPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;
	}
	
	public override void LateLoadPopup()
	{
		// Both content tables are read at the gift box number minus one, so the number from
		// GameDataManager must be 1 to 12; box 3 gives gem[2] = 10 and key[2] = 2.
		int[] gem = {40,80,10,40,80,10,40,80,10,40,80,10,};
		int[] key = {1,1,2,2,2,3,3,3,4,4,4,5,};
		
		// Read at m_nIndex - 1, so valid for modes 1 to 12; mode 2 shows 15 gems and 40 keys.
		int[] gemPoint ={10,15,20,25,30,35,40,45,50,60,70,80,};
		int[] keyPoint = {30,40,50,60,70,80,90,100,120,140,160,180,};
		
		int nIndex = GameDataManager.instance._giftBox;

		// Must follow LoadPopup, because it reads components from the cached child objects and
		// hides the optional parts that the steps below turn back on.
		InitUIControls ();
		//사운드
		GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);

		m_GiftBoxSpriteObj.SetActive (true);
		// The title key and sprite name append the box number; box 3 uses "giftBoxIconColor3" and
		// "item_gift_3".
		m_TitleString = Localization.Get ("giftBoxIconColor" + nIndex.ToString ());		

		
		m_GiftBoxSprite.spriteName = "item_gift_"+ nIndex.ToString ();

		
		if (m_nIndex == 0)
		{
			m_YesBtnObj.SetActive (false);
			m_NoBtnObj.SetActive (true);
		
			// The box's gem and key counts are passed as the two format arguments of the localized
			// text.
			m_MessageString = string.Format(Localization.Get ("giftBoxInfo"), gem[nIndex -1] ,key[nIndex -1]); 
		}
		else
		{
			m_YesBtnObj.SetActive (true);
			m_NoBtnObj.SetActive (false);
			
			m_GemSpriteObj.SetActive (true);
			m_KeySpriteObj.SetActive (true);
		
			if (m_nIndex == 1)
			{
				m_GemString = gemPoint[m_nIndex - 1].ToString();
				m_KeyString = keyPoint[m_nIndex - 1].ToString();
				m_MessageString = Localization.Get ("giftBoxNotYet1");
			}
			else if (m_nIndex >= 2)
			{
				m_GemString = gemPoint[m_nIndex - 1].ToString();
				m_KeyString = keyPoint[m_nIndex - 1].ToString();
				m_MessageString = Localization.Get ("giftBoxNotYet2");
			}
		}
		
		
		// InitUIControls blanked every label, and each one is filled only when a non-empty string
		// was prepared, so mode 0 leaves the gem and key text empty.
		if (m_MessageString != null && m_MessageString.Length > 0)
		{
			m_MessageText.text = m_MessageString;
		}

		if (m_TitleString != null && m_TitleString.Length > 0)
		{
			m_TitleText.text = m_TitleString;
		}
		
		if (m_GemString != null && m_GemString.Length > 0)
		{
			m_GemText.text = m_GemString;
		}
		
		if (m_KeyString != null && m_KeyString.Length > 0)
		{
			m_KeyText.text = m_KeyString;
		}

		
		
		m_YesText.text = Localization.Get ("receive");
		m_NoText.text = Localization.Get ("notYet");
	}

	public override void DestroyPopup()
	{	 
		// Reports false only if the callback is still set, that is, the receive button has not
		// already called and cleared it.
		if (m_GiftBoxCallBack != null) {
			m_GiftBoxCallBack (false);			
			m_GiftBoxCallBack = null;
		}
		
		Destroy (m_GiftBoxPopup);
	}
	
	/// <summary>
	/// Replaces any existing callback, whereas AddDelegate chains another one onto it.
	/// </summary>
	public void SetDelegate(Action<bool> dele) {
		m_GiftBoxCallBack = dele;
	}
	
	public void AddDelegate(Action<bool> dele) {
		m_GiftBoxCallBack += dele;
	}

	/// <summary>
	/// Only stores the mode; the text is built in LateLoadPopup, so this must be called before
	/// that.
	/// </summary>
	public void SetMessageText(int index)
	{
		m_nIndex = index;
	}
	
	/// <summary>
	/// Instantiates the prefab under the UI root and caches its children by path; if a path is
	/// missing, FindChild returns null and reading .gameObject throws.
	/// </summary>
	void FindGameObjects () {
		m_GUIParent = GLS.Inst.UIRootObj;
		
		m_GiftBoxPopup = GameObject.Instantiate(Resources.Load ("Prefabs/Popup/GiftBoxPopup")) as GameObject;
		m_GiftBoxPopup.transform.parent = m_GUIParent.transform;
		
		m_PopupParentObj = m_GiftBoxPopup.transform.FindChild ("Popup").gameObject;
		m_MessageTextObj = m_PopupParentObj.transform.FindChild ("MessageText/Text").gameObject;
		m_TitleTextObj = m_PopupParentObj.transform.FindChild ("MessageText/TitleText").gameObject;
		m_GemTextObj = m_PopupParentObj.transform.FindChild ("MessageText/GemText").gameObject;
		m_YesTextObj = m_PopupParentObj.transform.FindChild ("YesBtn/Text").gameObject;
		m_NoTextObj = m_PopupParentObj.transform.FindChild ("NoBtn/Text").gameObject;
		m_KeyTextObj = m_PopupParentObj.transform.FindChild ("MessageText/KeyText").gameObject;
		
		m_YesBtnObj = m_PopupParentObj.transform.FindChild ("YesBtn").gameObject;
		m_NoBtnObj = m_PopupParentObj.transform.FindChild ("NoBtn").gameObject;
		
		m_GiftBoxSpriteObj = m_PopupParentObj.transform.FindChild ("GiftBoxSprite").gameObject;
		
		m_GemSpriteObj = m_PopupParentObj.transform.FindChild ("GemSprite").gameObject;
		m_KeySpriteObj = m_PopupParentObj.transform.FindChild ("KeySprite").gameObject;
	}
	
	void InitUIControls ()
	{
		m_MessageText = m_MessageTextObj.GetComponent<UILabel> ();
		m_TitleText = m_TitleTextObj.GetComponent<UILabel> ();
		m_GemText = m_GemTextObj.GetComponent<UILabel> ();
		m_KeyText = m_KeyTextObj.GetComponent<UILabel> ();
		m_YesText = m_YesTextObj.GetComponent<UILabel> ();
		m_NoText = m_NoTextObj.GetComponent<UILabel> ();
				
		m_GiftBoxSprite = m_GiftBoxSpriteObj.GetComponent<UISprite> ();

		m_YesBtnObj.SetActive (false);
		m_NoBtnObj.SetActive (false);
		m_GiftBoxSpriteObj.SetActive (false);
		
		m_GemSpriteObj.SetActive (false);
		m_KeySpriteObj.SetActive (false);
		
		
		m_MessageText.text = String.Empty;
		m_TitleText.text =  String.Empty;
		m_GemText.text =  String.Empty;
		m_KeyText.text =  String.Empty;
		
		
		// onClick is assigned, not added to, so an earlier handler on the button is replaced.
		UIEventListener.Get(m_YesBtnObj).onClick = delegate(GameObject sender) {
			OnYesBtnClick();
		};
		
		UIEventListener.Get(m_NoBtnObj).onClick = delegate(GameObject sender) {
			OnNoBtnClick();
		};
	}

	void OnYesBtnClick()
	{
		// The callback is cleared before closing, so the destroy path does not also report false.
		if (m_GiftBoxCallBack != null) {
			m_GiftBoxCallBack (true);			
			m_GiftBoxCallBack = null;
		}
		GLS.Inst.PopupMgr.DestroyPopup (this);
	}
	
	void OnNoBtnClick()
	{
		// Declining only closes the popup; a pending callback receives false in DestroyPopup.
		GLS.Inst.PopupMgr.DestroyPopup(this);
	}
}
