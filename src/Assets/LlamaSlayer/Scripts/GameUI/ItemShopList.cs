/*
 * Shows one item-shop row and handles its button. Rows with state 0 and 1 give a free gem or free
 * gold through Tapjoy placements. Any other state is bought with gems through a confirmation popup
 * that calls SetItemData. Update runs every frame: it restyles the row by questUpdate, redraws the
 * countdown or reward text, and watches the shared TapjoyMgr itemGemLoad and itemGoldLoad flags.
 * When a flag is set, Update shows the reward popup and clears the flag, and the popup's confirm
 * callback pays out and puts the matching item entry on a 900 countdown. Gold amounts follow the
 * current quest's plusTotalGold.
 */
using UnityEngine;
using System;

using DataVO;

public class ItemShopList : MonoBehaviour
{
    public UISprite icon;
    public UILabel txtEa;
    public UILabel txtCharge;
    public UILabel txtInfo;
    public UILabel txtGold;
    public UISprite gemIcon;
    public UISprite goldMask;
    public GameObject objBuy;

    ShopItemData _item;
    public ShopItemData item
    {
        get { return _item; }
    }

    public string placementName = "Main Menu";
    /// <summary>
    /// Scratch value for the gold shown or paid; it is overwritten from questItems before each use.
    /// </summary>
    private double gameCoin = 10000000000000;
    // Use this for initialization
    void Start()
    {
        InitHUD();
    }

