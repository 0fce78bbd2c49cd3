/*
 * Drives one quest row. SetShopData fills the name, level, gold cost, income and timer labels
 * through GameUIManager's quest helpers and colours the level by band. The upgrade button raises
 * the stored quest level, recomputes the cost and total income, and starts a coin animation on a
 * first unlock. The two icon backgrounds, chosen by comparing _autoQuestNumber with sortNo - 1,
 * call QuestIconPlay once the quest is unlocked. Tutorial steps in GLS.Inst.ConfigData gate these
 * taps and advance them. Update shows questUpdate, the timer and the bar fill every frame, and
 * runs the coin fade using state as its start signal.
 */
using UnityEngine;

using DataVO;

public class QuestShopList : MonoBehaviour
{
    public UISprite icon;
    public UISprite iconMask;
    public UISprite goldMask;
    public UILabel txtEa;
    public UILabel txtLv;
    public UILabel txtGold;
    public UILabel txtGoldPlus;
    public UILabel txtGoldTotalPlus;
    public UILabel txtGoldTime;
    public GameObject objGoldPlus;
    public UISprite gold_bar;
    public UISprite spriteIconPress;

    public GameObject objIconGold;
    public GameObject objIconBg;
    public GameObject objIconBg1;
    public UILabel txtIconGold;

    TweenAlpha _goldTween;
    bool goldAnim = false;

    ShopItemData _item;
    public ShopItemData item
    {
        get { return _item; }
    }

    // Use this for initialization
    void Start()
    {
        InitHUD();
    }

    //SHOP ITEM INFO SET PRIVATE
    public void SetShopData( ShopItemData data )
    {
        _item = data;
        
        icon.spriteName = _item.iconName;
        txtEa.text = Localization.Get("quest"+ _item.sortNo.ToString());
        txtLv.text = Localization.Format("boardLv", _item.level);
        // Each shown value passes through a GameUIManager helper rather than being printed raw
        // from _item.
        txtGold.text = GameUIManager.instance.GetQuestGoldDecrease(_item.gold).DoubleToStringPrint();
        txtGoldPlus.text = GameUIManager.instance.GetQuestGoldPlus(_item.plusGold).DoubleToStringPrint();
        txtGoldTotalPlus.text = GameUIManager.instance.GetQuestPlusTotalGold(_item.plusTotalGold).DoubleToStringPrint();
        txtGoldTime.text = GameUIManager.instance.GetQuestTimeDecrease(_item.goldLimitTime).NumberToDate();

        // COLOR
        if (_item.level >= 50 && _item.level <= 99)
        {
            txtLv.color = new Color(85f / 255, 255f / 255, 89f / 255);
        }
        else if (_item.level >= 100 && _item.level <= 199)
        {
            txtLv.color = new Color(44f / 255, 238f / 255, 1f);
        }
        else if (_item.level >= 200 && _item.level <= 399)
        {
            txtLv.color = new Color(238f / 255, 144f / 255, 1f);
        }
        else if (_item.level >= 400)
        {
            txtLv.color = new Color(1f, 180f / 255, 63f / 255);
        }
    }
    
    /// <summary>
    /// Wires the three buttons and sets the starting icon, mask and playTimeCheck state. It reads
    /// _item, so SetShopData must have run before this object's Start.
    /// </summary>
    void InitHUD()
    {
        // BUTTON EVENT HANDLER
        UIEventListener.Get(objGoldPlus).onClick = delegate(GameObject sender)
        {
			// Taps are ignored at tutorial step 1 and at steps 3 to 98. Steps 0, 2 and 99 or
			// higher let the upgrade through, and steps 0 and 2 also advance the tutorial by one.
			if( GLS.Inst.ConfigData.TutorialStep == 1 ||
		  	   (GLS.Inst.ConfigData.TutorialStep > 2 && GLS.Inst.ConfigData.TutorialStep < 99) )
				return; // 튜토리얼 잠금

			if( GLS.Inst.ConfigData.TutorialStep == 0 || GLS.Inst.ConfigData.TutorialStep == 2 )
			{
				GLS.Inst.ConfigData.TutorialStep++;
				DownBoard.instance.SetTutorialStep();
			}

            GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.Quest_Unlock);

            GameUIManager.instance.oneThousandQuestsAch++;
            GameUIManager.instance.SetQuestData( _item.sortNo - 1 );

            // QUEST UNLOCK VIEW
            if (iconMask.enabled)
            {
                _item.playTimeCheck = true;
                _item.state = 1;
            }

            GameDataManager.instance._questNewLevel[_item.sortNo - 1] ++;
            GameRecordManager.instance._total_quest_upgrades++;

            _item.level = GameDataManager.instance._questNewLevel[_item.sortNo - 1];
            // The cost is recomputed from the quest's base gold in GameData at the new level, not
            // stepped from the old cost. plusTotalGold gains one more GetQuestGoldPlus of
            // plusGold.
            _item.gold = GameUIManager.instance.GetGoldUpgrade(GameData.Instance.mQuests.Get(_item.sortNo).gold, _item.level);
            _item.plusTotalGold += GameUIManager.instance.GetQuestGoldPlus(_item.plusGold);

            objGoldPlus.SetActive(false);
            iconMask.enabled = false;

            goldMask.enabled = false;

            // QUEST ICON BACKGROUND
            if ( GameDataManager.instance._autoQuestNumber > _item.sortNo - 1 )
                objIconBg.GetComponent<UISprite>().enabled = true;
            else
                objIconBg1.GetComponent<UISprite>().enabled = true;
            
            SetShopData(_item);
        };
        
