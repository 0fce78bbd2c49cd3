/*
 * Shows a hero's details and lets the player spend gems to raise that hero's level. SetMessageText
 * must come first: it stores the hero index and level, and writes each text straight to its label
 * if the labels already exist, or caches it in a field. LoadPopup instantiates the prefab and
 * finds its children. LateLoadPopup reads the components, sets the level gauge and the upgrade
 * button state, and copies the cached strings into the labels. The upgrade button opens a
 * GemBuyPopup, and its confirmation deducts gems, raises the level in GameDataManager and
 * refreshes the view through HeroUpdate.
 */
using UnityEngine;
using System;

public class HeroPopup : PopupBase {
	public delegate void HeroPopupDelegate();
	/// <summary>
	/// Gem cost for each hero, read at the hero index minus one, so valid hero indexes are 1 to 4.
	/// </summary>
	int[] GemLevelUpBuy = {49,49,49,49,};
	
	/// <summary>
	/// A float, so the gauge division is not integer division; an upgrade is allowed while level -
	/// 1 is below 20, so level 20 can still rise to 21 but 21 cannot.
	/// </summary>
	const float LEVELMAX = 20;
	GameObject m_GUIParent;
	
	GameObject m_HeroPopup;
	GameObject m_PopupParentObj;
	
	GameObject m_HeroSpriteObj;
	GameObject m_MessageTextObj;
	GameObject m_NameTextObj;
	GameObject m_PersonalityTextObj;
	
	GameObject m_GemTextObj;
	GameObject m_UnlockTextObj;
	
	GameObject m_specialAbilityTextObj;
	GameObject m_heroesTextObj;
	
	GameObject m_ExitBtnObj;
	GameObject m_SpecialPlusBtnObj;
	GameObject m_SpecialMaskObj;
	GameObject m_SpecialGuageUpObj;

	
	UISprite m_HeroSprite;
	UISprite m_SpecialGuageUp;
	UISprite m_SpecialMask;
	
	UILabel m_MessageText;
	UILabel m_NameText;
	UILabel m_PersonalityText;
	UILabel m_GemText;
	UILabel m_UnlockText;
	
	UILabel m_specialAbilityText;
	UILabel m_heroesText;

	HeroPopupDelegate m_HeroCallBack;
	
	String m_MessageString;
	String m_NameString;
	String m_PersonalityString;

	String m_GemString;

	String m_SpriteString;
	String m_UnlockString;
	
	/// <summary>
	/// Cached copy of the hero's level from GameDataManager; 0 means locked, and CheckBtnOpen then
	/// keeps the upgrade closed.
	/// </summary>
	int m_nLevel;
	int m_nHeroIndex;

	

	public override void LoadPopup()
	{
		FindGameObjects ();
		m_HeroPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;

	}
	
	public override void LateLoadPopup()
	{
		
		// InitUIControls reads m_nHeroIndex for the gauge, so SetMessageText has to have run
		// before this.
		InitUIControls ();

		//사운드
		GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);

		// These copy in the strings that SetMessageText cached because it ran before the labels
		// were looked up.
		if (m_MessageString != null && m_MessageString.Length > 0) {
			m_MessageText.text = m_MessageString;		
		}
		
		if (m_NameString != null && m_NameString.Length > 0) {
			m_NameText.text = m_NameString;
		}
		
		if (m_PersonalityText != null && m_PersonalityString.Length > 0) {
			m_PersonalityText.text = m_PersonalityString;
		}
				
		if (m_GemText != null && m_GemString.Length > 0) {
			m_GemText.text = m_GemString;
		}

		if (m_UnlockText != null && m_UnlockString.Length > 0) {
			m_UnlockText.text = m_UnlockString;
		}

		if (m_SpriteString != null && m_SpriteString.Length > 0) {
			m_HeroSprite.spriteName = m_SpriteString;
		}
	
