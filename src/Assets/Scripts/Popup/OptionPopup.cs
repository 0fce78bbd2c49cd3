/*
 * Builds and runs the options popup. SetMessageText instantiates the prefab under the UI root,
 * caches its child objects and labels, and wires the click and language-change handlers. It then
 * positions the sound and alarm knobs, picks the Facebook and achievement buttons, and fills the
 * localized text. LoadPopup only resets scale, and it depends on SetMessageText having run first,
 * because that is the only place the popup objects are assigned. Clicks toggle settings in
 * GLS.Inst.ConfigData, open other popups through GLS.Inst.PopupMgr, or call the Facebook SDK and
 * the GameCenterMgr/GPGSMgr managers. Closing fires the option callback once and destroys the
 * instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class OptionPopup : PopupBase
{
	public delegate void OptionPopupDelegate();

	private GameObject m_GUIParent;

	private GameObject m_OptionPopup;
	private GameObject m_PopupParentObj;
	private GameObject m_BtnSoundSpriteObj;
	private GameObject m_BtnAlarmSpriteObj;
	private GameObject m_LanguageSpriteObj;
	private GameObject m_BtnLikeSpriteObj;
	private GameObject m_BtnInviteSpriteObj;
	private GameObject m_BtnStatsSpriteObj;
	private GameObject m_BtnCouponSpriteObj;
	private GameObject m_BtnPrivacySpriteObj;
	private GameObject m_BtnFanPageSpriteObj;
	private GameObject m_BtnFacebookLoginSpriteObj;
	private GameObject m_BtnFacebookLogoutSpriteObj;
	private GameObject m_AchievementsSpriteObj;
	private GameObject m_AchieveSpriteObj;
	private GameObject m_LeaderSpriteObj;

	private GameObject m_TitleTextObj;
	private GameObject m_SoundOnTextObj;
	private GameObject m_SoundOffTextObj;
	private GameObject m_AlarmOnTextObj;
	private GameObject m_AlarmOffTextObj;
	private GameObject m_LanguageTextObj;
	private GameObject m_StatsTextObj;
	private GameObject m_InviteTextObj;
	private GameObject m_CouponTextObj;
	private GameObject m_PrivacyTextObj;
	private GameObject m_LikeTextObj;
	private GameObject m_FanpageTextObj;
	private GameObject m_FacebookLoginTextObj;
	private GameObject m_FacebookLogoutTextObj;
	private GameObject m_AchievementsTextObj;
	private GameObject m_AchieveTextObj;
	private GameObject m_LeaderTextObj;
	private GameObject m_IdTextObj;

	private GameObject m_LikeMaskObj;
	private GameObject m_ExitBtnObj;

	private GameObject m_LanguagePopupListObj;



	private UILabel m_TitleText;
	private UILabel m_SoundOnText;
	private UILabel m_SoundOffText;
	private UILabel m_AlarmOnText;
	private UILabel m_AlarmOffText;
	private UILabel m_LanguageText;
	private UILabel m_StatsText;
	private UILabel m_InviteText;
	private UILabel m_CouponText;
	private UILabel m_PrivacyText;
	private UILabel m_LikeText;
	private UILabel m_FanpageText;
	private UILabel m_FacebookLoginText;
	private UILabel m_FacebookLogoutText;
	private UILabel m_AchievementsText;
	private UILabel m_AchieveText;
	private UILabel m_LeaderText;
	private UILabel m_IdText;

	private UIPopupList m_LanguagePopupList;


	/// <summary>
	/// Run by DestroyPopup and then cleared, so each registered chain fires at most once per popup.
	/// </summary>
	private OptionPopupDelegate m_OptionCallBack;

	private string m_VersionString;


	public override void LoadPopup ()
	{
		// Both the root and the inner Popup object get unit scale. These fields stay null until
		// SetMessageText has built the popup, so running LoadPopup before it would throw.
		m_OptionPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;
	}

	public override void LateLoadPopup ()
	{
		GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
	}

	public override void DestroyPopup ()
	{
		// The callback is cleared after it runs, so a repeated DestroyPopup does not fire it
		// again. The popup object is destroyed whether or not a callback was set.
		if ( null != m_OptionCallBack )
		{
			m_OptionCallBack();
			m_OptionCallBack = null;
		}

		UnityEngine.Object.Destroy(m_OptionPopup);
	}


	/// <summary>
	/// SetDelegate replaces any callback already set. AddDelegate chains onto it, so DestroyPopup
	/// runs all chained callbacks in the order they were added.
	/// </summary>
	public void SetDelegate ( OptionPopupDelegate dele )
	{
		m_OptionCallBack = dele;
	}

	public void AddDelegate ( OptionPopupDelegate dele )
	{
		m_OptionCallBack += dele;
	}

	public void SetMessageText ( string text )
	{
		// Order matters. FindGameObjects creates the instance and resolves the children,
		// InitUIControls needs those objects to fetch labels and attach handlers, and the draw and
		// text steps need the labels and objects in place.
		FindGameObjects();
		InitUIControls();
		DrawSoundBtn();
		DrawAlarmBtn();
		DrawFacebookBtn();
		DrawAchieveBtn();
		UpDateText();
	}

	private void FindGameObjects ()
	{
		m_GUIParent = GLS.Inst.UIRootObj;

		// The instance is parented to the UI root, and every lookup below is a path relative to
		// its Popup child. A path missing from the prefab makes FindChild return null, so reading
		// .gameObject on it throws.
		m_OptionPopup = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/OptionPopup")) as GameObject;
		m_OptionPopup.transform.parent = m_GUIParent.transform;

		m_PopupParentObj = m_OptionPopup.transform.FindChild("Popup").gameObject;

		m_BtnSoundSpriteObj = m_PopupParentObj.transform.FindChild("BoxOptionSprite/BoxSoundSprite/BtnSoundSprite").gameObject;
		m_BtnAlarmSpriteObj = m_PopupParentObj.transform.FindChild("BoxOptionSprite/BoxAlarmSprite/BtnAlarmSprite").gameObject;
		m_LanguageSpriteObj = m_PopupParentObj.transform.FindChild("BoxOptionSprite/BoxLanguageSprite/LanguageSprite").gameObject;
		m_BtnLikeSpriteObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/LikeSprite").gameObject;
		m_BtnInviteSpriteObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/InviteSprite").gameObject;
		m_BtnStatsSpriteObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/StatsSprite").gameObject;
		m_BtnCouponSpriteObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/CouponSprite").gameObject;
		m_BtnPrivacySpriteObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/PrivacySprite").gameObject;
		m_BtnFanPageSpriteObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/FanPageSprite").gameObject;
		m_BtnFacebookLoginSpriteObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/FacebookLoginSprite").gameObject;
		m_BtnFacebookLogoutSpriteObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/FacebookLogoutSprite").gameObject;
		m_AchievementsSpriteObj = m_PopupParentObj.transform.FindChild("BoxAchievementsSprite/AchievementsSprite").gameObject;
		m_AchieveSpriteObj = m_PopupParentObj.transform.FindChild("BoxAchievementsSprite/AchieveSprite").gameObject;
		m_LeaderSpriteObj = m_PopupParentObj.transform.FindChild("BoxAchievementsSprite/LeaderSprite").gameObject;

		m_TitleTextObj = m_PopupParentObj.transform.FindChild("BarNameSprite/NameText").gameObject;
		m_SoundOnTextObj = m_PopupParentObj.transform.FindChild("BoxOptionSprite/BoxSoundSprite/SoundOnLabel").gameObject;
		m_SoundOffTextObj = m_PopupParentObj.transform.FindChild("BoxOptionSprite/BoxSoundSprite/SoundOffLabel").gameObject;
		m_AlarmOnTextObj = m_PopupParentObj.transform.FindChild("BoxOptionSprite/BoxAlarmSprite/AlarmOnLabel").gameObject;
		m_AlarmOffTextObj = m_PopupParentObj.transform.FindChild("BoxOptionSprite/BoxAlarmSprite/AlarmOffLabel").gameObject;
		m_LanguageTextObj = m_PopupParentObj.transform.FindChild("BoxOptionSprite/BoxLanguageSprite/LanguagePopupList/LanguageLabel").gameObject;
		m_StatsTextObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/StatsSprite/StatsLabel").gameObject;
		m_InviteTextObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/InviteSprite/InviteLabel").gameObject;
		m_CouponTextObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/CouponSprite/CouponLabel").gameObject;
		m_PrivacyTextObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/PrivacySprite/PrivacyLabel").gameObject;
		m_LikeTextObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/LikeSprite/LikeLabel").gameObject;
		m_FanpageTextObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/FanPageSprite/FanPageLabel").gameObject;
		m_FacebookLoginTextObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/FacebookLoginSprite/FacebookLoginLabel").gameObject;
		m_FacebookLogoutTextObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/FacebookLogoutSprite/FacebookLogoutLabel").gameObject;
		m_AchievementsTextObj = m_PopupParentObj.transform.FindChild("BoxAchievementsSprite/AchievementsSprite/AchievementsLabel").gameObject;
		m_AchieveTextObj = m_PopupParentObj.transform.FindChild("BoxAchievementsSprite/AchieveSprite/AchieveLabel").gameObject;
		m_LeaderTextObj = m_PopupParentObj.transform.FindChild("BoxAchievementsSprite/LeaderSprite/LeaderLabel").gameObject;
		m_IdTextObj = m_PopupParentObj.transform.FindChild("IdLabel").gameObject;

		// This mask over the like button is switched on by InitUIControls, OnLikeBtnClick and
		// ShareCallback once a share has been recorded for today.
		m_LikeMaskObj = m_PopupParentObj.transform.FindChild("BoxInfoSprite/LikeSprite/MaskSprite").gameObject;
		m_ExitBtnObj = m_PopupParentObj.transform.FindChild("ExitBtn").gameObject;

		m_LanguagePopupListObj = m_PopupParentObj.transform.FindChild("BoxOptionSprite/BoxLanguageSprite/LanguagePopupList").gameObject;
	}

	/// <summary>
	/// Needs FindGameObjects to have run. If an object lacks a UILabel, GetComponent returns null
	/// and the later text assignment in UpDateText throws.
	/// </summary>
	private void InitUIControls()
	{
		m_TitleText =				m_TitleTextObj.GetComponent<UILabel>();
		m_SoundOnText =				m_SoundOnTextObj.GetComponent<UILabel>();
		m_SoundOffText =			m_SoundOffTextObj.GetComponent<UILabel>();
		m_AlarmOnText =				m_AlarmOnTextObj.GetComponent<UILabel>();
		m_AlarmOffText =			m_AlarmOffTextObj.GetComponent<UILabel>();
		m_LanguageText =			m_LanguageTextObj.GetComponent<UILabel>();		
		m_StatsText =				m_StatsTextObj.GetComponent<UILabel>();
		m_InviteText =				m_InviteTextObj.GetComponent<UILabel>();
		m_CouponText =				m_CouponTextObj.GetComponent<UILabel>();
		m_PrivacyText =				m_PrivacyTextObj.GetComponent<UILabel>();
		m_LikeText =				m_LikeTextObj.GetComponent<UILabel>();
		m_FanpageText =				m_FanpageTextObj.GetComponent<UILabel>();
		m_FacebookLoginText =		m_FacebookLoginTextObj.GetComponent<UILabel>();
		m_FacebookLogoutText =		m_FacebookLogoutTextObj.GetComponent<UILabel>();
		m_AchievementsText =		m_AchievementsTextObj.GetComponent<UILabel>();
		m_AchieveText =				m_AchieveTextObj.GetComponent<UILabel>();
		m_LeaderText =				m_LeaderTextObj.GetComponent<UILabel>();
		m_IdText =					m_IdTextObj.GetComponent<UILabel>();

		m_LanguagePopupList =		m_LanguagePopupListObj.GetComponent<UIPopupList>();
		// LanguageFunction runs whenever the list's selection changes and reads the new value from
		// UIPopupList.current.
		EventDelegate.Add(m_LanguagePopupList.onChange, new EventDelegate.Callback(LanguageFunction));

		// The like mask is shown only when the date saved at the last share equals today's
		// Util.GetNowDate(). For a share made on an earlier day, the mask starts hidden.
		if(Util.GetNowDate() == GLS.Inst.ConfigData.FacebookShare)
		{
			m_LikeMaskObj.SetActive(true);
		}
		else
		{
			m_LikeMaskObj.SetActive(false);
		}

		// Each handler is assigned with =, replacing any onClick already set on that object, and
		// ignores the sender argument.
		UIEventListener.Get(m_ExitBtnObj).onClick = delegate (GameObject sender)
		{
			OnExitBtnClick();
		}; 

		UIEventListener.Get(m_BtnSoundSpriteObj).onClick = delegate (GameObject sender)
		{
			OnSoundBtnClick();
		}; 

		UIEventListener.Get(m_BtnAlarmSpriteObj).onClick = delegate (GameObject sender)
		{
			OnAlarmBtnClick();
		};

		UIEventListener.Get(m_BtnLikeSpriteObj).onClick = delegate (GameObject sender)
		{
			OnLikeBtnClick();
		};

		UIEventListener.Get(m_BtnInviteSpriteObj).onClick = delegate (GameObject sender)
		{
			OnInviteBtnClick();
		};

		UIEventListener.Get(m_BtnStatsSpriteObj).onClick = delegate (GameObject sender)
		{
			OnStatsBtnClick();
		};

		UIEventListener.Get(m_BtnCouponSpriteObj).onClick = delegate (GameObject sender)
		{
			OnCouponBtnClick();
		};

		UIEventListener.Get(m_BtnPrivacySpriteObj).onClick = delegate (GameObject sender)
		{
			OnPrivacyBtnClick();
		};

		UIEventListener.Get(m_BtnFanPageSpriteObj).onClick = delegate (GameObject sender)
		{
			OnFanPageBtnClick();
		}; 

		UIEventListener.Get(m_BtnFacebookLoginSpriteObj).onClick = delegate (GameObject sender)
		{
			OnFacebookLoginBtnClick();
		}; 

		UIEventListener.Get(m_BtnFacebookLogoutSpriteObj).onClick = delegate (GameObject sender)
		{
			OnFacebookLogoutBtnClick();
		}; 

		UIEventListener.Get(m_AchievementsSpriteObj).onClick = delegate (GameObject sender)
		{
			OnAchievementsBtnClick();
		}; 

		UIEventListener.Get(m_AchieveSpriteObj).onClick = delegate (GameObject sender)
		{
			OnAchieveBtnClick();
		};

		UIEventListener.Get(m_LeaderSpriteObj).onClick = delegate (GameObject sender)
		{
			OnLeaderBtnClick();
		};
	}



	/// <summary>
	/// Runs at build time and again from LanguageFunction after a language change, so every label
	/// and the nation icon follow Localization.language. The ID line is not localized and shows the
	/// cached identity id after a fixed prefix.
	/// </summary>
	private void UpDateText()
	{
		m_TitleText.text =			 								Localization.Get("options");
		m_SoundOnText.text = 										Localization.Get("optionOn");
		m_SoundOffText.text = 										Localization.Get("optionOff");
		m_AlarmOnText.text = 										Localization.Get("optionOn");
		m_AlarmOffText.text =										Localization.Get("optionOff");
		m_LanguageText.text = 										Localization.Get("Language");
		m_StatsText.text = 											Localization.Get("optionStats");
		m_InviteText.text = 										Localization.Get("optionInvite");
		m_CouponText.text = 										Localization.Get("optionCoupon");
		m_PrivacyText.text =										Localization.Get("optionPrivacy");
		m_LikeText.text = 											Localization.Get("optionLike");
		m_FanpageText.text = 										Localization.Get("optionFanpage");
		m_FacebookLoginText.text = 									Localization.Get("optionFacebookLogin");
		m_FacebookLogoutText.text =									Localization.Get("optionFacebookLogout");
		m_AchievementsText.text =									Localization.Get("achievements");
		m_AchieveText.text =										Localization.Get("achieve");
		m_LeaderText.text =											Localization.Get("leader");

		m_IdText.text =												"ID : " + GameDataManager.instance.Credentials.GetCachedIdentityId();

		// The sprite name comes from the localization table, so the icon switches along with the
		// language.
		m_LanguageSpriteObj.GetComponent<UISprite>().spriteName =	Localization.Get("nationIcon");
	}

	private void DrawSoundBtn()
	{
		// Only x is changed, and y and z are kept. The knob sits at x 156 when sound is on and at
		// x 76 when off, so turning sound on moves it 80 units right.
		Vector3 pos = m_BtnSoundSpriteObj.transform.localPosition;

		if ( GLS.Inst.ConfigData.SOUNDOn )
		{
			m_BtnSoundSpriteObj.transform.localPosition = new Vector3(156, pos.y, pos.z);
		}
		else
		{
			m_BtnSoundSpriteObj.transform.localPosition = new Vector3(76, pos.y, pos.z);
		}
	}

	private void DrawAlarmBtn()
	{
		// Uses the same 156/76 x positions as the sound knob, driven by ALARMOn.
		Vector3 pos = m_BtnAlarmSpriteObj.transform.localPosition;

		if ( GLS.Inst.ConfigData.ALARMOn )
		{
			m_BtnAlarmSpriteObj.transform.localPosition = new Vector3(156, pos.y, pos.z);
		}
		else
		{
			m_BtnAlarmSpriteObj.transform.localPosition = new Vector3(76, pos.y, pos.z);
		}
	}

	private void DrawFacebookBtn()
	{
		// Exactly one of the login and logout buttons is active, chosen by the SDK's login state
		// at the moment of drawing.
		if ( !FB.IsLoggedIn )
		{
			m_BtnFacebookLogoutSpriteObj.SetActive(false);
			m_BtnFacebookLoginSpriteObj.SetActive(true);
		}
		else
		{
			m_BtnFacebookLoginSpriteObj.SetActive(false);
			m_BtnFacebookLogoutSpriteObj.SetActive(true);
		}
	}

	private void DrawAchieveBtn()
	{
		// The achievements button is hidden and the achieve and leader buttons shown, with no
		// condition checked.
		m_AchievementsSpriteObj.SetActive(false);
		m_AchieveSpriteObj.SetActive(true);
		m_LeaderSpriteObj.SetActive(true);
	}


	private void OnExitBtnClick()
	{
		GLS.Inst.PopupMgr.DestroyPopup(this);
	}

	private void OnSoundBtnClick()
	{
		if ( GLS.Inst.ConfigData.SOUNDOn )
		{
			GLS.Inst.ConfigData.SOUNDOn = false;
		}
		else
		{
			GLS.Inst.ConfigData.SOUNDOn = true;
		}

		// The knob is redrawn and the sound manager refreshed before the click sound is requested,
		// so the manager already holds the new setting when the click plays.
		DrawSoundBtn();
		GLS.Inst.SoundMgr.UpdateSoundState();
		GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.ButtonNormal02);
	}

	private void OnAlarmBtnClick()
	{
		if ( GLS.Inst.ConfigData.ALARMOn )
		{
			GLS.Inst.ConfigData.ALARMOn = false;
		}
		else
		{
			GLS.Inst.ConfigData.ALARMOn = true;
		}

		// Only the stored flag and the knob position change, and no click sound is played here.
		DrawAlarmBtn();
	}

	private void OnLikeBtnClick()
	{
		// When the data table download failed, the like, invite and Facebook login buttons all
		// return here without acting.
		if(true == DataManager.GetClass().m_bDataTableDownLoadError)
		{
			return;
		}

		// On Android or iPhone the SDK share dialog opens and any reward waits for ShareCallback.
		// On other platforms today's date is stored and the mask shown at once, with no gold
		// added.
		if (GLS.Inst.IsAndroid() || GLS.Inst.IsIPhone() ) 
		{
			FB.ShareLink(new System.Uri("https://app.example/share"),
				"Let’s play together!",
				"I can play this while doing other important things in life!",
				new System.Uri("https://images.example/share_1200x628.png"),
				this.ShareCallback);
		}
		else 
		{
			GLS.Inst.ConfigData.FacebookShare = Util.GetNowDate();
			m_LikeMaskObj.SetActive(true);
		}
	}


	private void OnInviteBtnClick()
	{
		if(true == DataManager.GetClass().m_bDataTableDownLoadError)
		{
			return;
		}

		// Invites run only on Android or iPhone; elsewhere the click has no effect. HandleResult
		// receives the outcome.
		if (GLS.Inst.IsAndroid() || GLS.Inst.IsIPhone() ) 
		{
			FacebookDelegate<IAppInviteResult> appInviteResultCallback= HandleResult;
			FB.Mobile.AppInvite(new System.Uri("https://app.example/invite"),null,appInviteResultCallback);
		}
	}

	private void OnStatsBtnClick()
	{
		// The popup returned by ShowPopup is cast with as and then filled through its own
		// SetMessageText. Coupon below does the same with a localized prompt.
		StatsPopup stats_popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Stats) as StatsPopup;
		stats_popup.SetMessageText(string.Empty);
	}

	private void OnCouponBtnClick( )
	{
		CouponPopup coupon_popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Coupon) as CouponPopup;
		coupon_popup.SetMessageText(Localization.Get("couponInput"));
	}

	private void OnPrivacyBtnClick()
	{
		Application.OpenURL ("http://privacy.example/policy");
	}

	private void OnFanPageBtnClick()
	{
		Application.OpenURL ("https://fanpage.example/");
	}


	private void OnAchievementsBtnClick()
	{
		// If bLogin is false, this click only sets nKind and starts initialization and login; the
		// UI opens only when bLogin was already true. This button uses GameCenterMgr with nKind 2
		// and ShowLeaderboardUI, while the two handlers below use GPGSMgr with 1 for achievements
		// and 2 for the leaderboard.
		if ( false == GLS.Inst.GameCenterMgr.bLogin )
		{
			GLS.Inst.GameCenterMgr.nKind = 2;
			GLS.Inst.GameCenterMgr.InitializeGPGS();
			GLS.Inst.GameCenterMgr.LoginGPGS();
		}
		else
		{
			GLS.Inst.GameCenterMgr.ShowLeaderboardUI();
		}
	}

	private void OnAchieveBtnClick()
	{
		if ( false == GLS.Inst.GPGSMgr.bLogin )
		{
			GLS.Inst.GPGSMgr.nKind = 1;
			GLS.Inst.GPGSMgr.InitializeGPGS();
			GLS.Inst.GPGSMgr.LoginGPGS();
		}
		else
		{
			GLS.Inst.GPGSMgr.ShowAchievementsUI();
		}
	}

	private void OnLeaderBtnClick()
	{
		if ( false == GLS.Inst.GPGSMgr.bLogin )
		{
			GLS.Inst.GPGSMgr.nKind = 2;
			GLS.Inst.GPGSMgr.InitializeGPGS();
			GLS.Inst.GPGSMgr.LoginGPGS();
		}
		else
		{
			GLS.Inst.GPGSMgr.ShowLeaderboardUI();
		}
	}

	private void OnFacebookLoginBtnClick()
	{
		if(true == DataManager.GetClass().m_bDataTableDownLoadError)
		{
			return;
		}

		// FacebookPopupCallBack receives the choice from that popup. True starts a read-permission
		// login, and false logs out only if a session exists.
		FacebookPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Facebook) as FacebookPopup;
		popup.SetMessageText();
		popup.SetDelegate(FacebookPopupCallBack);
	}

	private void FacebookPopupCallBack(bool value)
	{
		if (value)
		{
			CallFBLogin(); 
		}
		else
		{
			if (FB.IsLoggedIn)
			{
				FB.LogOut();
			}
		}
	}

	private void OnFacebookLogoutBtnClick()
	{
		ConfirmPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
		// FacebookLogoutConfirmDele acts only on true. A false answer leaves the session, data and
		// buttons unchanged.
		popup.SetMessageText(Localization.Get("facebookTitle"), Localization.Get("facebookLogout"));
		popup.SetDelegate(FacebookLogoutConfirmDele);
	}

	private void FacebookLogoutConfirmDele(bool value)
	{
		if(value)
		{
			// Credentials are cleared and synced data wiped only when at least one login provider
			// is recorded; with none, only the buttons are swapped. In both cases a confirmed
			// logout sets the exit-save flag and quits the application.
			if(GameDataManager.instance.Credentials.CurrentLoginProviders.Length > 0)
			{
				if (FB.IsLoggedIn)
				{
					FB.LogOut();
				}
				
				GameDataManager.instance.Credentials.Clear();
				GameDataManager.instance.SyncManager.WipeData(true);
			}
			
			m_BtnFacebookLogoutSpriteObj.SetActive(false);
			m_BtnFacebookLoginSpriteObj.SetActive(true);

			DataManager.GetClass().m_bExitAwsSave = true;
			Application.Quit();
		}
	}




	private void CallFBLogin() 
	{
		// Requests the public_profile, email and user_friends read permissions, with LoginCallback
		// handling the result.
		List<string> permissions = new List<string>();
		permissions.Add ("public_profile");
		permissions.Add ("email");
		permissions.Add ("user_friends");
		FB.LogInWithReadPermissions (permissions, LoginCallback);
	}

	private void LoginCallback(IResult result)
	{
		// A non-null Error shows an alert with the error text under the networkTitle heading and
		// stops there. No error but no session also does nothing.
		if (null != result.Error)
		{
			AlertPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			popup.SetMessageText( Localization.Format("networkTitle") , result.Error );
		}
		else
		{
			if (FB.IsLoggedIn)
			{
				// The current access token string is registered as a graph.facebook.com login
				// first. The loading UI is then shown, this popup is closed and the Facebook load
				// flag is set before the dataset reload starts, and the game ID is taken from the
				// token's user id last.
				GameDataManager.instance.Credentials.AddLogin("graph.facebook.com", AccessToken.CurrentAccessToken.TokenString);

				GLS.Inst.LoadingUI.Show(true);
				
				GLS.Inst.PopupMgr.DestroyPopup(this);
				DataManager.GetClass().m_bFacebookDataLoad = true;
				GameDataManager.instance.LoadFromDataset();
				GLS.Inst.GameMgr.ID = AccessToken.CurrentAccessToken.UserId;
			}
		}
	}


	protected void HandleResult(IResult result)
	{
		if (result == null) {
			return;
		}
	}



	private void ShareCallback(IShareResult result) {
		// Cancelled or failed shares change nothing. Otherwise, whether or not a PostId came back,
		// today's date is stored, the like mask is shown and QuestBonusGold() is added to _gold.
		// The stored date keeps the mask on if the popup is rebuilt later that same day.
		if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
		{
		}
		else if (!string.IsNullOrEmpty(result.PostId)) {
			GLS.Inst.ConfigData.FacebookShare = Util.GetNowDate(); 
			m_LikeMaskObj.SetActive(true);
			GameDataManager.instance._gold += GameUIManager.instance.QuestBonusGold();
		} 
		else {
			GLS.Inst.ConfigData.FacebookShare = Util.GetNowDate(); 
			m_LikeMaskObj.SetActive(true);
			GameDataManager.instance._gold += GameUIManager.instance.QuestBonusGold();
		}
	}



	private void LanguageFunction()
	{
		// The selected value is matched against fixed language names. A value matching none leaves
		// Localization.language and LOCALIZATIONType as they were.
		string change_language = UIPopupList.current.value;
		int pre_langauge = GLS.Inst.ConfigData.LOCALIZATIONType;

		if (change_language == "English")
		{
			Localization.language = "English";
			GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_ENGLISH;
		}
		else if (change_language == "Español")
		{
			Localization.language = "Español";
			GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_SPANISH;
		}
		else if (change_language == "Portugués")
		{
			Localization.language = "Portugués";
			GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_PORTUGUESE;
		}
		else if (change_language == "日本語")
		{
			Localization.language = "日本語";
			GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_JAPANESE;
		}
		else if (change_language == "繁体中文")
		{
			Localization.language = "繁体中文";
			GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_TAIWANESE;
		}
		else if (change_language == "中文")
		{
			Localization.language = "中文";
			GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_CHINESE;
		}
		else if (change_language == "ภาษาไทย")
		{
			Localization.language = "ภาษาไทย";
			GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_THAI;
		}
		else if (change_language == "Bahasa Indonesia")
		{
			Localization.language = "Bahasa Indonesia";
			GLS.Inst.ConfigData.LOCALIZATIONType = GLConst.L_INDONESIA;
		}

		// Text and the game UI refresh only when the stored type changed, so picking the current
		// language again does no work.
		if(pre_langauge != GLS.Inst.ConfigData.LOCALIZATIONType)
		{
			UpDateText();
			GameUIManager.instance.UpdateLanguage();
		}

	}
}
