/*
 * A quest row variant used inside a list driven by InfiniteListPopulator. It shows the same labels
 * as QuestShopList and handles upgrade and icon taps, but raises the cost by a flat amount and has
 * no tutorial checks. While the list is moving, each frame checks whether the icon is still inside
 * the panel. When visibility changes, the row toggles its BoxCollider, and when it goes out of
 * view it starts the populator's ItemIsInvisible coroutine with its itemNumber.
 */
using UnityEngine;

using DataVO;

public class QuestShopList1 : MonoBehaviour
{
    public UIPanel panel;
    public InfiniteListPopulator listPopulator;
    public int itemNumber;
    public int itemDataIndex;
    private BoxCollider thisCollider;
    
    public UISprite icon;
    public UISprite iconMask;
    public UILabel txtEa;
    public UILabel txtLv;
    public UILabel txtGold;
    public UILabel txtGoldPlus;
    public UILabel txtGoldTotalPlus;
    public UILabel txtGoldTime;
    public GameObject objGoldPlus;

    public UISprite gold_bar;
    public GameObject objIconGold;
    public GameObject objIconBg;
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
        // Cached here because CheckVisibilty switches this collider on and off.
        thisCollider = GetComponent<BoxCollider>();
        transform.localScale = new Vector3(1, 1, 1);
        
        InitHUD();
    }

    //SHOP ITEM INFO SET PRIVATE
    public void SetShopData( ShopItemData data )
    {
        _item = data;
        
        icon.spriteName = _item.iconName;
        txtEa.text = Localization.Get("quest"+ _item.sortNo.ToString());
        txtLv.text = "LV "+_item.level;
        
        txtGold.text = GameUIManager.instance.GetQuestGoldDecrease(_item.gold).DoubleToStringPrint();
        txtGoldPlus.text = GameUIManager.instance.GetQuestGoldPlus(_item.plusGold).DoubleToStringPrint();
        txtGoldTotalPlus.text = GameUIManager.instance.GetQuestPlusTotalGold(_item.plusTotalGold).DoubleToStringPrint();
        txtGoldTime.text = GameUIManager.instance.GetQuestTimeDecrease(_item.goldLimitTime).NumberToDate();
    }
    
    void InitHUD()
    {
        // BUTTON EVENT HANDLER
        UIEventListener.Get(objGoldPlus).onClick = delegate(GameObject sender)
        {
            GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.ButtonNormal02);
            
            GameUIManager.instance.SetQuestData( _item.sortNo - 1 );

            // QUEST UNLOCK VIEW
            if (iconMask.enabled)
            {
                _item.playTimeCheck = true;
                _item.state = 1;
            }

            GameDataManager.instance._questNewLevel[_item.sortNo - 1] ++;

            _item.level = GameDataManager.instance._questNewLevel[_item.sortNo - 1];
            // The cost rises by a fixed 40 per upgrade instead of being recomputed from the new
            // level.
            _item.gold += 40;
            _item.plusTotalGold += GameUIManager.instance.GetQuestGoldPlus(_item.plusGold);

            objGoldPlus.SetActive(false);
            iconMask.enabled = false;
            
            SetShopData(_item);
        };
        
        // QUEST GOLD ANIM
        UIEventListener.Get(objIconBg).onClick = delegate(GameObject sender)
        {
            if ( !iconMask.enabled )
                GameUIManager.instance.QuestIconPlay(_item.sortNo);
        };
		
        // Reached quests lose their mask; playTimeCheck is false when _autoQuestNumber is past
        // sortNo - 1 and true otherwise.
        if (GameDataManager.instance._questNumber > _item.sortNo - 1)
        {
            if (GameDataManager.instance._autoQuestNumber > _item.sortNo - 1)
            {
                _item.playTimeCheck = false;
            }
            else
            {
                _item.playTimeCheck = true;
            }
            
            iconMask.enabled = false;
        }

        gold_bar.fillAmount = 0;
        objGoldPlus.SetActive(false);
        objIconGold.SetActive(false);
        txtIconGold.enabled = false;
    }
    
    // Update is called once per frame
    void Update()
    {
        // Visibility is rechecked only while the panel's vertical momentum is nonzero, so a list
        // at rest does no checks.
        if (Mathf.Abs(listPopulator.draggablePanel.currentMomentum.y) > 0f)
        {
            CheckVisibilty();
        }

        objGoldPlus.SetActive( _item.questUpdate );
        txtIconGold.enabled = item.playTimeCheck;

        // NUMBER TO DATE
        txtGoldTime.text = _item.goldCountTime.NumberToDate();
        // IMAGE FILL SET
        gold_bar.fillAmount = _item.goldTime;

        // GOLD COIN ANIM
        if (_item.state == 1 && !goldAnim)
        {    // ANIMATION START
            goldAnim = true;

            objIconGold.SetActive(true);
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
    
    /// <summary>
    /// Tests txtLv against the panel, while CheckVisibilty tests icon.
    /// </summary>
    public bool verifyVisibility()
    {
        if (panel.IsVisible(txtLv))
            return true;
        else
            return false;
    }
    
    /// <summary>
    /// Starts true, so the first check that finds the icon outside the panel counts as a change.
    /// </summary>
    private bool isVisible = true;
    void CheckVisibilty()
    {
        bool state = panel.IsVisible(icon);
        // Only a change acts, so the populator is told once each time the row leaves view, and the
        // collider follows the same state.
        if (state != isVisible)
        {
            isVisible = state;
            thisCollider.enabled = isVisible;
            if (!isVisible)
            {
                StartCoroutine(listPopulator.ItemIsInvisible(itemNumber));
            }
        }
    }
}
