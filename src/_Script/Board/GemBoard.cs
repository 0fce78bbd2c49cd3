/*
 * Handles Android gem purchases through the Prime31 Google billing plugin. Entering the gem tab
 * queries the inventory and consumes any owned purchase whose product id matches a gem item. A
 * successful consume adds that item's gems and keys to GameDataManager and saves. After
 * AddListeners, a purchase success consumes the product, and a failure re-queries the inventory
 * and hides the loading UI. Each handler pair is subscribed just before the call it waits on and
 * removed when either result arrives, so repeated tab visits do not stack handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class GemBoard : MonoBehaviour 
{

	// Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
		// Runs once per entry to the tab, because the state switch below stops it repeating on
		// later frames.
		if(GameUIManager.instance._MenuState != GameUIManager.eMENUSTATE.GEM)
		{
            GLS.Inst.TapjoyMgr.CreateTabGemPlacement();
			GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.ButtonDownTab );
			GameUIManager.instance._MenuState = GameUIManager.eMENUSTATE.GEM;
			GameUIManager.instance.ChangeHeroSelectSprite(false);
			InitPrime31();
		}
    }
	

	void InitPrime31()
	{
		// On other platforms nothing is queried and no billing handlers are registered.
		if( GLS.Inst.IsAndroid() )
		{
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			
			GoogleIAB.queryInventory( GameUIManager.instance._itemGoogleCode );
		}
	}
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		
		// Here we can check purchases that havent been consumed from previous sessions and are for our subscriptions or non-consumables
		for( int i = 0; i < purchases.Count; i++ )
		{
			 for( int j = 0; j < GLS.Inst.GameMgr.gemItems.Length; j++ )
			{
				if( purchases[i].productId == GLS.Inst.GameMgr.gemItems[j].googleCode )
				{
					GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
					GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
					GoogleIAB.consumeProduct( purchases[i].productId );
				}
			}
			
			// The Google test product id is consumed as well, so test purchases can be bought
			// again.
			if( purchases[i].productId == "android.test.purchased" )
			{
				GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
				GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
				GoogleIAB.consumeProduct( "android.test.purchased" );
			}
			
		}
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
	}
	
	public void AddListeners()
	{
		// Listen to all impoprtant events
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}
	
	void RemoveListeners()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// consume if it is consumable
		RemoveListeners();
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		GoogleIAB.consumeProduct( purchase.productId );
	}
	
	void purchaseFailedEvent( string error, int response  )
	{
		// After a failed purchase the inventory is queried again, so an owned but unconsumed gem
		// purchase gets consumed and credited through the success path.
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIAB.queryInventory( GameUIManager.instance._itemGoogleCode );
		RemoveListeners();
		GLS.Inst.LoadingUI.Show( false );
	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		
		// Matches by index into _itemGoogleCode, so its codes must follow the order of gemItems.
		// Gems get plusProduct, while _key and its running total _keyAccrue both get plusAbility.
		// A product id with no match grants nothing, but the data is still saved.
		for( int i = 0; i < GLS.Inst.GameMgr.gemItems.Length; i++ )
		{
			if( purchase.productId == GameUIManager.instance._itemGoogleCode[i] )
			{
				GameDataManager.instance._gem += GLS.Inst.GameMgr.gemItems[i].plusProduct;
				GameDataManager.instance._key += GLS.Inst.GameMgr.gemItems[i].plusAbility;
				GameDataManager.instance._keyAccrue += GLS.Inst.GameMgr.gemItems[i].plusAbility;
				break;
			}
		}
		
        GameDataManager.instance.FileGameDataSave();
	}
	
	void consumePurchaseFailedEvent( string error )
	{
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		GLS.Inst.LoadingUI.Show( false );
	}
	
}
