using UnityEngine;

public class WeaponTutorialPopup : PopupBase
{
    private GameObject m_GUIParent = null;

    private GameObject m_WeaponTutorialPopup = null;
    private GameObject m_PopupParentObj = null;

    private GameObject m_MessageTextObj = null;
    private GameObject m_ExitBtnObj = null;
    private GameObject m_IllustSpriteObj = null;

    private WeaponTutorialPopupDelegate m_AlertCallBack = null;
    
    public WeaponTutorialPopup() {}
    
    public override void LoadPopup() {
        FindGameObjects();
        // Reparenting under the UI root keeps the world transform, so both levels are set back to
        // scale one.
        m_WeaponTutorialPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;		
    }
    
    public override void LateLoadPopup() {
        InitUIControls();
    }
    
    public override void DestroyPopup() {
        // The callback is cleared after it runs, so it fires at most once.
        if(m_AlertCallBack != null) {
            m_AlertCallBack();
            m_AlertCallBack = null;
        }

        // The illustration and the root fade to alpha 0 over 2 seconds, and the destroy waits the
        // same 2 seconds so the fade can finish.
        TweenAlpha.Begin(m_IllustSpriteObj, 2f, 0f);
        TweenAlpha.Begin(m_WeaponTutorialPopup, 2f, 0f);

        Object.Destroy(m_WeaponTutorialPopup, 2f);
    }

    public void SetDelegate(WeaponTutorialPopupDelegate dele) {
        m_AlertCallBack = dele;
    }

    public void AddDelegate(WeaponTutorialPopupDelegate dele) {
        // This combines delegates instead of replacing them, so each added handler runs on
        // destroy.
        m_AlertCallBack += dele;
    }

    public void SetMessageText(string text) {
        
    }

    private void FindGameObjects() {
        m_GUIParent = GLS.Inst.UIRootObj;

        m_WeaponTutorialPopup = Instantiate(Resources.Load("Prefabs/Popup/WeaponTutorialPopup")) as GameObject;
        m_WeaponTutorialPopup.transform.parent = m_GUIParent.transform;

        m_PopupParentObj = m_WeaponTutorialPopup.transform.FindChild("Popup").gameObject;
        m_ExitBtnObj = m_PopupParentObj.transform.FindChild("ExitBtn").gameObject;
        m_IllustSpriteObj = m_PopupParentObj.transform.FindChild("IllustSprite").gameObject;

    }
    private void InitUIControls() {
        UIEventListener.Get(m_ExitBtnObj).onClick = delegate(GameObject sender) {
            OnYesBtnClick();
        };
    }
    
    private void OnYesBtnClick() {
        // Marks the tutorial as seen in the shared config before the popup is closed.
        GLS.Inst.ConfigData.WeaponTutorial = true;
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }

    public delegate void WeaponTutorialPopupDelegate();
}
