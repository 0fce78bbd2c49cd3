using UnityEngine;

public class TimeWarpKeytPopup : PopupBase
{
    private GameObject m_GUIParent = null;

    private GameObject m_TimeWarpKeytPopup = null;
    private GameObject m_PopupParentObj = null;

    private GameObject m_MessageTextObj = null;
    private GameObject m_TitleTextObj = null;
    private GameObject m_YesTextObj = null;
    private GameObject m_YesBtnObj = null;

    private UILabel m_MessageText = null;
    private UILabel m_TitleText = null;
    private UILabel m_YesText = null;

    private TimeWarpKeytPopupDelegate m_AlertCallBack = null;
    private string m_MessageString = null;
    private string m_TitleString = null;
    
    public TimeWarpKeytPopup() {}
    
    public override void LoadPopup() {
        // These objects are null until SetMessageText has run. The scale is reset because
        // reparenting under the UI root keeps the world transform.
        m_TimeWarpKeytPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;		
    }
    
    public override void LateLoadPopup() {
        GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
    }
    
    public override void DestroyPopup() {
        // The callback is cleared after running, so a repeated DestroyPopup does not fire it
        // again.
        if(m_AlertCallBack != null) {
            m_AlertCallBack();
            m_AlertCallBack = null;
        }

        Object.Destroy(m_TimeWarpKeytPopup);
    }

    public void SetDelegate(TimeWarpKeytPopupDelegate dele) {
        m_AlertCallBack = dele;
    }

    public void AddDelegate(TimeWarpKeytPopupDelegate dele) {
        m_AlertCallBack += dele;
    }

    public void SetMessageText(string titleText, string text) {
        // On a first call the labels do not exist yet, so the strings are kept in fields and
        // applied after the prefab is created below.
        if(m_MessageText == null) {
            m_MessageString = text;
        }
        else {
            m_MessageText.text = text;
        }

        if(m_TitleText == null) {
            m_TitleString = titleText;
        }
        else {
            m_TitleText.text = titleText;
        }

        FindGameObjects();
        InitUIControls();

        // A null or empty string leaves the text the prefab's label already had; for example, a
        // title of "" keeps the prefab's own title.
        if(m_MessageString != null && m_MessageString.Length > 0) {
            m_MessageText.text = m_MessageString;
        }
        if(m_TitleString != null && m_TitleString.Length > 0) {
            m_TitleText.text = m_TitleString;
        }

        // The button caption is always the localized "ok" text, whatever the caller passes.
        m_YesText.text = Localization.Get("ok");
    }

    private void FindGameObjects() {
        m_GUIParent = GLS.Inst.UIRootObj;

        m_TimeWarpKeytPopup = Instantiate(Resources.Load("Prefabs/Popup/TimeWarpKeytPopup")) as GameObject;
        m_TimeWarpKeytPopup.transform.parent = m_GUIParent.transform;

        m_PopupParentObj = m_TimeWarpKeytPopup.transform.FindChild("Popup").gameObject;
        m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
        m_TitleTextObj = m_PopupParentObj.transform.FindChild("MessageText/TitleText").gameObject;
        m_YesTextObj = m_PopupParentObj.transform.FindChild("YesBtn/Text").gameObject;
        m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
    }
    private void InitUIControls() {
        m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
        m_TitleText = m_TitleTextObj.GetComponent<UILabel>();
        m_YesText = m_YesTextObj.GetComponent<UILabel>();

        UIEventListener.Get(m_YesBtnObj).onClick = delegate(GameObject sender) {
            OnYesBtnClick();
        };
    }
    
    private void OnYesBtnClick() {
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }

    public delegate void TimeWarpKeytPopupDelegate();
}
