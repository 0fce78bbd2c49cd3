/*
 * Asks a yes/cancel question and reports the answer through an Action<bool>. SetMessageText takes
 * no arguments: it creates the FacebookPopup prefab, binds its labels and both buttons, and fills
 * every label from localization. It must run before LoadPopup, which rescales the instance it
 * creates. The callback gets true from the Yes button. If the callback has not been used when
 * DestroyPopup runs, that method reports false, so cancelling or any other close counts as a
 * refusal.
 */
using UnityEngine;
using System;

public class FacebookPopup : PopupBase {
    // Game Objects
    GameObject m_GUIParent;
    GameObject m_FacebookPopup;
    GameObject m_PopupParentObj;

    GameObject m_MessageTextObj;
    GameObject m_InfoTextObj;
    GameObject m_YesTextObj;
    GameObject m_NoTextObj;
    GameObject m_YesBtnObj;
    GameObject m_NoBtnObj;

    // UI Widgets
    UILabel m_MessageText;
    UILabel m_InfoText;
    UILabel m_YesText;
    UILabel m_NoText;

    //Other.
    Action<bool> m_ConfirmCallBack;
    string m_MessageString;

    public override void LoadPopup() {
        m_FacebookPopup.transform.localScale = Vector3.one;
        m_PopupParentObj.transform.localScale = Vector3.one;
    }

    public override void LateLoadPopup() {
        GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
    }

    public override void DestroyPopup() {
        // The callback is non-null here only when Yes was not pressed, so cancelling or any other
        // close reports false.
        if (m_ConfirmCallBack != null) {
            m_ConfirmCallBack(false);
            m_ConfirmCallBack = null;
        }
        Destroy(m_FacebookPopup);
    }

    public void SetDelegate(Action<bool> dele) {
        m_ConfirmCallBack = dele;
    }

    /// <summary>
    /// Combines with the existing handlers, so each added handler receives the same answer.
    /// </summary>
    public void AddDelegate(Action<bool> dele) {
        m_ConfirmCallBack += dele;
    }

    public void SetMessageText() {
        FindGameObjects();
        InitUIControls();

        // All four texts come from localization keys; nothing is passed in by the caller.
        m_MessageText.text = Localization.Get("facebookSave");
        m_InfoText.text = Localization.Get("facebookInfo");
        m_YesText.text = Localization.Get("yes");
        m_NoText.text = Localization.Get("cancel");
    }

    void FindGameObjects() {
        m_GUIParent = GLS.Inst.UIRootObj;
        m_FacebookPopup = Instantiate(Resources.Load("Prefabs/Popup/FacebookPopup")) as GameObject;
        m_FacebookPopup.transform.parent = m_GUIParent.transform;

        m_PopupParentObj = m_FacebookPopup.transform.FindChild("Popup").gameObject;

        // The message label is the prefab's TitleText child, and the info label is its LoadText
        // child.
        m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/TitleText").gameObject;
        m_InfoTextObj = m_PopupParentObj.transform.FindChild("MessageText/LoadText").gameObject;
        m_YesTextObj = m_PopupParentObj.transform.FindChild("YesBtn/Text").gameObject;
        m_NoTextObj = m_PopupParentObj.transform.FindChild("NoBtn/Text").gameObject;
        m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
        m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
        m_NoBtnObj = m_PopupParentObj.transform.FindChild("NoBtn").gameObject;
    }

    void InitUIControls() {
        m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
        m_InfoText = m_InfoTextObj.GetComponent<UILabel>();
        m_YesText = m_YesTextObj.GetComponent<UILabel>();
        m_NoText = m_NoTextObj.GetComponent<UILabel>();

        // Both buttons have their onClick replaced, dropping any earlier handlers.
        UIEventListener.Get(m_YesBtnObj).onClick = delegate(GameObject sender) {
            OnYesBtnClick();
        };

        UIEventListener.Get(m_NoBtnObj).onClick = delegate(GameObject sender) {
            OnNoBtnClick();
        };
    }

    void OnYesBtnClick() {
        if (m_ConfirmCallBack != null) {
            // The callback is nulled after reporting true, which keeps DestroyPopup from also
            // reporting false.
            m_ConfirmCallBack(true);
            m_ConfirmCallBack = null;
        }
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }

    void OnNoBtnClick() {
        // Cancel only closes the popup; the false result comes from DestroyPopup.
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }
}
