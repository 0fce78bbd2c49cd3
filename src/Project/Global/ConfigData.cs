/*
 * Exposes the app's persistent settings and progress flags as properties backed directly by Unity
 * PlayerPrefs. There is no cached field: every get reads PlayerPrefs and every set writes it, so
 * any ConfigData instance sees the same values. GLS creates the shared instance in InitGlobalUI
 * and hands it out as GLS.Inst.ConfigData. Bool properties are stored as the ints 1 and 0. Nothing
 * in this class calls PlayerPrefs.Save, so when writes reach disk is left to Unity or to other
 * callers.
 */
using UnityEngine;


//Window들의 전역 환경설정 정보들을 저장하는것은 
//유니티PlayerPrefs를 이용해서 실제 파일로 존재한다.
//이 수치들은 GLS에 구조로 존재하여 여러군데 에셋들이 참조하기 쉽게 저장한다.
//유연하게 쉽게 사용될수 있는 형태여야 하고
//값이 바뀔때마다 동기화 해준다.

public class ConfigData
{
    /// <summary>
    /// These strings are the actual storage keys. Renaming one makes its property read the default
    /// again (0, or 1 for sound and alarm), because the old stored value can no longer be found.
    /// </summary>
    private const string APPSTART_PREF_KEY = "APPStart";
    private const string SOUNDON_PREF_KEY = "SOUNDOn";
    private const string ALARM_PREF_KEY = "ALARMOn";
    private const string LOCALIZATIONTYPE_PREF_KEY = "LOCALIZATIONType";
    private const string GUESTLOGIN_PREF_KEY = "GUESTLogin";
    private const string RESOURCEVER_PREF_KEY = "RESOURCEVer";
    private const string APPVER_PREF_KEY = "APPVer";
    private const string CHECKNOTICE1_PREF_KEY = "CHECKNotice1";
    private const string CHECKNOTICE2_PREF_KEY = "CHECKNotice2";
    private const string CHECKNOTICE3_PREF_KEY = "CHECKNotice3";
    private const string CHECKNOTICE4_PREF_KEY = "CHECKNotice4";
    private const string CHECKNOTICE5_PREF_KEY = "CHECKNotice5";
    private const string CHECKNOTICE6_PREF_KEY = "CHECKNotice6";
    private const string CHECKNOTICE7_PREF_KEY = "CHECKNotice7";
    private const string CHECKNOTICE8_PREF_KEY = "CHECKNotice8";
    private const string CHECKNOTICE9_PREF_KEY = "CHECKNotice9";
    private const string CHECKNOTICE10_PREF_KEY = "CHECKNotice10";
    private const string QUESTTUTORIAL_PREF_KEY = "QuestTutorial";
    private const string WEAPONTUTORIAL_PREF_KEY = "WeaponTutorial";
    private const string TREASURETUTORIAL_PREF_KEY = "TreasureTutorial";
    private const string WORLDMAPTUTORIAL_PREF_KEY = "WorldMapTutorial";
    private const string TUTORIALSTEP_PREF_KEY = "TutorialStep";
    private const string FACEBOOKSHARE_PREF_KEY = "FacebookShare";
    private const string GAMEFACEBOOKSHARE_PREF_KEY = "GameFacebookShare";
    private const string FACEBOOKINVITE_PREF_KEY = "FacebookInvite";
    private const string LUCKYBONUS_PREF_KEY = "LuckyBonus";
    private const string SAVEINFO_PREF_KEY = "SaveInfo";
            
