/*
 * Shows a one-time quest tutorial prefab under the UI root and records that the player dismissed
 * it. LoadPopup instantiates the prefab and finds its children, and LateLoadPopup then wires the
 * exit button. Clicking the button sets the QuestTutorial config flag and asks the popup manager
 * to destroy this popup. DestroyPopup runs the stored callback once, fades the prefab out and
 * removes it.
 */
using UnityEngine;

public class QuestTutorialPopup : PopupBase
{
    private GameObject m_GUIParent = null;

    private GameObject m_QuestTutorialPopup = null;
    private GameObject m_PopupParentObj = null;

    private GameObject m_MessageTextObj = null;
    private GameObject m_ExitBtnObj = null;
    private GameObject m_IllustSpriteObj = null;

    private QuestTutorialPopupDelegate m_AlertCallBack = null;
    private string m_MessageString = null;
    
    public QuestTutorialPopup() {}
    
    public override void LoadPopup() {
        FindGameObjects();
        // Assigning transform.parent keeps the world transform, so the local scale can come out
        // wrong under the UI root; setting both levels back to one restores the prefab's size.
        m_QuestTutorialPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;		
    }
    
    public override void LateLoadPopup() {
        InitUIControls();
    }
    
    public override void DestroyPopup() {
        // The callback runs at most once, because it is cleared after running and a second
        // DestroyPopup finds it null.
        if(m_AlertCallBack != null) {
            m_AlertCallBack();
            m_AlertCallBack = null;
        }

        // The illustration and the root both fade to alpha 0 over 2 seconds, and the destroy is
        // delayed by the same 2 seconds so the fade can finish.
        TweenAlpha.Begin(m_IllustSpriteObj, 2f, 0f);
        TweenAlpha.Begin(m_QuestTutorialPopup, 2f, 0f);

        Object.Destroy(m_QuestTutorialPopup, 2f);
    }

    public void SetDelegate(QuestTutorialPopupDelegate dele) {
        m_AlertCallBack = dele;
    }

    /// <summary>
    /// SetDelegate replaces the callback, while this combines delegates so that each added handler
    /// runs on destroy.
    /// </summary>
    public void AddDelegate(QuestTutorialPopupDelegate dele) {
        m_AlertCallBack += dele;
    }

    public void SetMessageText(string text) {
        
    }

    private void FindGameObjects() {
        m_GUIParent = GLS.Inst.UIRootObj;

        m_QuestTutorialPopup = Instantiate(Resources.Load("Prefabs/Popup/QuestTutorialPopup")) as GameObject;
        m_QuestTutorialPopup.transform.parent = m_GUIParent.transform;

        m_PopupParentObj = m_QuestTutorialPopup.transform.FindChild("Popup").gameObject;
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
        GLS.Inst.ConfigData.QuestTutorial = true;
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }

    public delegate void QuestTutorialPopupDelegate();
}
