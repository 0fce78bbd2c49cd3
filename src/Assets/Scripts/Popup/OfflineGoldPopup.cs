/*
 * Shows a welcome-back popup with an offline gold amount and a single OK button that closes it
 * through the popup manager. SetMessageText must be called before LoadPopup, because it
 * instantiates the prefab and finds the labels and button that later steps use. LateLoadPopup then
 * plays the popup sound, and DestroyPopup runs the stored callback once before destroying the
 * prefab instance.
 */
using UnityEngine;

public class OfflineGoldPopup : PopupBase
{
	private GameObject m_GUIParent;
	private GameObject m_AlertPopup;
	private GameObject m_PopupParentObj;
	private GameObject m_MessageTextObj;
	private GameObject m_GoldTextObj;
	private GameObject m_TitleTextObj;

	private GameObject m_YesTextObj;
	private GameObject m_YesBtnObj;
	
	private UILabel m_MessageText;
	private UILabel m_GoldText;
	private UILabel m_TitleText;
	private UILabel m_YesText;

	private AlertPopupDelegate m_AlertCallBack;

	private string m_MessageString;
	private string m_GoldString;

	public delegate void AlertPopupDelegate();
	
	// 초기 설정.
	public override void LoadPopup()
	{
		m_AlertPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;
	}
	
	public override void LateLoadPopup()
	{
		GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.OfflineGoldPopup );
	}
	
	/// <summary>
	/// Clears the callback after calling it, so closing runs it at most once.
	/// </summary>
	public override void DestroyPopup()
	{
		if( m_AlertCallBack != null ) 
		{
			m_AlertCallBack();
			m_AlertCallBack = null;
		}
		
		Destroy( m_AlertPopup );
	}
	
	/// <summary>
	/// Replaces any earlier callback, while AddDelegate chains onto it instead.
	/// </summary>
	public void SetDelegate( AlertPopupDelegate dele )
	{
		m_AlertCallBack = dele;
	}
	
	public void AddDelegate( AlertPopupDelegate dele )
	{
		m_AlertCallBack += dele;
	}
	
	/// <summary>
	/// On the first call the labels are still null, so the localized message and the given gold
	/// text are kept in fields. They are written to the labels once FindGameObjects and
	/// InitUIControls have found them.
	/// </summary>
	public void SetMessageText( string text )
	{
		if( m_MessageText == null )
			m_MessageString = Localization.Get( "offlineGold" );
		else
			m_MessageText.text = Localization.Get( "offlineGold" );

		if( m_GoldText == null )
			m_GoldString = text;
		else
			m_GoldText.text = text;

		FindGameObjects();
		InitUIControls();

		if( m_MessageString != null && m_MessageString.Length > 0 )
			m_MessageText.text = m_MessageString;

		// A null or empty gold text leaves the prefab's own label text unchanged.
		if( m_GoldString != null && m_GoldString.Length > 0 )
			m_GoldText.text = m_GoldString;

		m_TitleText.text = Localization.Get( "welcomeBack" );
		m_YesText.text = Localization.Get( "ok" );
	}
	
	private void FindGameObjects()
	{
		m_GUIParent = GLS.Inst.UIRootObj;
		m_AlertPopup = GameObject.Instantiate( Resources.Load("Prefabs/Popup/OfflineGoldPopup") ) as GameObject;
		m_AlertPopup.transform.parent = m_GUIParent.transform;
		m_PopupParentObj = m_AlertPopup.transform.FindChild("Popup").gameObject;
		m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
		m_GoldTextObj = m_PopupParentObj.transform.FindChild("MessageText/GoldText").gameObject;
		m_TitleTextObj = m_PopupParentObj.transform.FindChild("MessageText/TitleText").gameObject;
		m_YesTextObj = m_PopupParentObj.transform.FindChild("YesBtn/Text").gameObject;
		m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
	}
	
	private void InitUIControls()
	{
		m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
		m_GoldText = m_GoldTextObj.GetComponent<UILabel>();
		m_TitleText = m_TitleTextObj.GetComponent<UILabel>();
		m_YesText = m_YesTextObj.GetComponent<UILabel>();

		UIEventListener.Get( m_YesBtnObj ).onClick = ( GameObject sender ) => {
			this.OnYesBtnClick();
		};						
	}
	
	private void OnYesBtnClick()
	{
		GLS.Inst.PopupMgr.DestroyPopup( this );
	}
}
