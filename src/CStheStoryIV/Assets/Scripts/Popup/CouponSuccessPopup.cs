/*
 * Shows the result of a redeemed coupon, either a gem reward or a key reward. SetMessageText
 * stores the reward kind and amount, then creates the CouponSuccessPopup prefab under the UI root
 * and binds its labels, sprites and Yes button. After that it fills in localized texts and shows
 * the gem or key sprite to match the reward. LoadPopup and LateLoadPopup only rescale the popup
 * and play the sound, so SetMessageText must come before them. Yes asks the popup manager to
 * remove the popup, and DestroyPopup runs the callback once before destroying the instance.
 */
using UnityEngine;

public class CouponSuccessPopup : PopupBase {
    // Game Objects
    GameObject m_GUIParent;
    GameObject m_CouponSuccessPopup;
    GameObject m_PopupParentObj;

    /// <summary>
    /// The sprites are switched on or off by state, so only the matching reward icon is visible.
    /// </summary>
    GameObject m_GemSpriteObj;
    GameObject m_KeySpriteObj;
    GameObject m_MessageTextObj;
    GameObject m_TitleTextObj;
    GameObject m_ReceiveTextObj;
    GameObject m_GemTextObj;
    GameObject m_KeyTextObj;
    GameObject m_YesTextObj;
    GameObject m_YesBtnObj;

    // UI Widgets
    UILabel m_MessageText;
    UILabel m_TitleText;
    UILabel m_ReceiveText;
    UILabel m_GemText;
    UILabel m_KeyText;
    UILabel m_YesText;

    //Other.
    CouponSuccessPopupDelegate m_AlertCallBack;
    string m_TitleString;
    /// <summary>
    /// Selects the reward kind: 1 shows the gem line and sprite, 2 shows the key line and sprite.
    /// </summary>
    int state;
    /// <summary>
    /// The amount inserted into the localized gem or key line.
    /// </summary>
    int reward;

    public override void LoadPopup() {
        // m_CouponSuccessPopup exists only after SetMessageText, which therefore has to be called
        // before loading.
        m_CouponSuccessPopup.transform.localScale = Vector3.one;
        m_PopupParentObj.transform.localScale = Vector3.one;
    }

    public override void LateLoadPopup() {
        GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
    }

    public override void DestroyPopup() {
        // Clearing the callback after invoking it keeps it from firing a second time.
        if (m_AlertCallBack != null) {
            m_AlertCallBack();
            m_AlertCallBack = null;
        }
        Destroy(m_CouponSuccessPopup);
    }

    public void SetDelegate(CouponSuccessPopupDelegate dele) {
        m_AlertCallBack = dele;
    }

    public void AddDelegate(CouponSuccessPopupDelegate dele) {
        m_AlertCallBack += dele;
    }

    public void SetMessageText(string titleText, int state, int reward) {
        this.state = state;
        this.reward = reward;

        // On the first call the title label is null, so the title is buffered and applied once the
        // labels are bound.
        if (m_TitleText == null) {
            m_TitleString = titleText;
        } else {
            m_TitleText.text = titleText;
        }

        FindGameObjects();
        InitUIControls();

        // A null or empty title keeps the prefab's own title text.
        if (m_TitleString != null && m_TitleString.Length > 0) m_TitleText.text = m_TitleString;

        m_MessageText.text = Localization.Get("couponSuccess");
        m_ReceiveText.text = Localization.Get("couponReceive");
        // For example, state 1 with reward 30 formats the gem line with "30", blanks the key line
        // and shows only the gem sprite. Any state other than 1 or 2 leaves both lines and both
        // sprites as the prefab set them.
        if (this.state == 1) {
            m_GemText.text = Localization.Format("couponGem", reward.ToString());
            m_KeyText.text = string.Empty;
            this.m_GemSpriteObj.SetActive(true);
            this.m_KeySpriteObj.SetActive(false);
        } else if (this.state == 2) {
            m_GemText.text = string.Empty;
            m_KeyText.text = Localization.Format("couponKey", reward.ToString());
            this.m_GemSpriteObj.SetActive(false);
            this.m_KeySpriteObj.SetActive(true);
        }
        m_YesText.text = Localization.Get("ok");
    }

    void FindGameObjects() {
        m_GUIParent = GLS.Inst.UIRootObj;
        // Each call instantiates a fresh prefab under the UI root.
        m_CouponSuccessPopup = Instantiate(Resources.Load("Prefabs/Popup/CouponSuccessPopup")) as GameObject;
        m_CouponSuccessPopup.transform.parent = m_GUIParent.transform;

        m_PopupParentObj = m_CouponSuccessPopup.transform.FindChild("Popup").gameObject;

        m_GemSpriteObj = m_PopupParentObj.transform.FindChild("GemSprite").gameObject;
        m_KeySpriteObj = m_PopupParentObj.transform.FindChild("KeySprite").gameObject;
        m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
        m_TitleTextObj = m_PopupParentObj.transform.FindChild("MessageText/TitleText").gameObject;
        m_ReceiveTextObj = m_PopupParentObj.transform.FindChild("MessageText/ReceiveText").gameObject;
        m_GemTextObj = m_PopupParentObj.transform.FindChild("MessageText/GemText").gameObject;
        m_KeyTextObj = m_PopupParentObj.transform.FindChild("MessageText/KeyText").gameObject;
        m_YesTextObj = m_PopupParentObj.transform.FindChild("YesBtn/Text").gameObject;
        m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
    }

    void InitUIControls() {
        m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
        m_TitleText = m_TitleTextObj.GetComponent<UILabel>();
        m_ReceiveText = m_ReceiveTextObj.GetComponent<UILabel>();
        m_GemText = m_GemTextObj.GetComponent<UILabel>();
        m_KeyText = m_KeyTextObj.GetComponent<UILabel>();
        m_YesText = m_YesTextObj.GetComponent<UILabel>();

        // Setting onClick replaces any earlier handler on this button.
        UIEventListener.Get(m_YesBtnObj).onClick = delegate(GameObject sender) {
            OnYesBtnClick();
        };
    }

    void OnYesBtnClick() {
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }

    public delegate void CouponSuccessPopupDelegate();
}