		m_specialAbilityText.text = Localization.Get("specialAbility");
	    m_heroesText.text = Localization.Get("heroes");
		
	
	}

	public override void DestroyPopup()
	{	 
		
		// The callback takes no result; it runs once when the popup is destroyed and is then
		// cleared.
		if (m_HeroCallBack != null) {
			m_HeroCallBack ();			
			m_HeroCallBack = null;
		}
		Destroy (m_HeroPopup);
	}
	
	public void SetDelegate(HeroPopupDelegate dele) {
		m_HeroCallBack = dele;
	}
	
	public void AddDelegate(HeroPopupDelegate dele) {
		m_HeroCallBack += dele;
	}
	
	public void SetMessageText(int index, String heroSprite)
	{		
		

		m_nHeroIndex = index;		
		// The hero index is 1-based, so index 1 reads _heroLevel[0].
		m_nLevel = GameDataManager.instance._heroLevel[m_nHeroIndex - 1];


		// Hero 1 never gets an unlock hint; heroes 2 to 4 show heroUnlock1 to heroUnlock3 only
		// while their level is 0.
		String unlock =  String.Empty;

		if (m_nHeroIndex == 1) {
			unlock= String.Empty;
		}
		
		if (m_nHeroIndex == 2) {
			if (GameDataManager.instance._heroLevel [m_nHeroIndex - 1] == 0) {
				unlock= Localization.Get ("heroUnlock1");
			} else { 
				unlock= String.Empty;
			}
		}
		
		if (m_nHeroIndex == 3) {
			if (GameDataManager.instance._heroLevel [m_nHeroIndex - 1] == 0) {
				unlock= Localization.Get ("heroUnlock2");
			} else { 
				unlock= String.Empty;
			}
		}
		
		if (m_nHeroIndex == 4) {

			if (GameDataManager.instance._heroLevel [m_nHeroIndex - 1] == 0) {
				unlock= Localization.Get ("heroUnlock3");
			} else { 
				unlock= String.Empty;
			}
		}
		
		// Each text goes to its label if InitUIControls has already run, or otherwise into a field
		// that LateLoadPopup copies later; each key appends the index, as in "heroInfo2".
		if (m_MessageText == null) {	
			
			m_MessageString = Localization.Get ("heroInfo" + index.ToString());
		} else {
			m_MessageText.text = Localization.Get ("heroInfo" + index.ToString());
		}
	
		if (m_NameText == null) {		
			m_NameString = Localization.Get ("heroName" + index.ToString());
		} else {
			m_NameText.text = Localization.Get ("heroName" + index.ToString());
		}

		if (m_PersonalityText == null) {
			m_PersonalityString = Localization.Get ("heroSpecial" + index.ToString());
		} else {
			m_PersonalityText.text = Localization.Get ("heroSpecial" + index.ToString());
		}
					
		if (m_UnlockText == null) {			
			m_UnlockString =  unlock;
		} else {
			m_UnlockText.text = unlock;
		}

		if (m_HeroSprite == null) {	
			m_SpriteString =  heroSprite;
		} else {
			m_HeroSprite.spriteName =  heroSprite;
		}


		// At level 5, 4 < 20, so the price from GemLevelUpBuy is shown; at level 21, 20 is not
		// below 20, so the localized "max" text is shown.
		if (m_GemText == null) {
			if (m_nLevel - 1 < LEVELMAX)
				m_GemString = GemLevelUpBuy [m_nHeroIndex - 1].ToString ();
			else {
				m_GemString = Localization.Get("max");
			}
		} else{
			if (m_nLevel - 1 < LEVELMAX)
				m_GemText.text = GemLevelUpBuy[m_nHeroIndex - 1].ToString();
			else
			{
				 m_GemText.text = Localization.Get("max");
			}
		}
	}

	void FindGameObjects () {
		m_GUIParent = GLS.Inst.UIRootObj;

		m_HeroPopup = GameObject.Instantiate(Resources.Load ("Prefabs/Popup/HeroPopup")) as GameObject;
		m_HeroPopup.transform.parent = m_GUIParent.transform;
		
		m_PopupParentObj = m_HeroPopup.transform.FindChild ("Popup").gameObject;

		m_HeroSpriteObj = m_PopupParentObj.transform.FindChild ("HeroPanel/HeroSprite").gameObject;
		m_SpecialGuageUpObj = m_PopupParentObj.transform.FindChild ("SpecialGuageUpSprite").gameObject;

		m_MessageTextObj = m_PopupParentObj.transform.FindChild ("MessageText/SpeechText").gameObject;
		m_NameTextObj = m_PopupParentObj.transform.FindChild ("MessageText/NameText").gameObject;
		m_PersonalityTextObj = m_PopupParentObj.transform.FindChild ("MessageText/PersonalityText").gameObject;
		
		m_GemTextObj = m_PopupParentObj.transform.FindChild ("SpecialPlus/GemText").gameObject;
		m_UnlockTextObj = m_PopupParentObj.transform.FindChild ("MessageText/UnlockText").gameObject;
		m_specialAbilityTextObj = m_PopupParentObj.transform.FindChild ("MessageText/SpecialText").gameObject;
		
		m_heroesTextObj = m_PopupParentObj.transform.FindChild ("BarNameSprite/NameText").gameObject;
		m_ExitBtnObj = m_PopupParentObj.transform.FindChild ("ExitBtn").gameObject;

		m_SpecialPlusBtnObj = m_PopupParentObj.transform.FindChild ("SpecialPlus/SpecialPlusOn").gameObject;
		m_SpecialMaskObj = m_PopupParentObj.transform.FindChild ("SpecialPlus/SpriteGemMask").gameObject;
	}
	
	void InitUIControls ()
	{
		m_MessageText = m_MessageTextObj.GetComponent<UILabel> ();
		m_NameText = m_NameTextObj.GetComponent<UILabel> ();
		m_PersonalityText = m_PersonalityTextObj.GetComponent<UILabel> ();
		m_GemText = m_GemTextObj.GetComponent<UILabel> ();
		m_UnlockText = m_UnlockTextObj.GetComponent<UILabel> ();
		
		m_specialAbilityText = m_specialAbilityTextObj.GetComponent<UILabel> ();
		m_heroesText = m_heroesTextObj.GetComponent<UILabel> ();

		m_HeroSprite = m_HeroSpriteObj.GetComponent<UISprite> ();
		m_SpecialGuageUp = m_SpecialGuageUpObj.GetComponent<UISprite> ();
		m_SpecialMask = m_SpecialMaskObj.GetComponent<UISprite> ();

		// Clears the sprite so that nothing shows until LateLoadPopup sets the cached sprite name.
		m_HeroSprite.spriteName = null;

		// The gauge fills in twentieths from level 1: level 5 gives (5 - 1) / 20 = 0.2, and level
		// 21 gives 1.
		m_SpecialGuageUp.fillAmount = (GameDataManager.instance._heroLevel[m_nHeroIndex - 1]-1) / LEVELMAX;


		// When no upgrade is possible, the plus button is hidden, the mask is shown and the price
		// is greyed with no outline; otherwise the button shows and the price is outlined.
		if (CheckBtnOpen () == false) {
			m_SpecialPlusBtnObj.SetActive (false);
			m_SpecialMask.enabled = true;

			m_GemText.effectStyle = UILabel.Effect.None;
 			m_GemText.color = new Color(193/255f, 193/255f, 193/255f);
		} else {
			m_SpecialPlusBtnObj.SetActive (true);
			m_SpecialMask.enabled = false;

			m_GemText.effectStyle = UILabel.Effect.Outline;
			m_GemText.effectColor = new Color(90/255f, 46/255f, 26/255f);
			m_GemText.color = new Color(245/255f, 221/255f, 191/255f);
		}

		UIEventListener.Get (m_ExitBtnObj).onClick = delegate(GameObject sender) {
			OnExitBtnClick ();
		};

		// Clicks do nothing while the hero's stored level is 0.
		UIEventListener.Get (m_SpecialPlusBtnObj).onClick = delegate(GameObject sender) {
			if (GameDataManager.instance._heroLevel [m_nHeroIndex - 1] > 0) {
				OnSpecialPlusBtnClick ();
			}
		};
	}
	
	/// <summary>
	/// Reruns the button styling, price text and gauge from InitUIControls after a purchase has
	/// changed the level and the gem count.
	/// </summary>
	void HeroUpdate()
	{
		if (CheckBtnOpen () == false) {
			m_SpecialPlusBtnObj.SetActive (false);
			m_SpecialMask.enabled = true;
			
			m_GemText.effectStyle = UILabel.Effect.None;
			m_GemText.color = new Color(193/255f, 193/255f, 193/255f);
		} else {
			m_SpecialPlusBtnObj.SetActive (true);
			m_SpecialMask.enabled = false;
			
			m_GemText.effectStyle = UILabel.Effect.Outline;
			m_GemText.effectColor = new Color(90/255f, 46/255f, 26/255f);
			m_GemText.color = new Color(245/255f, 221/255f, 191/255f);
		}

		if (m_GemText == null) {
			if (m_nLevel - 1 < LEVELMAX)
				m_GemString = GemLevelUpBuy [m_nHeroIndex - 1].ToString ();
			else {
				m_GemString = Localization.Get("max");
			}
		} else{
			if (m_nLevel - 1 < LEVELMAX)
				m_GemText.text = GemLevelUpBuy[m_nHeroIndex - 1].ToString();
			else
			{
				m_GemText.text = Localization.Get("max");
			}
		}
		
		m_SpecialGuageUp.fillAmount = (GameDataManager.instance._heroLevel[m_nHeroIndex - 1]-1) / LEVELMAX;
	}

	/// <summary>
	/// Open only for an unlocked hero below the cap whose price the player's gems cover; at level 3
	/// with a price of 49, 60 gems opens it and 40 does not.
	/// </summary>
	bool CheckBtnOpen()
	{
		bool bOpen = false;

		if (m_nLevel > 0 && m_nLevel - 1  < LEVELMAX && GameDataManager.instance._gem >= GemLevelUpBuy [m_nHeroIndex - 1]) {
			bOpen = true;
		}
		
		return bOpen;
	}

	void OnExitBtnClick()
	{
		GLS.Inst.PopupMgr.DestroyPopup (this);
	}

	void OnSpecialPlusBtnClick()
	{
		// The gem popup only shows the purchase text and price; the level changes only when it
		// reports true to HeroBuyConfirmDele.
		GemBuyPopup gemBuy = GLS.Inst.PopupMgr.ShowPopup (PopupType.GemBuy) as GemBuyPopup;
		
		gemBuy.SetMessageText (string.Format(Localization.Get("gemBuy"),"Hero Level Up"), GemLevelUpBuy [m_nHeroIndex - 1].ToString ());
		gemBuy.SetDelegate (HeroBuyConfirmDele);

	}

	/// <summary>
	/// Rechecks the cap before spending gems, then reloads m_nLevel from GameDataManager so that
	/// CheckBtnOpen and the price text in HeroUpdate see the new level.
	/// </summary>
	void HeroBuyConfirmDele(bool buy)
	{
		if (buy) {
			if (m_nLevel - 1 < LEVELMAX) {
				GameDataManager.instance._gem -= GemLevelUpBuy [m_nHeroIndex - 1];
				GameDataManager.instance._heroLevel[m_nHeroIndex - 1]++;
				m_nLevel =  GameDataManager.instance._heroLevel[m_nHeroIndex - 1];
			}
			HeroUpdate ();
		}
	}
}