		// QUEST GOLD ANIM
        UIEventListener.Get(objIconBg).onClick = delegate(GameObject sender)
        {
            // Locked rows, those whose iconMask is still on, ignore taps; at tutorial step 1 an
            // unlocked tap also moves the tutorial on.
            if( !iconMask.enabled ) // THE LOCK
            {
				if( GLS.Inst.ConfigData.TutorialStep == 1 )  // 튜토리얼 중인 QUEST ICON TUTORIAL 끝
				{
					GLS.Inst.ConfigData.TutorialStep++;
					DownBoard.instance.SetTutorialStep();
				}

                GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.QuestPress);
                GameUIManager.instance.QuestIconPlay(_item.sortNo);
            }
        };
        
        // QUEST_OFF GOLD ANIM
        UIEventListener.Get(objIconBg1).onClick = delegate(GameObject sender)
        {
            if ( !iconMask.enabled ) // THE LOCK
            {
				if( GLS.Inst.ConfigData.TutorialStep == 1 ) // 튜토리얼 중인 QUEST ICON TUTORIAL 끝
				{
					GLS.Inst.ConfigData.TutorialStep++;
					DownBoard.instance.SetTutorialStep();
				}
				
                GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.QuestPress);
                GameUIManager.instance.QuestIconPlay(_item.sortNo);
            }
        };

        // QUEST ICON ON, OFF
        if ( GameDataManager.instance._questNumber > _item.sortNo - 1 )
        {
            if( GameDataManager.instance._autoQuestNumber > _item.sortNo - 1 )
            {
                objIconBg.GetComponent<UISprite>().enabled = true;
                objIconBg1.GetComponent<UISprite>().enabled = false;
                _item.playTimeCheck = false;

            }
            else
            {
                objIconBg.GetComponent<UISprite>().enabled = false;
                objIconBg1.GetComponent<UISprite>().enabled = true;
                
                // On this branch playTimeCheck ends true only when goldCountTime equals
                // goldLimitTime.
                _item.playTimeCheck = true;
                if (item.goldLimitTime == item.goldCountTime)
                {
                    _item.playTimeCheck = true;
                }
                else
                {
                    _item.playTimeCheck = false;
                }
            }

            goldMask.enabled = false;
            iconMask.enabled = false;
        }

        gold_bar.fillAmount = 0f;

        objGoldPlus.SetActive(false);

        objIconGold.SetActive(false);
        txtIconGold.enabled = false;
        spriteIconPress.enabled = false;
    }

    public void SetIconBg()
    {
        // QUEST ICON SET ON,OFF
        objIconBg.GetComponent<UISprite>().enabled = true;
        objIconBg1.GetComponent<UISprite>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        objGoldPlus.SetActive( _item.questUpdate );

        // The gold mask is driven here only for quests beyond _questNumber; reached rows keep the
        // mask off as set in InitHUD.
        if (GameDataManager.instance._questNumber < _item.sortNo)
        {
            goldMask.enabled = !_item.questUpdate;
        }

        if (_item.questUpdate)
        {
            txtGoldPlus.color = new Color(1, 222f / 255, 0);
            
            txtGold.effectStyle = UILabel.Effect.Outline;
            txtGold.effectColor = new Color(150f / 255, 69f / 255, 15f / 255);
            txtGold.color = new Color(1, 1, 1);
        }
        else
        {
            txtGoldPlus.color = new Color(193f / 255, 193f / 255, 193f / 255);

            txtGold.effectStyle = UILabel.Effect.None;
            txtGold.color = new Color(193f / 255, 193f / 255, 193f / 255);
        }

        spriteIconPress.enabled = item.playTimeCheck;

        // NUMBER TO DATE
        txtGoldTime.text = _item.goldCountTime.NumberToDate();
        // IMAGE FILL SET
        gold_bar.fillAmount = _item.goldTime;

        // GOLD COIN ANIM
        if (_item.state == 1 && !goldAnim)
        {    // ANIMATION START
            goldAnim = true;

            objIconGold.SetActive(true);
            // The zero-duration tween puts the icon straight at full alpha, then the second call
            // reuses the same TweenAlpha to fade it to 0 over one second.
            _goldTween = TweenAlpha.Begin(objIconGold, 0, 1);
            _goldTween = TweenAlpha.Begin(objIconGold, 1, 0);

        }

        // GOLD COIN ANIM END
        if( _goldTween != null && !_goldTween.enabled)
        {
            _item.state = 0;
            goldAnim = false;
        }
    }


}
