/*
 * Scene entry point: its Start runs GLS.Inst.Start, which builds every global manager, and sets
 * GameDataManager's identity pool id. Each frame it checks for the Escape key. Escape either
 * closes all popups, or, in the game scene, saves and asks whether to exit.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Project/Global/GameStarter")]
public class GameStarter : MonoBehaviour
{

    public GameStarter()
    {
    }

    // Use this for initialization
    void Start()
    {
        GLS.Inst.Start();
        GameDataManager.instance.IdentityPoolId = "YOUR_COGNITO_IDENTITY_POOL_ID";
    }

    // Update is called once per frame
    void Update()
    {
        CheckEscapeKey();
    }
    
    void OnGUI()
    {        
    }

    private void OnApplicationPause(bool pause)
    {
    }
    
    private void CheckEscapeKey()
    {
        // PopupMgr is null until GLS.Start has run InitManagers, so Escape is ignored before then.
        if (!Input.GetKeyDown(KeyCode.Escape) || GLS.Inst.PopupMgr == null)
            return;

        // Popups take priority: one press closes all of them and hides the loading overlay, and no
        // exit prompt appears.
        if (GLS.Inst.PopupMgr.HasPopup())
        {
            GLS.Inst.PopupMgr.DestroyAllPopup();
            GLS.Inst.LoadingUI.Show(false);
        }
        else if (GLS.Inst.SceneMgr != null && GLS.Inst.SceneMgr.CurrSceneType == SceneType.GameScene)
        {
            // The local save runs before the prompt appears, so it happens whatever the player
            // answers.
            GameDataManager.instance.FileGameDataSave();

            ConfirmPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
            popup.SetMessageText(Localization.Get("gameTitle"), Localization.Get("gameExit"));
            popup.SetDelegate(ExitPopupCallBack);
        }
    }

    /// <summary>
    /// On confirm, records the logout time as DateTime.ToBinary. On Android or iPhone it shows the
    /// loading overlay, sets DataManager.m_bExitAwsSave and starts the remote dataset save. On
    /// other platforms it saves to the local file. On cancel nothing happens.
    /// </summary>
    void ExitPopupCallBack(bool exit)
    {
        if ( exit )
        {
            //Manager and XML save point~!
            GameDataManager.instance._lastLogoutTime = System.DateTime.Now.ToBinary();

            if (GLS.Inst.IsAndroid() || GLS.Inst.IsIPhone() )
            {
                GLS.Inst.LoadingUI.Show(true);

                DataManager.GetClass().m_bExitAwsSave = true;

                GLS.Inst.TapjoyMgr.CreateAppClosePlacement();
                GameDataManager.instance.SaveToDataset(true);
            }
            else
            {

                GameDataManager.instance.FileGameDataSave();
            }
        }
    }

    IEnumerator ApplicationQuitDelay()
    {
        yield return new WaitForSeconds(2.0f);
    }
}
