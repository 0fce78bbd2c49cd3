/*
 * Shows one gem pack row in the shop and sells it. SetShopData fills the labels and badges from a
 * ShopItemData, and the buy button's click handler, wired in Start, either starts a Google billing
 * purchase on Android or goes straight to the grant on other platforms. On Android the purchase,
 * inventory and consume results come back through static GoogleIABManager events. Each step
 * subscribes the handlers for the next step and removes its own, so handlers stay attached only
 * while a step is pending. Once a purchase is consumed, BuyGoogleInAppItem adds the rewards, shows
 * the completion popup and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

using DataVO;

public class GemShopList : MonoBehaviour
{
	public UISprite icon;
	public UILabel txtEa;
	public UILabel txtInfo;
	public UILabel txtCash;
	public UILabel txtItem;
	public GameObject objBuy;
	public GameObject objBestValue;
	public GameObject objMostPopular;
	public GameObject objSpecial;
	public GameObject objItem;
	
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
		// Indexed by sortNo - 1 to give the amount in the minute or hour label. Index 0 is never
		// read here because sortNo 1 takes the other branch. For example, sortNo 3 reads "10" and
		// sortNo 6 reads "3".
		string[] num = new string[] { "", "5", "10", "20", "1", "3", "7" };
		_item = data;
		
		icon.spriteName = _item.iconName;
		txtEa.text = Localization.Get("gem"+ data.sortNo.ToString());
		
		txtInfo.text = Localization.Get("gemInfo"+ data.sortNo.ToString());
		
		// CASH PRINT
		txtCash.text = "$ "+ _item.cash;

		// sortNo 2 to 4 get a minute label and 5 and up an hour label, so sortNo 4 shows num[3],
		// "20", as minutes. sortNo 1 or below clears the text and hides the extra item line.
		if( data.sortNo > 1 )   // Hour AND Minute SET
		{
			if( data.sortNo <= 4 )
			{
				txtItem.text = "x "+ Localization.Format("minute", num[data.sortNo-1]);
			}
			else
			{
				txtItem.text = "x "+ Localization.Format("hour", num[data.sortNo-1]);
			}
			
			objItem.SetActive(true);
		}
		else
		{
			txtItem.text = string.Empty;
			
			objItem.SetActive(false);
		}
		
		// BEST VALUE OR MOST POPULAR SET
        objBestValue.SetActive(false);
		objMostPopular.SetActive(false);
        objSpecial.SetActive(false);

        if ( data.sortNo == 1 )
        {
            // Only sortNo 1 recolours its title; other sortNo values leave txtEa's colour as it
            // is.
            txtEa.color = new Color(100f/255f,  255f/255f,  209f/255f);
            objSpecial.SetActive(true);
        }
        else if( data.sortNo == 5 )
        {
           objMostPopular.SetActive(true);
        }
        else if( data.sortNo == 7 )
        {
            objBestValue.SetActive(true);
        }
    } 

	void InitHUD()
	{
		// BUTTON EVENT HANDLER
		UIEventListener.Get(objBuy).onClick = delegate(GameObject sender)
		{	
			GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.ButtonNormal02);

            if(GLS.Inst.IsAndroid())
            {
                this.AddListeners();
                GoogleIAB.purchaseProduct(_item.googleCode);
            }
            else
                BuyGoogleInAppItem();
        };
    }

    #region GOOGLE BILLING EVENT API

    /// <summary>
    /// Reached after a failed purchase asks for the inventory. Any owned purchase whose productId
    /// equals this row's googleCode is consumed, and that leads on to the grant in
    /// consumePurchaseSucceededEvent.
    /// </summary>
    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        // PaymentInfo removeListeners
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        
        for(int i = 0; i < purchases.Count; i++)
        {
            if(purchases[i].productId == _item.googleCode)
            {   
                GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
                GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
                
                GoogleIAB.consumeProduct(purchases[i].productId);    // Google Product Consume
            }
        }
    }

    /// <summary>
    /// Only unsubscribes and hides the loading UI; no reward is given.
    /// </summary>
    private void queryInventoryFailedEvent(string error)
    {
        // PaymentInfo removeListeners
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;

        GLS.Inst.LoadingUI.Show(false);
    }
    
    /// <summary>
    /// Public so the purchase result handlers can be attached just before
    /// GoogleIAB.purchaseProduct; RemoveListeners detaches the same pair.
    /// </summary>
    public void AddListeners()
    {
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
    }
    
    void RemoveListeners()
    {
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
    }
    /// <summary>
    /// A successful purchase is consumed before any reward is granted. The grant happens only in
    /// consumePurchaseSucceededEvent, so a failed consume gives nothing.
    /// </summary>
    private void purchaseSucceededEvent(GooglePurchase purchase)
    {
        RemoveListeners();  // PaymentInfo removeListeners
        
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        
        GoogleIAB.consumeProduct(purchase.productId);    // Google Product Consume
    }
    
    /// <summary>
    /// Queries the inventory with GameUIManager's stored Google code; the queryInventory handlers
    /// take over from here and consume a matching owned product.
    /// </summary>
    private void purchaseFailedEvent(string error, int response)
    {
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        
        GoogleIAB.queryInventory(GameUIManager.instance._itemGoogleCode);
        
        RemoveListeners();
        GLS.Inst.LoadingUI.Show(false);
    }
    
    /// <summary>
    /// Final step of the Android path. The consume handlers come off first, then the loading UI is
    /// hidden, the reward is granted and the purchase is reported with this row's cash value.
    /// </summary>
    private void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
        
        GLS.Inst.LoadingUI.Show(false);
        
        this.BuyGoogleInAppItem();  // Google purchase
        
        // AMAZON MonetizationEveryKnight
        GLS.Inst.AwsAnalyticsMgr.MonetizationEveryKnight(purchase.productId, purchase.purchaseToken, _item.cash);
    }

    private void consumePurchaseFailedEvent(string error)
    {
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
        
        GLS.Inst.LoadingUI.Show(false);
    }
    #endregion GOOGLE BILLING EVENT API


    /// <summary>
    /// Grants the rewards for _item. It is called after a consumed Google purchase, or directly
    /// from the button on platforms other than Android.
    /// </summary>
    void BuyGoogleInAppItem()
	{
        // Indexed by sortNo - 1 and passed to SetSpeedItemData; sortNo 1 reads 0 and sortNo 7
        // reads 25200.
        float[] speedTime = { 0, 300f, 600f, 1200f, 3600f, 10800f, 25200f };

        GLS.Inst.TapjoyMgr.CreateInAppPurchasePlacement();
		
		// GEM ADD
		if(_item.sortNo == 1)
		{
			GameDataManager.instance._startPackNewUse++;
		
			// Start Pack remove
			GameUIManager.instance.LoadGemData(GLS.Inst.GameMgr.gemItems);
		}
		
		GLS.Inst.LoadingUI.Show(false);
		
		// ITEM ADD
        GameDataManager.instance._gem += _item.plusProduct;
        GameDataManager.instance._key += _item.plusAbility;
        GameDataManager.instance._keyAccrue += _item.plusAbility;
		
		//SET Speed Time Item
        if( _item.sortNo > 0 )
        {
            GameUIManager.instance.SetSpeedItemData( speedTime[_item.sortNo - 1] );
        }
		
		// ALERT POPUP 
		AlertPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		popup.SetMessageText(Localization.Get("gemBuyCompleteTitle"), 
		                     Localization.Format("gemBuyComplete", Localization.Get("gem"+ _item.sortNo.ToString())));			

        // File Save
        if (GLS.Inst.IsAndroid() || GLS.Inst.IsIPhone())
        {
            GameDataManager.instance.SaveToDataset(true);
        }
        else
        {
            GameDataManager.instance.FileGameDataSave();
        }
	}

}
