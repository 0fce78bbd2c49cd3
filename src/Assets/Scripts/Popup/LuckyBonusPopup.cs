/*
 * Shows a lucky-bonus slot popup. SetMessageText instantiates the prefab, caches its labels and
 * wires the Close, Spin and Watch buttons, and it must run before LoadPopup, which scales those
 * objects. Pressing Spin rolls a gold amount and sets bonusStart, and UpdatePopup then builds up
 * Time.deltaTime on each call. It cycles a letter reel and four digit reels, stops them one by one
 * with a stop sound, and finally adds the gold and records the date in the config. Watch either
 * asks Tapjoy for a placement on Android or iPhone, with UpdatePopup polling the luckyChanceLoad
 * flag, or resets the reels directly for a second spin.
 */
using UnityEngine;

public class LuckyBonusPopup : PopupBase
{
	private GameObject m_GUIParent;
	private GameObject m_LuckyBonusPopup;
	
	private GameObject m_PopupParentObj;
	private GameObject m_TitleTextObj;
	private GameObject m_TextObj;
	private GameObject m_YesTextObj;
	private GameObject m_SpinTextObj;
	private GameObject m_WatchTextObj;
	private GameObject m_YesBtnObj;
	private GameObject m_SpinBtnObj;
	private GameObject m_WatchBtnObj;
	
	private GameObject m_Text_A_Obj;
	private GameObject m_Text_1_Obj;
	private GameObject m_Text_2_Obj;
	private GameObject m_Text_3_Obj;
	private GameObject m_Text_4_Obj;
	
	private UILabel m_TitleText;
	private UILabel m_Text;
	private UILabel m_YesText;
	private UILabel m_SpinText;
	private UILabel m_WatchText;
	private UILabel m_Text_A;
	private UILabel m_Text_1;
	private UILabel m_Text_2;
	private UILabel m_Text_3;
	private UILabel m_Text_4;

	/// <summary>
	/// One flag per reel, so each stop sound plays only once per spin; index 0 belongs to the first
	/// reel to stop (Text_4) and index 4 to the last (Text_A).
	/// </summary>
	private bool[] soundStop = new bool[5];
	
	private LuckyBonusPopupDelegate m_AlertCallBack;
	
	/// <summary>
	/// True while the reels spin; OnSpinBtnClick sets it, and UpdatePopup clears it after the
	/// payout at 4.5 seconds.
	/// </summary>
	private bool bonusStart;
	private float bonusTime;
	/// <summary>
	/// bonusNum cycles 0 to 9 for the four digit reels, and bonusAlpha cycles 0 to 25 as an index
	/// into the letter list.
	/// </summary>
	private int bonusNum;
	private float bonusNumTime;
	private int bonusAlpha;
	private float bonusAlphaTime;
	private double bonusGold;
	/// <summary>
	/// Left at 0 for the first spin and set to 1 by either Watch reset path; at payout it decides
	/// which buttons reappear.
	/// </summary>
	private int bonusStep;
	
	public delegate void LuckyBonusPopupDelegate();
	
	/// <summary>
	/// Dereferences the objects created by FindGameObjects, so SetMessageText has to be called
	/// first.
	/// </summary>
	public override void LoadPopup()
	{
		m_LuckyBonusPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;
	}
	
	public override void LateLoadPopup()
	{
	}
	
	/// <summary>
	/// Clears the callback after calling it so it runs at most once, stops the looping spin sound
	/// in case the popup closes mid-spin, and destroys the instantiated prefab.
	/// </summary>
	public override void DestroyPopup()
	{
		if( m_AlertCallBack != null ) 
		{
			m_AlertCallBack();
			m_AlertCallBack = null;
		}

		GLS.Inst.SoundMgr.StopSound( GameSceneSound.LuckyChance_Ing );
		Destroy( m_LuckyBonusPopup );
	}
	
