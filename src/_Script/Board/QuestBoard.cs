/*
 * Drives the quest tab: a gold and a gem auto-quest button, plus a header with the current auto
 * quest's icon and name. Both buttons start hidden in InitHUD. Update then shows or hides each one
 * as GameUIManager reports it available, restyles it only when that changes, and refreshes both
 * price labels every frame. The gold button calls QuestPlay(0) at once, while the gem button asks
 * for confirmation and then calls QuestPlay(1). When the menu state is not QUEST, Update claims it
 * and scrolls the list near the current auto quest.
 */
using UnityEngine;

public class QuestBoard : MonoBehaviour 
{
	public static QuestBoard instance;
    public GameObject objGem;
    public GameObject objGold;
	public UISprite objNowSprite;
	public UISprite objGemMaskSprite;
	public UISprite objGoldMaskSprite;
	public UILabel objNowText;
    public UILabel objAutoQuestGoldText;
    public UILabel objAutoQuestGemText;
    public GameObject ScrollViewObject;
	// Use this for initialization
    void Start()
    {
        instance = this;
        InitHUD();

        UpdateBoard();

    }
    void InitHUD()
    {
        UIEventListener.Get(objGem).onClick = (sender) =>
        {
            GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.ButtonAutoQuest );
            GemBuyPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.GemBuy) as GemBuyPopup;
            popup.SetMessageText(
				string.Format( Localization.Get( "gemBuy" ), Localization.Get("autoquest") ),
                GLS.Inst.GameMgr.questItems[GameDataManager.instance._autoQuestNumber].autoQuestGem.ToString());
            popup.SetDelegate(AutoBuyConfirmDele);
        };
        UIEventListener.Get(objGold).onClick = (sender) =>
        {
			// Tapping the gold button at tutorial step 3 advances to step 4.
			if(GLS.Inst.ConfigData.TutorialStep == 3)
			{
				GLS.Inst.ConfigData.TutorialStep++;
				DownBoard.instance.SetTutorialStep();
			}
			
            GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.ButtonAutoQuest );
            GameUIManager.instance.QuestPlay(0);
            
			// Same header refresh as UpdateBoard, so the header shows _autoQuestNumber as it
			// stands after QuestPlay.
			if(GameDataManager.instance._autoQuestNumber >= GLS.Inst.GameMgr.questItems.Length)
			{
				objNowSprite.spriteName = GLS.Inst.GameMgr.questItems[GameDataManager.instance._autoQuestNumber -1].iconName;
				objNowText.text = Localization.Get("quest" + GameDataManager.instance._autoQuestNumber);
			}
			else
			{
				objNowSprite.spriteName = GLS.Inst.GameMgr.questItems[GameDataManager.instance._autoQuestNumber].iconName;
				objNowText.text = Localization.Get("quest" + (GameDataManager.instance._autoQuestNumber + 1));
			}

        };
        objGem.SetActive(false);
        objGold.SetActive(false);
    }
    void AutoBuyConfirmDele(bool buy)
    {
        if (buy)
        {
            //오토 퀘스트 구매

            GameUIManager.instance.QuestPlay(1);
            if (GameDataManager.instance._autoQuestNumber >= GLS.Inst.GameMgr.questItems.Length)
			{
				objNowSprite.spriteName = GLS.Inst.GameMgr.questItems[GameDataManager.instance._autoQuestNumber -1].iconName;
				objNowText.text = Localization.Get("quest" + GameDataManager.instance._autoQuestNumber);
			}
			else
			{
				objNowSprite.spriteName = GLS.Inst.GameMgr.questItems[GameDataManager.instance._autoQuestNumber].iconName;
				objNowText.text = Localization.Get("quest" + (GameDataManager.instance._autoQuestNumber + 1));
			}

        }
    }

    public void EnabledScrollView(bool check)
    {
        ScrollViewObject.GetComponent<UIScrollView>().enabled = check;
    }
    

	public void UpdateBoard()
	{
        // Past the end of questItems the header stays on the last entry. With 10 items,
        // _autoQuestNumber 10 shows index 9 and key "quest10", while 3 shows index 3 and "quest4",
        // because the keys are 1-based.
        if (GameDataManager.instance._autoQuestNumber >= GLS.Inst.GameMgr.questItems.Length)
        {
            objNowSprite.spriteName = GLS.Inst.GameMgr.questItems[GameDataManager.instance._autoQuestNumber - 1].iconName;
            objNowText.text = Localization.Get("quest" + GameDataManager.instance._autoQuestNumber);
        }
        else
        {
            objNowSprite.spriteName = GLS.Inst.GameMgr.questItems[GameDataManager.instance._autoQuestNumber].iconName;
            objNowText.text = Localization.Get("quest" + (GameDataManager.instance._autoQuestNumber + 1));
        }
	}
    // Update is called once per frame
    void Update()
    {
		// The quest list cannot be scrolled before tutorial step 3.
		if( GLS.Inst.ConfigData.TutorialStep <= 2)
		{
			EnabledScrollView(false);
		}
		else if( GLS.Inst.ConfigData.TutorialStep == 3)
		{
			EnabledScrollView(true);
		}
		
        if (GameUIManager.instance.CheckAutoQuestGold())
        {
            // The activeSelf checks make the restyling run only when availability flips, not every
            // frame. An available button gets an outlined teal label and a hidden mask; otherwise
            // the label turns plain grey and the mask shows.
            if(!objGold.activeSelf)
            {
                objGold.SetActive(true);
				objGoldMaskSprite.enabled = false;
				objAutoQuestGoldText.effectStyle = UILabel.Effect.Outline;
				objAutoQuestGoldText.effectColor = new Color(0.02745098f,0.27058825f, 0.29803923f);
				objAutoQuestGoldText.color = new Color(0.18431373f,1, 0.972549f);
            }
        }
        else
        {
            if(objGold.activeSelf)
            {
                objGold.SetActive(false);
				objGoldMaskSprite.enabled = true;
				objAutoQuestGoldText.effectStyle = UILabel.Effect.None;
				objAutoQuestGoldText.color = new Color(0.75686276f,0.75686276f,0.75686276f);
            }
        }

        if (GameUIManager.instance.CheckAutoQuestGem())
        {
            if(!objGem.activeSelf)
            {
                objGem.SetActive(true);
				objGemMaskSprite.enabled = false;
				objAutoQuestGemText.effectStyle = UILabel.Effect.Outline;
				objAutoQuestGemText.effectColor = new Color(0.02745098f,0.27058825f, 0.29803923f);
				objAutoQuestGemText.color = new Color(0.18431373f,1, 0.972549f);
            }
        }
        else
        {
            if(objGem.activeSelf)
            {
                objGem.SetActive(false);
				objGemMaskSprite.enabled = true;
				objAutoQuestGemText.effectStyle = UILabel.Effect.None;
				objAutoQuestGemText.color = new Color(0.75686276f,0.75686276f,0.75686276f);		
            }

        }
        objAutoQuestGoldText.text = GameUIManager.instance.SetAutoQuestGold();
		objAutoQuestGemText.text = GameUIManager.instance.SetAutoQuestGem();

        

        if (GameUIManager.instance._MenuState != GameUIManager.eMENUSTATE.QUEST)
        {
			// Coming from the TOTAL state, the tab sound is skipped.
			if(GameUIManager.instance._MenuState != GameUIManager.eMENUSTATE.TOTAL)
			{
				GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.ButtonDownTab );
			}
			
			GameUIManager.instance._MenuState = GameUIManager.eMENUSTATE.QUEST;
			int autoquestNumber = GameDataManager.instance._autoQuestNumber;
			int questNumber = GameDataManager.instance._questNumber;
			
			// When the auto quest has caught up with _questNumber, the list aims one row earlier;
			// the index is then kept between 0 and Length - 3. With 20 quests and both numbers at
			// 5 it aims at 4, giving y = -309 + 123 * 4 = 183. With fewer than three quests the
			// cap goes negative, and the offset treats it as 0.
			if( autoquestNumber == questNumber )
				autoquestNumber--;
			
			if( autoquestNumber < 0)
				autoquestNumber = 0;
			
			if( GLS.Inst.GameMgr.questItems.Length - 3 < autoquestNumber ) 
				autoquestNumber = GLS.Inst.GameMgr.questItems.Length - 3;
			
			
            SpringPanel.Begin(ScrollViewObject, new Vector3(0, (-309 + 123 * (autoquestNumber<0?0:autoquestNumber)), 0), 1000);
			
			GameUIManager.instance.ChangeHeroSelectSprite(false);
        }
    }
}