    //SHOP ITEM INFO SET PRIVATE
    public void SetShopData(ShopItemData data)
    {
        _item = data;

        icon.spriteName = data.iconName;
        txtEa.text = Localization.Get("item" + data.sortNo.ToString());
        
        // state picks the layout. 0 and 1 show a free label and hide the gem icon, and any other
        // state shows the gem price from product.
        if( _item.state == 0 )
        {
            txtCharge.text = Localization.Get("freeGem");
            txtGold.text = string.Empty;
            
            gemIcon.enabled = false;
        }
        else if( _item.state == 1 )
        {
            txtCharge.text = Localization.Get("freeGold");
            txtGold.text = string.Empty;

            gemIcon.enabled = false;
        }
        else
        {
            txtCharge.text = string.Empty;
            txtGold.text = "" + _item.product;
        }

        // The index is _questNumber - 1 when that is above 1, else 0. For example, _questNumber 3
        // reads questItems[2], and 0 or 1 reads questItems[0].
        if (GameDataManager.instance._questNumber > 1)
        {
            gameCoin = GLS.Inst.GameMgr.questItems[GameDataManager.instance._questNumber - 1].plusTotalGold;
        }
        else
        {
            gameCoin = GLS.Inst.GameMgr.questItems[0].plusTotalGold;
        }

        if (_item.state == 0)
        {
            txtInfo.text = string.Format(Localization.Get("itemInfo"+ data.sortNo.ToString()), "1");
        }
        else if( _item.state == 1 )
        {
            txtInfo.text = string.Format(Localization.Get("itemInfo" + data.sortNo.ToString()), gameCoin.DoubleToStringPrint());
        }
        else if (_item.state == 2)
        {   
            // State 2 scales the quest gold by 1.5, rounds up, then multiplies by 1000, so
            // plusTotalGold 7 gives ceil(10.5) = 11 and then 11000. State 3 applies another factor
            // of 10, giving 110000.
            gameCoin = Math.Ceiling(gameCoin * 150 / 100) * 1000;
            txtInfo.text = string.Format(Localization.Get("itemInfo" + data.sortNo.ToString()), gameCoin.DoubleToStringPrint());
        }
        else if (_item.state == 3)
        {
            gameCoin = Math.Ceiling(gameCoin * 150 / 100) * 1000 * 10;
            txtInfo.text = string.Format(Localization.Get("itemInfo" + data.sortNo.ToString()), gameCoin.DoubleToStringPrint());
        }
        else
        {
            txtInfo.text = Localization.Get("itemInfo" + data.sortNo.ToString());
        }
    }
    void InitHUD()
    {
        // BUTTON EVENT HANDLER
        UIEventListener.Get(objBuy).onClick = delegate(GameObject sender)
        {
            // Only Android creates a Tapjoy placement and iPhone does nothing. Other platforms set
            // the load flag directly, so Update shows the reward popup on the next frame with no
            // ad.
            if (_item.state == 0 )
            {
                GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.ButtonNormal02);

                if(GLS.Inst.IsAndroid())
                {
                    GLS.Inst.TapjoyMgr.CreateItemGemPlacement();
                }
                else if(GLS.Inst.IsIPhone())
                {

                }
                else
                {
                    GLS.Inst.TapjoyMgr.itemGemLoad = true;
                }
            }
            else if( _item.state == 1 ) 
            {
                GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.ButtonNormal02);
                
                if(GLS.Inst.IsAndroid())
                {
                    GLS.Inst.TapjoyMgr.CreateItemGoldPlacement();
                }
                else if(GLS.Inst.IsIPhone())
                {
                    
                }
                else
                {
                    GLS.Inst.TapjoyMgr.itemGoldLoad = true;
                }
            }
            else
            {
                // The price is read from itemItems[sortNo - 1], the same index SetItemData
                // receives on confirm.
                GemBuyPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.GemBuy) as GemBuyPopup;
                popup.SetMessageText(string.Format(Localization.Get("gemBuy"), Localization.Get("item" + _item.sortNo.ToString())), 
                                     GLS.Inst.GameMgr.itemItems[_item.sortNo - 1].product.ToString());
                popup.SetDelegate(ItemBuyConfirmDele);
            }
        };
    }

    /// <summary>
    /// GemBuyPopup calls this with the player's choice; a refusal does nothing.
    /// </summary>
    void ItemBuyConfirmDele(bool buy)
    {
        if ( buy )
        {
            GameUIManager.instance.SetItemData( _item.sortNo - 1 );

            // TAPJOY Virtual Goods Purchased Placement
            GLS.Inst.TapjoyMgr.CreateVirtualGoodPurchasedPlacement();
        }
        else
        {
            
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        // questUpdate decides whether the row is usable: it shows the buy button, removes the gold
        // mask and brightens the price label.
        objBuy.SetActive(_item.questUpdate);
        goldMask.enabled = !_item.questUpdate;
        if (_item.questUpdate)
        {
            txtGold.effectStyle = UILabel.Effect.Outline;
            txtGold.effectColor = new Color(150f / 255, 69f / 255, 15f / 255);
            txtGold.color = new Color(1f, 1f, 1f);
        }
        else
        {
            txtGold.effectStyle = UILabel.Effect.None;
            txtGold.color = new Color(193f / 255, 193f / 255, 193f / 255);
        }

        if (GameDataManager.instance._questNumber > 1)
        {
            gameCoin = GLS.Inst.GameMgr.questItems[GameDataManager.instance._questNumber - 1].plusTotalGold;
        }
        else
        {
            gameCoin = GLS.Inst.GameMgr.questItems[0].plusTotalGold;
        }

        // A positive goldCountTime is shown as a countdown in place of the free label.
        if (_item.state == 0)
        {
            if (_item.goldCountTime > 0)
            {
                txtCharge.text = _item.goldCountTime.NumberToDate();
            }
            else
            {
                txtCharge.text = Localization.Get("freeGem");
            }
            txtInfo.text = string.Format(Localization.Get("itemInfo"+ _item.sortNo.ToString()), "1");
        }
        else if (_item.state == 1)
        {
            if (_item.goldCountTime > 0)
            {
                txtCharge.text = _item.goldCountTime.NumberToDate();
            }
            else
            {
                txtCharge.text = Localization.Get("freeGold");
            }
            txtInfo.text = string.Format(Localization.Get("itemInfo"+ _item.sortNo.ToString()), gameCoin.DoubleToStringPrint());
        }
        else if (_item.state == 2)
        {
            gameCoin = Math.Ceiling(gameCoin * 150 / 100) * 1000;
            txtInfo.text = string.Format(Localization.Get("itemInfo" + _item.sortNo.ToString()), gameCoin.DoubleToStringPrint());
        }
        else if (_item.state == 3)
        {
            gameCoin = Math.Ceiling(gameCoin * 150 / 100) * 1000 * 10;
            txtInfo.text = string.Format(Localization.Get("itemInfo" + _item.sortNo.ToString()), gameCoin.DoubleToStringPrint());
        }

        // GEM Ads Play
        if (GLS.Inst.TapjoyMgr.itemGemLoad)
        {
            AlertPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetMessageText(Localization.Get("freeGem"), 
                                 Localization.Get("gemGet"));
            popup.SetDelegate(TapjoyGemConfirmDele);

            GLS.Inst.LoadingUI.Show(false);
            GLS.Inst.TapjoyMgr.itemGemLoad = false;
        }

        // GOLD Ads Play
        if (GLS.Inst.TapjoyMgr.itemGoldLoad)
        {
            // Gold is re-read because the state 2 or 3 branch above may have scaled gameCoin this
            // frame.
            if (GameDataManager.instance._questNumber > 1)
            {
                gameCoin = GLS.Inst.GameMgr.questItems[GameDataManager.instance._questNumber - 1].plusTotalGold;
            }
            else
            {
                gameCoin = GLS.Inst.GameMgr.questItems[0].plusTotalGold;
            }

            AlertPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetMessageText(Localization.Get("freeGold"), 
                                 string.Format(Localization.Get("goldGet"), gameCoin.DoubleToStringPrint()));
            popup.SetDelegate(TapjoyGoldConfirmDele);

            GLS.Inst.LoadingUI.Show(false);
            GLS.Inst.TapjoyMgr.itemGoldLoad = false;
        }
    }

    /// <summary>
    /// Always updates itemItems[0], whichever row showed the popup. Clearing questUpdate hides that
    /// row's buy button through Update.
    /// </summary>
    void TapjoyGemConfirmDele()
    {
        GameDataManager.instance._gem++;
        GameRecordManager.instance._total_ads_watched ++;
		
        GLS.Inst.GameMgr.itemItems[0].questUpdate = false;
        GLS.Inst.GameMgr.itemItems[0].goldCountTime = 900;          //15 Min
    }

    /// <summary>
    /// Pays the current quest's gold, re-read here rather than taken from the scaled gameCoin, and
    /// puts itemItems[1] on the same 900 countdown as the gem reward.
    /// </summary>
    void TapjoyGoldConfirmDele()
    {

        if (GameDataManager.instance._questNumber > 1)
        {
            gameCoin = GLS.Inst.GameMgr.questItems[GameDataManager.instance._questNumber - 1].plusTotalGold;
        }
        else
        {
            gameCoin = GLS.Inst.GameMgr.questItems[0].plusTotalGold;
        }

        GameDataManager.instance._gold += gameCoin;
        GameRecordManager.instance._total_ads_watched ++;

        GLS.Inst.GameMgr.itemItems[1].questUpdate = false;
        GLS.Inst.GameMgr.itemItems[1].goldCountTime = 900;          //15 Min
    }

}
