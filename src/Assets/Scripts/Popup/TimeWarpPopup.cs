using UnityEngine;

public class TimeWarpPopup : PopupBase
{
    private GameObject m_GUIParent = null;

    private GameObject m_TimeWarpPopup = null;
    private GameObject m_PopupParentObj = null;

    private GameObject m_TitleTextObj = null;
    private GameObject m_InfoTextObj = null;
    private GameObject m_KeyTextObj = null;
    private GameObject m_YesTextObj = null;
    private GameObject m_NoTextObj = null;

    private GameObject m_YesBtnObj = null;
    private GameObject m_NoBtnObj = null;
    private UILabel m_TitleText = null;
    private UILabel m_InfoText = null;
    private UILabel m_KeyText = null;
    private UILabel m_YesText = null;
    private UILabel m_NoText = null;

    private System.Action<bool> m_ReincarnationCallBack = null;
    private string m_KeyString = null;
    
    public TimeWarpPopup() {}
    
    public override void LoadPopup() {
        // These objects are null until SetMessageText has run. The scale is reset because
        // reparenting keeps the world transform.
        m_TimeWarpPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;		
    }
    
    public override void LateLoadPopup() {
        GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
    }
    
    public override void DestroyPopup() {
        // A callback is still set here only when Yes was not pressed, so this reports false, the
        // same as a cancel.
        if(m_ReincarnationCallBack != null) {
            m_ReincarnationCallBack(false);
            m_ReincarnationCallBack = null;
        }

        Object.Destroy(m_TimeWarpPopup);
    }

    public void SetDelegate(System.Action<bool> dele) {
        m_ReincarnationCallBack = dele;
    }

    public void AddDelegate(System.Action<bool> dele) {
        // Combined handlers all receive the same true or false answer.
        m_ReincarnationCallBack += dele;
    }

    public void SetMessageText() {
        FindGameObjects();
        InitUIControls();

        // A non-empty key string overrides the text that SetInfoUI wrote during InitUIControls.
        if(m_KeyString != null && m_KeyString.Length > 0) {
            m_KeyText.text = m_KeyString;
        }

        m_TitleText.text = Localization.Get("timeWarpTitle");
        m_InfoText.text = Localization.Get("timeWarpInfo");

        m_YesText.text = Localization.Get("yes");
        m_NoText.text = Localization.Get("cancel");
    }

    private void FindGameObjects() {
        m_GUIParent = GLS.Inst.UIRootObj;

        m_TimeWarpPopup = Instantiate(Resources.Load("Prefabs/Popup/TimeWarpPopup")) as GameObject;
        m_TimeWarpPopup.transform.parent = m_GUIParent.transform;

        m_PopupParentObj = m_TimeWarpPopup.transform.FindChild("Popup").gameObject;
        m_TitleTextObj = m_PopupParentObj.transform.FindChild("MessageText/TitleText").gameObject;
        m_InfoTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
        m_KeyTextObj = m_PopupParentObj.transform.FindChild("MessageText/KeyText").gameObject;
        m_YesTextObj = m_PopupParentObj.transform.FindChild("YesBtn/Text").gameObject;
        m_NoTextObj = m_PopupParentObj.transform.FindChild("NoBtn/Text").gameObject;

        m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
        m_NoBtnObj = m_PopupParentObj.transform.FindChild("NoBtn").gameObject;
    }
    private void InitUIControls() {
        m_TitleText = m_TitleTextObj.GetComponent<UILabel>();
        m_InfoText = m_InfoTextObj.GetComponent<UILabel>();
        m_KeyText = m_KeyTextObj.GetComponent<UILabel>();
        m_YesText = m_YesTextObj.GetComponent<UILabel>();
        m_NoText = m_NoTextObj.GetComponent<UILabel>();

        // Needs m_KeyText, which is cached just above.
        SetInfoUI();

        UIEventListener.Get(m_YesBtnObj).onClick = delegate(GameObject sender) {
            OnYesBtnClick();
        };
        UIEventListener.Get(m_NoBtnObj).onClick = delegate(GameObject sender) {
            OnNoBtnClick();
        };
    }
    
    private void OnYesBtnClick() {
        // Clearing the callback after passing true stops DestroyPopup from also reporting false.
        if(m_ReincarnationCallBack != null) {
            m_ReincarnationCallBack(true);
            m_ReincarnationCallBack = null;
        }
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }
    private void OnNoBtnClick() {
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }

    private void SetInfoUI(){
       int keyTemp = GameUIManager.instance.GetTimeWarpKey();
       // The localized timeWarp text is a format string whose {0} receives the key count.
       // "###,##0" groups thousands and keeps at least one digit, so 12345 becomes 12,345 and 0
       // becomes 0, with the separator taken from the current culture.
       m_KeyText.text = string.Format(Localization.Get("timeWarp"), keyTemp.ToString("###,##0"));
    }
}