	/// <summary>
	/// Replaces any earlier callback, while AddDelegate chains onto it instead.
	/// </summary>
	public void SetDelegate( LuckyBonusPopupDelegate dele )
	{
		m_AlertCallBack = dele;
	}
	
	public void AddDelegate( LuckyBonusPopupDelegate dele )
	{
		m_AlertCallBack += dele;
	}

	/// <summary>
	/// Builds the popup in its idle state, with blank body text and reels showing A and four zeros;
	/// FindGameObjects must come before InitUIControls because the latter reads the objects it
	/// finds.
	/// </summary>
	public void SetMessageText( )
	{
		FindGameObjects();
		InitUIControls();

		GLS.Inst.SoundMgr.PlayGlobalSound( PlayType.OneShot, GlobalSound.PopupNormal );

		m_TitleText.text = Localization.Get( "luckyBonus" );
		m_Text.text = string.Empty;
		m_YesText.text = Localization.Get( "close" );
		m_SpinText.text = Localization.Get( "spin" );
		m_WatchText.text = Localization.Get( "watch" );
		
		m_Text_A.text = "A";
		m_Text_1.text = "0";
		m_Text_2.text = "0";
		m_Text_3.text = "0";
		m_Text_4.text = "0";
	}
	
	private void FindGameObjects()
	{
		m_GUIParent = GLS.Inst.UIRootObj;
		m_LuckyBonusPopup = GameObject.Instantiate( Resources.Load("Prefabs/Popup/LuckyBonusPopup") ) as GameObject;
		m_LuckyBonusPopup.transform.parent = m_GUIParent.transform;
		m_PopupParentObj = m_LuckyBonusPopup.transform.FindChild("Popup").gameObject;
		m_TitleTextObj = m_PopupParentObj.transform.FindChild("MessageText/TitleText").gameObject;
		m_TextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
		m_YesTextObj = m_PopupParentObj.transform.FindChild("YesBtn/Text").gameObject;
		m_SpinTextObj = m_PopupParentObj.transform.FindChild("SpinBtn/Text").gameObject;
		m_WatchTextObj = m_PopupParentObj.transform.FindChild("WatchBtn/Text").gameObject;
		m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
		m_SpinBtnObj = m_PopupParentObj.transform.FindChild("SpinBtn").gameObject;
		m_WatchBtnObj = m_PopupParentObj.transform.FindChild("WatchBtn").gameObject;
		m_Text_A_Obj = m_PopupParentObj.transform.FindChild("MessageText/Text_A").gameObject;
		m_Text_1_Obj = m_PopupParentObj.transform.FindChild("MessageText/Text_1").gameObject;
		m_Text_2_Obj = m_PopupParentObj.transform.FindChild("MessageText/Text_2").gameObject;
		m_Text_3_Obj = m_PopupParentObj.transform.FindChild("MessageText/Text_3").gameObject;
		m_Text_4_Obj = m_PopupParentObj.transform.FindChild("MessageText/Text_4").gameObject;
	}
	
	private void InitUIControls()
	{
		// Clears the spin state so a new popup starts idle, with no pending stop sounds.
		bonusStart = false;
		for (int i = 0; i < 5; i++) 
		{
			soundStop[i] = false;
		}

		m_TitleText = m_TitleTextObj.GetComponent<UILabel>();	
		m_Text = m_TextObj.GetComponent<UILabel>();
		m_YesText = m_YesTextObj.GetComponent<UILabel>();
		m_SpinText = m_SpinTextObj.GetComponent<UILabel>();
		m_WatchText = m_WatchTextObj.GetComponent<UILabel>();
		m_Text_A = m_Text_A_Obj.GetComponent<UILabel>();
		m_Text_1 = m_Text_1_Obj.GetComponent<UILabel>();
		m_Text_2 = m_Text_2_Obj.GetComponent<UILabel>();
		m_Text_3 = m_Text_3_Obj.GetComponent<UILabel>();
		m_Text_4 = m_Text_4_Obj.GetComponent<UILabel>();
		
		// Assigning onClick replaces any earlier handler on that button rather than adding
		// another.
		UIEventListener.Get( m_YesBtnObj ).onClick = ( GameObject sender ) => {
			this.OnYesBtnClick();
		};
		
		UIEventListener.Get( m_SpinBtnObj ).onClick = ( GameObject sender ) => {
			this.OnSpinBtnClick();
		};
		
		UIEventListener.Get( m_WatchBtnObj ).onClick = ( GameObject sender ) => {
			this.OnWatchBtnClick();
		};
	}
	
