/*
 * Shows a one-button alert with a title, a message and an OK button. SetMessageText creates the
 * AlertPopup prefab under the UI root, finds its child labels and the Yes button, and fills in the
 * texts. LoadPopup and LateLoadPopup then reset the scale and play the popup sound, so both depend
 * on SetMessageText having run first. Pressing Yes hands the popup to the popup manager for
 * removal. DestroyPopup fires the stored callback once and destroys the prefab instance.
 */
using UnityEngine;

public class AlertPopup : PopupBase {
    // Game Objects
    GameObject m_GUIParent;
    GameObject m_AlertPopup;
    GameObject m_PopupParentObj;

    GameObject m_MessageTextObj;
    GameObject m_TitleTextObj;
    GameObject m_YesTextObj;
    GameObject m_YesBtnObj;

    // UI Widgets
    UILabel m_MessageText;
    UILabel m_TitleText;
    UILabel m_YesText;

    //Other.
    AlertPopupDelegate m_AlertCallBack;
    /// <summary>
    /// Hold the texts passed to SetMessageText while the labels are still unbound; they are written
    /// right after the labels are found.
    /// </summary>
    string m_MessageString;
    string m_TitleString;

    public override void LoadPopup() {
        // m_AlertPopup is assigned only in FindGameObjects, so loading needs SetMessageText to
        // have run first.
        m_AlertPopup.transform.localScale = Vector3.one;
        m_PopupParentObj.transform.localScale = Vector3.one;
    }

    public override void LateLoadPopup() {
        GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
    }

    public override void DestroyPopup() {
        // The field is cleared after the call so the callback fires at most once, even if
        // DestroyPopup runs again.
        if (m_AlertCallBack != null) {
            m_AlertCallBack();
            m_AlertCallBack = null;
        }
        Destroy(m_AlertPopup);
    }

    public void SetDelegate(AlertPopupDelegate dele) {
        m_AlertCallBack = dele;
    }

    /// <summary>
    /// Combines with any existing handler; SetDelegate replaces it instead.
    /// </summary>
    public void AddDelegate(AlertPopupDelegate dele) {
        m_AlertCallBack += dele;
    }

    public void SetMessageText(string titleText, string text) {
        // On the first call the labels are still null, so the text is kept in a field and applied
        // after InitUIControls.
        if (m_MessageText == null) {
            m_MessageString = text;
        }
        else {
            m_MessageText.text = text;
        }

        if (m_TitleText == null) {
            m_TitleString = titleText;
        }
        else {
            m_TitleText.text = titleText;
        }

        FindGameObjects();
        InitUIControls();

        // A null or empty string leaves the label showing whatever text the prefab carries.
        if (m_MessageString != null && m_MessageString.Length > 0) m_MessageText.text = m_MessageString;
        if (m_TitleString != null && m_TitleString.Length > 0) m_TitleText.text = m_TitleString;

        m_YesText.text = Localization.Get("ok");
    }

    void FindGameObjects() {
        m_GUIParent = GLS.Inst.UIRootObj;
        // Every call creates a new prefab instance parented to the UI root.
        m_AlertPopup = Instantiate(Resources.Load("Prefabs/Popup/AlertPopup")) as GameObject;
        m_AlertPopup.transform.parent = m_GUIParent.transform;

        m_PopupParentObj = m_AlertPopup.transform.FindChild("Popup").gameObject;

        m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
        m_TitleTextObj = m_PopupParentObj.transform.FindChild("MessageText/TitleText").gameObject;
        m_YesTextObj = m_PopupParentObj.transform.FindChild("YesBtn/Text").gameObject;
        m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
    }

    void InitUIControls() {
        m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
        m_TitleText = m_TitleTextObj.GetComponent<UILabel>();
        m_YesText = m_YesTextObj.GetComponent<UILabel>();

        // Assigning onClick replaces any handler already set on this button's listener.
        UIEventListener.Get(m_YesBtnObj).onClick = delegate(GameObject sender) {
            OnYesBtnClick();
        };
    }

    void OnYesBtnClick() {
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }
	
	public delegate void AlertPopupDelegate ();
}
