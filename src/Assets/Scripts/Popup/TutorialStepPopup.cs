using UnityEngine;

public class TutorialStepPopup : PopupBase
{
    private GameObject m_GUIParent = null;

    private GameObject m_TutorialStepPopup = null;
    private GameObject m_PopupParentObj = null;

    private GameObject m_MessageTextObj = null;
    private GameObject m_SelectSpriteObj = null;
    private UILabel m_MessageText = null;

    private TutorialStepPopupDelegate m_AlertCallBack = null;
    private string m_MessageString = null;
    
    public TutorialStepPopup() {}
    
    public override void LoadPopup() {
        // These objects are null until SetMessageText has run. The scale is reset because
        // reparenting keeps the world transform.
        m_TutorialStepPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;		
    }
    
    public override void LateLoadPopup() {
        GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
    }
    
    public override void DestroyPopup() {
        // The callback is cleared after running, so it fires at most once.
        if(m_AlertCallBack != null) {
            m_AlertCallBack();
            m_AlertCallBack = null;
        }

        Object.Destroy(m_TutorialStepPopup);
    }

    public void SetDelegate(TutorialStepPopupDelegate dele) {
        m_AlertCallBack = dele;
    }

    public void AddDelegate(TutorialStepPopupDelegate dele) {
        m_AlertCallBack += dele;
    }

    public void SetMessageText(string text) {
        // The message is chosen from the step number in InitUIControls rather than from the
        // argument.
        FindGameObjects();
        InitUIControls();

        // An empty localized string leaves the label with the prefab's text.
        if (m_MessageString != null && m_MessageString.Length > 0) {
            m_MessageText.text = m_MessageString;
        }
    }

    private void FindGameObjects() {
        m_GUIParent = GLS.Inst.UIRootObj;

        m_TutorialStepPopup = Instantiate(Resources.Load("Prefabs/Popup/TutorialStepPopup")) as GameObject;
        m_TutorialStepPopup.transform.parent = m_GUIParent.transform;

        m_PopupParentObj = m_TutorialStepPopup.transform.FindChild("Popup").gameObject;
        m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
        m_SelectSpriteObj = m_PopupParentObj.transform.FindChild("SelectSprite").gameObject;

    }
    private void InitUIControls() {
        m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
        // The highlight sprite is switched on for every step.
        m_SelectSpriteObj.SetActive(true);
        // Keys are one-based while the step is zero-based, so step 0 reads "Tutorial1" and step 8
        // reads "Tutorial9".
        m_MessageString = Localization.Get("Tutorial" + (GLS.Inst.ConfigData.TutorialStep + 1));
        
        // Each branch sets the panel position and the highlight position together. Steps 0 and 2
        // share a layout, and so do steps 3, 7 and 8. A step outside 0 to 8 leaves both objects
        // where the prefab placed them.
        if(GLS.Inst.ConfigData.TutorialStep == 0 || GLS.Inst.ConfigData.TutorialStep == 2) {
            m_PopupParentObj.transform.localPosition = new Vector3(0, 50, 0);
            m_SelectSpriteObj.transform.localPosition = new Vector3(233, -220, 0);
        }
        else if(GLS.Inst.ConfigData.TutorialStep == 1) {
            m_PopupParentObj.transform.localPosition = new Vector3(0, 50, 0);
            m_SelectSpriteObj.transform.localPosition = new Vector3(-280, -220, 0);
        }
        else if(GLS.Inst.ConfigData.TutorialStep == 3) {
            m_PopupParentObj.transform.localPosition = new Vector3(0, -345, 0);
            m_SelectSpriteObj.transform.localPosition = new Vector3(243, 305, 0);
        }
        else if(GLS.Inst.ConfigData.TutorialStep == 4) {
            m_PopupParentObj.transform.localPosition = new Vector3(0, -345, 0);
            m_SelectSpriteObj.transform.localPosition = new Vector3(-137, -244, 0);
        }
        else if(GLS.Inst.ConfigData.TutorialStep == 5) {
            m_PopupParentObj.transform.localPosition = new Vector3(0, -465, 0);
            m_SelectSpriteObj.transform.localPosition = new Vector3(235, 295, 0);
        }
        else if(GLS.Inst.ConfigData.TutorialStep == 6) {
            m_PopupParentObj.transform.localPosition = new Vector3(0, -345, 0);
            m_SelectSpriteObj.transform.localPosition = new Vector3(0, -244, 0);
        }
        else if(GLS.Inst.ConfigData.TutorialStep == 7 || GLS.Inst.ConfigData.TutorialStep == 8) {
            m_PopupParentObj.transform.localPosition = new Vector3(0, -345, 0);
            m_SelectSpriteObj.transform.localPosition = new Vector3(243, 305, 0);
        }
    }

    private void OnYesBtnClick() {
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }

    public delegate void TutorialStepPopupDelegate();
}