	private void OnYesBtnClick()
	{
		GLS.Inst.PopupMgr.DestroyPopup( this );
	}

	/// <summary>
	/// The amount is quest bonus gold times a random factor between 0.5 and 3.0, with a floor of
	/// 1000; for example 400 × 2.0 = 800 is raised to 1000, while 2000 × 1.5 = 3000 stays. Hiding
	/// Spin stops a second press from restarting the sequence mid-run.
	/// </summary>
	private void OnSpinBtnClick()
	{
		GLS.Inst.SoundMgr.PlaySound( PlayType.Loop, GameSceneSound.LuckyChance_Ing );
		bonusGold = GameUIManager.instance.QuestBonusGold();
		float value = Util.GetRand( 0.5f, 3.0f );
		bonusGold = bonusGold * value;
		if (bonusGold < 1000.0)
		{
			bonusGold = 1000.0;
		}
		bonusStart = true;
		
		m_SpinBtnObj.SetActive( false );
	}

	/// <summary>
	/// On Android or iPhone the reset waits until TapjoyMgr.luckyChanceLoad turns true and
	/// UpdatePopup performs it. On other platforms the same reset runs here at once: reels back to
	/// A and zeros, only Spin visible, stop-sound flags cleared, and bonusStep set to 1.
	/// </summary>
	private void OnWatchBtnClick()
	{
		if(GLS.Inst.IsAndroid() || GLS.Inst.IsIPhone())
		{
			GLS.Inst.TapjoyMgr.CreateLuckyChancePlacement();
		}
		else
		{
			m_Text.text = string.Empty;

			bonusStep = 1;

			m_Text_A.text = "A";
			m_Text_1.text = "0";
			m_Text_2.text = "0";
			m_Text_3.text = "0";
			m_Text_4.text = "0";

			m_SpinBtnObj.SetActive( true );
			m_WatchBtnObj.SetActive( false );
			m_YesBtnObj.SetActive( false );

			for (int i = 0; i < 5; i++) 
			{
				soundStop[i] = false;
			}
		}
	}
	