    /// <summary>
    /// Holds no state, so constructing it does no work and reads nothing.
    /// </summary>
    public ConfigData()
    {
    }
    public bool APPStart
    {
        // A missing key defaults to 0, so a first run reads false. Only a stored value of exactly
        // 1 counts as true.
        get { return PlayerPrefs.GetInt(APPSTART_PREF_KEY, 0) == 1; }
        set { PlayerPrefs.SetInt(APPSTART_PREF_KEY, value ? 1 : 0); }
    }
    public bool SOUNDOn
    {
        // Defaults to 1, so sound reads as on until false has been written once.
        get { return PlayerPrefs.GetInt(SOUNDON_PREF_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(SOUNDON_PREF_KEY, value ? 1 : 0); }
    }
    public bool ALARMOn
    {
        // Defaults to on, like SOUNDOn.
        get { return PlayerPrefs.GetInt(ALARM_PREF_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(ALARM_PREF_KEY, value ? 1 : 0); }
    }
    public int LOCALIZATIONType
    {
        // No default argument is passed, so PlayerPrefs returns 0 while the key is unset.
        get { return PlayerPrefs.GetInt(LOCALIZATIONTYPE_PREF_KEY); }
        set { PlayerPrefs.SetInt(LOCALIZATIONTYPE_PREF_KEY, value); }
    }
    public bool GUESTLogin
    {
        get { return PlayerPrefs.GetInt(GUESTLOGIN_PREF_KEY, 0) == 1; }
        set { PlayerPrefs.SetInt(GUESTLOGIN_PREF_KEY, value ? 1 : 0); }
    }    
    public int RESOURCEVer
    {
        // DownLoadDataTable writes this from DataManager.m_nResourceVersion, together with APPVer,
        // once its completed-download count reaches 8. It reads 0 before that first full download.
        get { return PlayerPrefs.GetInt(RESOURCEVER_PREF_KEY); }
        set { PlayerPrefs.SetInt(RESOURCEVER_PREF_KEY, value); }
    }
    public int APPVer
    {
        get { return PlayerPrefs.GetInt(APPVER_PREF_KEY); }
        set { PlayerPrefs.SetInt(APPVER_PREF_KEY, value); }
    }
    /// <summary>
    /// Each CHECKNotice slot has its own key and reads 0 until something writes it. The ten slots
    /// are independent.
    /// </summary>
    public int CHECKNotice1
    {
        get { return PlayerPrefs.GetInt(CHECKNOTICE1_PREF_KEY); }
        set { PlayerPrefs.SetInt(CHECKNOTICE1_PREF_KEY, value); }
    }
    public int CHECKNotice2
    {
        get { return PlayerPrefs.GetInt(CHECKNOTICE2_PREF_KEY); }
        set { PlayerPrefs.SetInt(CHECKNOTICE2_PREF_KEY, value); }
    }
    public int CHECKNotice3
    {
        get { return PlayerPrefs.GetInt(CHECKNOTICE3_PREF_KEY); }
        set { PlayerPrefs.SetInt(CHECKNOTICE3_PREF_KEY, value); }
    }
    public int CHECKNotice4
    {
        get { return PlayerPrefs.GetInt(CHECKNOTICE4_PREF_KEY); }
        set { PlayerPrefs.SetInt(CHECKNOTICE4_PREF_KEY, value); }
    }
    public int CHECKNotice5
    {
        get { return PlayerPrefs.GetInt(CHECKNOTICE5_PREF_KEY); }
        set { PlayerPrefs.SetInt(CHECKNOTICE5_PREF_KEY, value); }
    }
    public int CHECKNotice6
    {
        get { return PlayerPrefs.GetInt(CHECKNOTICE6_PREF_KEY); }
        set { PlayerPrefs.SetInt(CHECKNOTICE6_PREF_KEY, value); }
    }
    public int CHECKNotice7
    {
        get { return PlayerPrefs.GetInt(CHECKNOTICE7_PREF_KEY); }
        set { PlayerPrefs.SetInt(CHECKNOTICE7_PREF_KEY, value); }
    }
    public int CHECKNotice8
    {
        get { return PlayerPrefs.GetInt(CHECKNOTICE8_PREF_KEY); }
        set { PlayerPrefs.SetInt(CHECKNOTICE8_PREF_KEY, value); }
    }
    public int CHECKNotice9
    {
        get { return PlayerPrefs.GetInt(CHECKNOTICE9_PREF_KEY); }
        set { PlayerPrefs.SetInt(CHECKNOTICE9_PREF_KEY, value); }
    }
    public int CHECKNotice10
    {
        get { return PlayerPrefs.GetInt(CHECKNOTICE10_PREF_KEY); }
        set { PlayerPrefs.SetInt(CHECKNOTICE10_PREF_KEY, value); }
    }
    public bool QuestTutorial
    {
        // The tutorial flags default to false (0), so each one reads as not done on a fresh
        // install.
        get { return PlayerPrefs.GetInt(QUESTTUTORIAL_PREF_KEY, 0) == 1; }
        set { PlayerPrefs.SetInt(QUESTTUTORIAL_PREF_KEY, value ? 1 : 0); }
    }
    public bool WeaponTutorial
    {
        get { return PlayerPrefs.GetInt(WEAPONTUTORIAL_PREF_KEY, 0) == 1; }
        set { PlayerPrefs.SetInt(WEAPONTUTORIAL_PREF_KEY, value ? 1 : 0); }
    }
    public bool TreasureTutorial
    {
        get { return PlayerPrefs.GetInt(TREASURETUTORIAL_PREF_KEY, 0) == 1; }
        set { PlayerPrefs.SetInt(TREASURETUTORIAL_PREF_KEY, value ? 1 : 0); }
    }
    public bool WorldMapTutorial
    {
        get { return PlayerPrefs.GetInt(WORLDMAPTUTORIAL_PREF_KEY, 0) == 1; }
        set { PlayerPrefs.SetInt(WORLDMAPTUTORIAL_PREF_KEY, value ? 1 : 0); }
    }
    public int TutorialStep
    {
        // Reads 0 when unset, like the other int properties.
        get { return PlayerPrefs.GetInt(TUTORIALSTEP_PREF_KEY); }
        set { PlayerPrefs.SetInt(TUTORIALSTEP_PREF_KEY, value); }
    }
    public int GameFacebookShare
    {
        get { return PlayerPrefs.GetInt(GAMEFACEBOOKSHARE_PREF_KEY); }
        set { PlayerPrefs.SetInt(GAMEFACEBOOKSHARE_PREF_KEY, value); }
    }
    public int FacebookShare
    {
        get { return PlayerPrefs.GetInt(FACEBOOKSHARE_PREF_KEY); }
        set { PlayerPrefs.SetInt(FACEBOOKSHARE_PREF_KEY, value); }
    }
    public int FacebookInvite
    {
        get { return PlayerPrefs.GetInt(FACEBOOKINVITE_PREF_KEY); }
        set { PlayerPrefs.SetInt(FACEBOOKINVITE_PREF_KEY, value); }
    }
    public int LuckyBonus
    {
        get { return PlayerPrefs.GetInt(LUCKYBONUS_PREF_KEY); }
        set { PlayerPrefs.SetInt(LUCKYBONUS_PREF_KEY, value); }
    }
    public int SaveInfo
    {
        get { return PlayerPrefs.GetInt(SAVEINFO_PREF_KEY); }
        set { PlayerPrefs.SetInt(SAVEINFO_PREF_KEY, value); }
    }
}
