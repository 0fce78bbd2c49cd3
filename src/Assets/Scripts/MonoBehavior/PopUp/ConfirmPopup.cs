/*
 * Shows a yes/cancel confirmation dialog built from a prefab and reports the choice through a bool
 * callback. SetMessageText does all of the setup. It instantiates the prefab under the UI root,
 * caches the labels and buttons, fills in the text and wires the clicks, so it must run before
 * LoadPopup, which scales objects that exist only after that. Yes passes true and clears the
 * callback before the popup manager destroys the popup. Any other teardown reaches DestroyPopup
 * with the callback still set and passes false, so the callback fires at most once.
 */
using UnityEngine;

public class ConfirmPopup : PopupBase
{
	private GameObject m_GUIParent;
	private GameObject m_ConfirmPopup;

	private GameObject m_PopupParentObj;
	private GameObject m_MessageTextObj;
	private GameObject m_TitleTextObj;
	private GameObject m_YesTextObj;
	private GameObject m_NoTextObj;
	private GameObject m_YesBtnObj;
	private GameObject m_NoBtnObj;

	private UILabel m_MessageText;
	private UILabel m_TitleText;
	private UILabel m_YesText;
	private UILabel m_NoText;

	/// <summary>
	/// Called with true from the Yes button or false from DestroyPopup, then set to null so it
	/// fires once per assignment.
	/// </summary>
	private System.Action<bool> m_ConfirmCallBack;
	
	private string m_MessageString;
	private string m_TitleString;

	public ConfirmPopup()
	{
	}

	public override void LoadPopup()
	{
		m_ConfirmPopup.transform.localScale = Vector3.one;

		m_PopupParentObj.transform.localScale = Vector3.one;
	}

	public override void LateLoadPopup()
	{
		GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
	}

	public override void DestroyPopup()
	{
		if(m_ConfirmCallBack != null)
		{
			m_ConfirmCallBack(false);
			m_ConfirmCallBack = null;
		}

		Destroy(m_ConfirmPopup);
	}
   
    public void SetDelegate(System.Action<bool> dele)
    {
		m_ConfirmCallBack = dele;
    }
    
    /// <summary>
    /// Combines with any delegate already set, so every subscriber receives the same bool, whereas
    /// SetDelegate replaces them.
    /// </summary>
    public void AddDelegate(System.Action<bool> dele)
    {
		m_ConfirmCallBack += dele;
    }
    
    public void SetMessageText(string titleText, string text)
	{
		// On the first call the labels are still null, so the strings are held here and applied
		// once FindGameObjects and InitUIControls below have created the labels.
		if (m_MessageText == null)
		{
			m_MessageString = text;
		}
		else
		{
			m_MessageText.text = text;
		}

		if (m_TitleText == null)
		{
			m_TitleString = titleText;
		}
		else
		{
			m_TitleText.text = titleText;
		}

		FindGameObjects();
		InitUIControls();

		// A null or empty string leaves the prefab's own label text in place.
		if (m_MessageString != null && m_MessageString.Length > 0)
		{
			m_MessageText.text = m_MessageString;
		}

		if (m_TitleString != null && m_TitleString.Length > 0)
		{
			m_TitleText.text = m_TitleString;
		}

		m_YesText.text = Localization.Get("yes");
		m_NoText.text = Localization.Get("cancel");
    }

	private void FindGameObjects()
	{
		m_GUIParent = GLS.Inst.UIRootObj;

		m_ConfirmPopup = Instantiate(Resources.Load("Prefabs/Popup/ConfirmPopup")) as GameObject;
		m_ConfirmPopup.transform.parent = m_GUIParent.transform;

		m_PopupParentObj = m_ConfirmPopup.transform.FindChild("Popup").gameObject;
		m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
		m_TitleTextObj = m_PopupParentObj.transform.FindChild("MessageText/TitleText").gameObject;
		m_YesTextObj = m_PopupParentObj.transform.FindChild("YesBtn/Text").gameObject;
		m_NoTextObj = m_PopupParentObj.transform.FindChild("NoBtn/Text").gameObject;
		m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
		m_NoBtnObj = m_PopupParentObj.transform.FindChild("NoBtn").gameObject;
	}

	private void InitUIControls()
	{
		m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
		m_TitleText = m_TitleTextObj.GetComponent<UILabel>();
		m_YesText = m_YesTextObj.GetComponent<UILabel>();
		m_NoText = m_NoTextObj.GetComponent<UILabel>();

		UIEventListener.Get(m_YesBtnObj).onClick = delegate(GameObject sender) { OnYesBtnClick(); };
		UIEventListener.Get(m_NoBtnObj).onClick = delegate(GameObject sender) { OnNoBtnClick(); };
	}

	private void OnYesBtnClick()
	{
		if (m_ConfirmCallBack != null)
		{
			m_ConfirmCallBack(true);
			m_ConfirmCallBack = null;
		}

		GLS.Inst.PopupMgr.DestroyPopup(this);
	}

	private void OnNoBtnClick()
	{
		// The callback stays set here, so DestroyPopup reports false to it.
		GLS.Inst.PopupMgr.DestroyPopup(this);
	}
}
