/*
 * Drives the treasure tab: Start fills the labels from localization, and a click handler on the
 * time-warp button moves between tutorial steps and reincarnation popups. Below step 99 the button
 * only advances steps 7 to 9. From 99 on it opens a confirm popup once the current stage reaches
 * TIMEWARP_STAGE, and an alert otherwise. Confirming starts GameUIManager's dungeon-clear
 * coroutine. The tutorial alert's callback hands the player over to the quest board.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreasureBoard : MonoBehaviour
{

	/// <summary>
	/// Lowest _nowStage at which the time-warp confirm popup is offered instead of the alert.
	/// </summary>
	private const int TIMEWARP_STAGE = 70;
	
    public static TreasureBoard instance;
    public GameObject objTimeWarp;
    public UILabel objNameText;
    public UILabel objInfoText;
    public UILabel objTimeWarpText;

    // Use this for initialization
    void Start()
    {
        instance = this;
        InitHUD();
        UpdateBoard();
    }
    void InitHUD()
    {
        UIEventListener.Get(objTimeWarp).onClick = (sender) =>
        {
            // The step is raised before the checks below. A click at step 8 therefore becomes step
            // 9 and falls into the step-9 branch in the same click, showing the tutorial alert. A
            // click at step 7 only moves to 8.
            if (GLS.Inst.ConfigData.TutorialStep == 7 || GLS.Inst.ConfigData.TutorialStep == 8)
            {
                GLS.Inst.ConfigData.TutorialStep++;
                DownBoard.instance.SetTutorialStep();
            }

            if (GLS.Inst.ConfigData.TutorialStep >= 99)
            {
                if (GameDataManager.instance._nowStage >= TIMEWARP_STAGE)
                {
                    TimeWarpPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.TimeWarp) as TimeWarpPopup;
                    popup.SetMessageText();
                    popup.SetDelegate(ReinBuyConfirmDele);
                }
                else
                {
                    AlertPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
                    popup.SetMessageText(  Localization.Get("timeWarpTitle") , Localization.Get("noRein") );
                    popup.SetDelegate(TimeWarpAlertDele);
                }
            }
            else if (GLS.Inst.ConfigData.TutorialStep == 9)
            {
                AlertPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
                popup.SetMessageText( Localization.Get("timewarpPreTitle"), Localization.Get("timewarpPreInfo"));
                popup.SetDelegate(TimeWarpTutorialAlertDele);
            }

        };
    }
    void ReinBuyConfirmDele(bool value)
    {
        if (value)
        {

            StartCoroutine(GameUIManager.instance.DungeonClearConfirmDele());
        }
    }
    void TimeWarpAlertDele()
    {

    }

    void TimeWarpTutorialAlertDele()
    {
        // The guard makes the step move from 9 to 10 at most once. The callback then swaps the
        // treasure board for the quest board and starts reincarnation.
        if (GLS.Inst.ConfigData.TutorialStep == 9)
        {
            GLS.Inst.ConfigData.TutorialStep++;
            GameUIManager.instance.questBoardObj.SetActive(true);
            GameUIManager.instance.treasureBoardObj.SetActive(false);
            GLS.Inst.TapjoyMgr.CreateFinishedTutorialPlacement();
            GameUIManager.instance.InitReincarnation();
        }

    }

    public void UpdateBoard()
    {
        objNameText.text = Localization.Get("treasure1");
        objInfoText.text = Localization.Get("treasureInfo1");
        objTimeWarpText.text = Localization.Get("reincarnate");
    }
    void Update()
    {
        if (GameUIManager.instance._MenuState != GameUIManager.eMENUSTATE.TREASURE)
        {
			// Entering the treasure tab at tutorial step 6 moves it to 7, where the time-warp
			// button takes over.
			if(GLS.Inst.ConfigData.TutorialStep == 6)
			{
				GLS.Inst.ConfigData.TutorialStep++;
				DownBoard.instance.SetTutorialStep();
			}
			
			GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.ButtonDownTab );
			GameUIManager.instance._MenuState = GameUIManager.eMENUSTATE.TREASURE;
			GameUIManager.instance.ChangeHeroSelectSprite(false);
			
        }
    }
}
