using UnityEngine;

public class StatsPopup : PopupBase
{
    private GameObject m_GUIParent = null;

    private GameObject m_StatsPopup = null;
    private GameObject m_PopupParentObj = null;

    private GameObject m_MessageTextObj = null;
    private GameObject m_TitleTextObj = null;
    private GameObject m_InfoTextObj = null;
    private GameObject m_YesTextObj = null;
    private GameObject m_YesBtnObj = null;

    private UILabel m_MessageText = null;
    private UILabel m_TitleText = null;
    private UILabel m_InfoText = null;
    private UILabel m_YesText = null;

    private StatsPopupDelegate m_AlertCallBack = null;
    private string m_MessageString = null;
    
    public StatsPopup() {}
    
    public override void LoadPopup() {
        // m_StatsPopup and m_PopupParentObj stay null until SetMessageText has run. Reparenting
        // under the UI root keeps the world transform, so the scale is reset to one here.
        m_StatsPopup.transform.localScale = Vector3.one;
		m_PopupParentObj.transform.localScale = Vector3.one;		
    }
    
    public override void LateLoadPopup() {
        GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
    }
    
    public override void DestroyPopup() {
        // The callback is cleared after it runs, so it fires at most once even if DestroyPopup is
        // called again.
        if(m_AlertCallBack != null) {
            m_AlertCallBack();
            m_AlertCallBack = null;
        }

        Object.Destroy(m_StatsPopup);
    }

    public void SetDelegate(StatsPopupDelegate dele) {
        m_AlertCallBack = dele;
    }

    public void AddDelegate(StatsPopupDelegate dele) {
        // This combines delegates rather than replacing them, so every added handler runs on
        // destroy.
        m_AlertCallBack += dele;
    }

    public void SetMessageText(string text) {
        // The objects must be found before the labels can be cached, and the labels must be cached
        // before any text is assigned below.
        FindGameObjects();
        InitUIControls();
        // Fifteen values, one per line, with no newline after the last. The two gold totals go
        // through Util.DoubleToStringPrint and the session time goes through Util.NumberToDate
        // instead of ToString. Inserting or removing a line shifts every later value down the
        // label.
        m_MessageText.text = GameRecordManager.instance._total_castles.ToString() + "\n" +
                               GameRecordManager.instance._total_floors.ToString() + "\n" +
                               GameRecordManager.instance._total_tiimewarps.ToString() + "\n" +
                               GameRecordManager.instance._total_enemies_defeated.ToString() + "\n" +
                               GameRecordManager.instance._total_bosses_defeated.ToString() + "\n" +
                               Util.DoubleToStringPrint(GameRecordManager.instance._total_gold_enemies) + "\n" +
                               Util.DoubleToStringPrint(GameRecordManager.instance._total_gold_clicks) + "\n" +
                               GameRecordManager.instance._total_key_earned.ToString() + "\n" +
                               GameRecordManager.instance._total_gem_earned.ToString() + "\n" +
                               GameRecordManager.instance._total_weapon_upgrades.ToString() + "\n" +
                               GameRecordManager.instance._total_quest_upgrades.ToString() + "\n" +
                               GameRecordManager.instance._total_soulpower_upgrades.ToString() + "\n" +
                               GameRecordManager.instance._total_ads_watched.ToString() + "\n" +
                               GameRecordManager.instance._total_sessions.ToString() + "\n" +
                               Util.NumberToDate(GameRecordManager.instance._total_time_sessions);

        // The title, info text and button caption come from localization keys.
        m_TitleText.text = Localization.Get("statsTitle");
        m_InfoText.text = Localization.Get("statsInfo");

        m_YesText.text = Localization.Get("ok");
    }

    private void FindGameObjects() {
        m_GUIParent = GLS.Inst.UIRootObj;

        m_StatsPopup = Instantiate(Resources.Load("Prefabs/Popup/StatsPopup")) as GameObject;
        m_StatsPopup.transform.parent = m_GUIParent.transform;

        m_PopupParentObj = m_StatsPopup.transform.FindChild("Popup").gameObject;
        // The statistics label is the one at MessageText/InfoText, while the localized statsInfo
        // text goes to the label at MessageText/Text.
        m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/InfoText").gameObject;
        m_TitleTextObj = m_PopupParentObj.transform.FindChild("BarNameSprite/NameText").gameObject;
        m_InfoTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
        m_YesTextObj = m_PopupParentObj.transform.FindChild("YesBtn/Text").gameObject;
        m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
    }
    private void InitUIControls() {
        m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
        m_TitleText = m_TitleTextObj.GetComponent<UILabel>();
        m_InfoText = m_InfoTextObj.GetComponent<UILabel>();
        m_YesText = m_YesTextObj.GetComponent<UILabel>();

        // Assigning onClick replaces any handler already on the listener instead of adding one.
        UIEventListener.Get(m_YesBtnObj).onClick = delegate(GameObject sender) {
            OnYesBtnClick();
        };
    }
    
    private void OnYesBtnClick() {
        GLS.Inst.PopupMgr.DestroyPopup(this);
    }

    public delegate void StatsPopupDelegate();
}