	public override void UpdatePopup()
	{
		string[] chList = new string[26] {"A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z"};

		if (bonusStart)
		{
			bonusTime += Time.deltaTime;
			bonusNumTime += Time.deltaTime;
			bonusAlphaTime += Time.deltaTime;
			
			// The reels advance at most once per call, and only after more than 0.01 s has built
			// up, so with longer frames their speed follows the frame rate.
			if (bonusNumTime > 0.01f)
			{
				bonusNum++;
				bonusAlpha++;
				bonusNumTime = 0.0f;
				if (bonusNum > 9)
				{
					bonusNum = 0;
				}
				if (bonusAlpha > 25)
				{
					bonusAlpha = 0;
				}
			}
			
			m_Text_A.text = chList[bonusAlpha];
			m_Text_1.text = bonusNum.ToString();		
			m_Text_2.text = bonusNum.ToString();	
			m_Text_3.text = bonusNum.ToString();	
			m_Text_4.text = bonusNum.ToString();	
			
			// From 2 s on, one reel stops every half second in the order Text_4, Text_3, Text_2,
			// Text_1, Text_A, each showing a character counted from the end of the formatted gold
			// string. Later frames rewrite the stopped reels so their values hold. For a
			// 7-character string, Text_4 shows index 1, Text_3 index 2, Text_2 index 3, Text_1
			// index 5 and Text_A index 6.
			if (bonusTime >= 2.0f)
			{
				string str = Util.DoubleToStringPrint(bonusGold);
				
				if (bonusTime >= 2.0f)
				{
					if (soundStop[0] == false)
					{
						soundStop[0] = true;
						GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.LuckyChance_Stop );
					}
					// A string shorter than six characters shows 0 on this reel instead of
					// indexing before its start.
					if (str.Length - 6 < 0)
					{
						m_Text_4.text = "0";
					}
					else
					{
						m_Text_4.text = str[str.Length - 6].ToString();
					}
				}
				if (bonusTime >= 2.5f)
				{
					if (soundStop[1] == false)
					{
						soundStop[1] = true;
						GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.LuckyChance_Stop );
					}
					if (str.Length - 5 < 0)
					{
						m_Text_3.text = "0";
					}
					else
					{
						m_Text_3.text = str[str.Length - 5].ToString();
					}
				}
				if (bonusTime >= 3.0f)
				{
					if (soundStop[2] == false)
					{
						soundStop[2] = true;
						GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.LuckyChance_Stop );
					}
					if (str.Length - 4 < 0)
					{
						m_Text_2.text = "0";
					}
					else
					{
						m_Text_2.text = str[str.Length - 4].ToString();
					}
				}
				if (bonusTime >= 3.5f)
				{	
					if (soundStop[3] == false)
					{
						soundStop[3] = true;
						GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.LuckyChance_Stop );
					}
					m_Text_1.text = str[str.Length - 2].ToString();
				}
				if (bonusTime >= 4.0f)
				{	
					if (soundStop[4] == false)
					{
						soundStop[4] = true;
						GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.LuckyChance_Stop );
					}
					m_Text_A.text = str[str.Length - 1].ToString();
				}
				// The payout runs only once because bonusStart is cleared here. The loop sound
				// stops, the gold is added, and the current date is saved to LuckyBonus in the
				// config.
				if (bonusTime >= 4.5f)
				{
					GLS.Inst.SoundMgr.StopSound( GameSceneSound.LuckyChance_Ing );
					GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.LuckyChance_End );
					GameDataManager.instance._gold += bonusGold;
					bonusStart = false;
					bonusTime = 0.0f;

					// After the first spin the info text appears with Watch and Close. After the
					// second spin only Close returns, centred horizontally and widened to 408.
					if (bonusStep == 0)
					{
						m_Text.text = Localization.Get( "luckyBonusInfo" );

						m_WatchBtnObj.SetActive( true );
						m_YesBtnObj.SetActive( true );
					}
					else if (bonusStep == 1)
					{
						m_YesBtnObj.transform.localPosition = new Vector3( 0, m_YesBtnObj.transform.localPosition.y, m_YesBtnObj.transform.localPosition.z );
						m_YesBtnObj.GetComponent<UISprite>().width = 408;
						m_YesBtnObj.SetActive( true );
					}
					GLS.Inst.ConfigData.LuckyBonus = Util.GetNowDate();
				}
			}
		}
		
		// This check runs on every call, even when no spin is active. It repeats the non-mobile
		// Watch reset and then clears the flag, so each signal triggers the reset once.
		if( GLS.Inst.TapjoyMgr.luckyChanceLoad )
		{
			m_Text.text = string.Empty;
			
			bonusStep = 1;
			
			m_Text_A.text = "A";
			m_Text_1.text = "0";	
			m_Text_2.text = "0";	
			m_Text_3.text = "0";	
			m_Text_4.text = "0";	
			
			m_SpinBtnObj.SetActive( true );
			m_WatchBtnObj.SetActive( false );
			m_YesBtnObj.SetActive( false );
			
			for (int i = 0; i < 5; i++) 
			{
				soundStop[i] = false;
			}

			GLS.Inst.TapjoyMgr.luckyChanceLoad = false;
		}
	}
}
