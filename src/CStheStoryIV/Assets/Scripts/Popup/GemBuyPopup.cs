/*
 * Asks the player to confirm a gem purchase and reports the answer through an Action<bool>. This
 * popup builds its UI while it loads. LoadPopup creates the GemBuyPopup prefab under the UI root,
 * and LateLoadPopup binds the labels and buttons, applies any buffered message and gem texts, and
 * sets the localized title and button captions. SetMessageText can therefore be called before or
 * after loading. Yes reports true and closes the popup. Otherwise DestroyPopup reports false,
 * provided the callback is still set.
 */
using UnityEngine;
using System;

public class GemBuyPopup : PopupBase {
    // Game Objects
    GameObject m_GUIParent;
    GameObject m_GemBuyPopup;
    GameObject m_PopupParentObj;

    GameObject m_MessageTextObj;
    GameObject m_GemTextObj;
    GameObject m_TitleTextObj;
    GameObject m_YesTextObj;
    GameObject m_NoTextObj;
    GameObject m_YesBtnObj;
    GameObject m_NoBtnObj;

    // UI Widgets
    UILabel m_MessageText;
    UILabel m_GemText;
    UILabel m_TitleText;
    UILabel m_YesText;
    UILabel m_NoText;

    //Other.
    Action<bool> m_ConfirmCallBack;
    /// <summary>
    /// Buffer the texts given to SetMessageText until LateLoadPopup binds the labels.
    /// </summary>
    string m_MessageString;
    string m_GemString;

    public override void LoadPopup() {
        // The prefab is instantiated here rather than in SetMessageText, so a caller can set texts
        // before loading without touching scene objects.
        FindGameObjects();

        m_GemBuyPopup.transform.localScale = Vector3.one;
        m_PopupParentObj.transform.localScale = Vector3.one;
    }

    public override void LateLoadPopup() {
        // The labels are bound only now, so everything before this point works on the buffered
        // strings.
        InitUIControls();
        GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
        
        // A null or empty buffered string leaves the prefab's text in place.
        if (m_MessageString != null && m_MessageString.Length > 0) m_MessageText.text = m_MessageString;
        if (m_GemString != null && m_GemString.Length > 0) m_GemText.text = m_GemString;

        m_TitleText.text = Localization.Get("gemBuyTitle");
        m_YesText.text = Localization.Get("yes");
        m_NoText.text = Localization.Get("cancel");
    }

    public override void DestroyPopup() {
        if (m_ConfirmCallBack != null) {
            // Reached with a callback only when Yes was not pressed, so cancelling or any other
            // close counts as declining the purchase.
            m_ConfirmCallBack(false);
            m_ConfirmCallBack = null;
        }
        Destroy(m_GemBuyPopup);
    }

    public void SetDelegate(Action<bool> dele) {
        m_ConfirmCallBack = dele;
    }

    public void AddDelegate(Action<bool> dele) {
        m_ConfirmCallBack += dele;
    }

    public void SetMessageText(string text, string gemText) {
        // Before LateLoadPopup the label is null and the text is buffered; afterwards it is
        // written directly. An empty string passed after loading clears the label, while one
        // passed before loading is ignored.
        if (m_MessageText == null) {
            m_MessageString = text;
        }
        else {
            m_MessageText.text = text;
        }

        if (m_GemText == null) {
            m_GemString = gemText;
        }
        else {
            m_GemText.text = gemText;
        }
    }

    void FindGameObjects() {
        m_GUIParent = GLS.Inst.UIRootObj;
        m_GemBuyPopup = Instantiate(Resources.Load("Prefabs/Popup/GemBuyPopup")) as GameObject;
        m_GemBuyPopup.transform.parent = m_GUIParent.transform;

        m_PopupParentObj = m_GemBuyPopup.transform.FindChild("Popup").gameObject;

        m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
        m_GemTextObj = m_PopupParentObj.transform.FindChild("MessageText/GemText").gameObject;
        m_TitleTextObj = m_PopupParentObj.transform.FindChild("MessageText/TitleText").gameObject;
        m_YesTextObj = m_PopupParentObj.transform.FindChild("YesBtn/Text").gameObject;
        m_NoTextObj = m_PopupParentObj.transform.FindChild("NoBtn/Text").gameObject;
        m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
        m_NoBtnObj = m_PopupParentObj.transform.FindChild("NoBtn").gameObject;
    }

    void InitUIControls() {
        m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
        m_GemText = m_GemTextObj.GetComponent<UILabel>();
        m_TitleText = m_TitleTextObj.GetComponent<UILabel>();
        m_YesText = m_YesTextObj.GetComponent<UILabel>();
        m_NoText = m_NoTextObj.GetComponent<UILabel>();
        
        // Setting onClick replaces any handler already on each button.
        UIEventListener.Get(m_YesBtnObj).onClick = delegate(GameObject sender) {
            OnYesBtnClick();
        };

        UIEventListener.Get(m_NoBtnObj).onClick = delegate(GameObject sender) {
            OnNoBtnClick();
        };
    }

    void OnYesBtnClick() {
        if (m_ConfirmCallBack != null) {
            // The callback is nulled after reporting true, so DestroyPopup does not also report
            // false.
            m_ConfirmCallBack(true);
            m_ConfirmCallBack = null;
        }
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }

    void OnNoBtnClick() {
        // Cancel only closes the popup; the false answer comes from DestroyPopup.
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }
}
