/*
 * Wraps the Tapjoy SDK for the game, keeping one TJPlacement per named ad spot. Each Create method
 * builds its placement on the first call and only re-requests content on later calls. While the
 * component is enabled it listens to static SDK events: a request result or content-ready event
 * either shows the content or, for four rewarded spots, hides the loading UI and shows a no-ads
 * alert. Dismissing content hides the loading UI, raises a per-placement flag for other code to
 * poll and asks for the currency balance, whose response spends the whole balance.
 */
using UnityEngine;
using TapjoyUnity;

public class TapjoyManager : MonoBehaviour
{
	public TJPlacement directPlayPlacement;
	public TJPlacement offerwallPlacement;
	public TJPlacement samplePlacement;
	
	/// <summary>
	/// Each handle starts null and is filled by its matching Create method, which then reuses it
	/// for every later request.
	/// </summary>
	public TJPlacement AppLaunchPlacement;
	public TJPlacement AppClosePlacement;
	public TJPlacement MainMenuPlacement;
	public TJPlacement StageOpenPlacement;
	public TJPlacement StageCompletePlacement;
	public TJPlacement LevelUpPlacement;
	public TJPlacement InAppPurchasePlacement;
	public TJPlacement AbandonInAppPurchasePlacement;
	public TJPlacement VirtualGoodPurchasedPlacement;
	public TJPlacement SignUpCompletePlacement;
	public TJPlacement FinishedTutorialPlacement;
	public TJPlacement AdFairyAdPlacement;
	public TJPlacement AdFairyFBSharePlacement;
	public TJPlacement LuckyChancePlacement;
	public TJPlacement ItemGoldPlacement;
	public TJPlacement ItemGemPlacement;
	public TJPlacement ItemOfferWallPlacement;
	public TJPlacement WorldMap1Placement;
	public TJPlacement WorldMap2Placement;
	public TJPlacement TabGemPlacement;
		
	/// <summary>
	/// Passed to CreatePlacement and compared with GetName() in the dismiss handler. It is a
	/// separate string from MainMenuPlacementName, so the two never match each other.
	/// </summary>
	public string samplePlacementName = "Main Menu";
	
	/// <summary>
	/// Each name is both the placement requested from the SDK and the key the handlers compare
	/// against placement.GetName(), so changing one changes both the request and which handler
	/// branch matches.
	/// </summary>
	public string AppLaunchPlacementName = "AppLaunch";
	public string AppClosePlacementName = "AppClose";
	public string MainMenuPlacementName = "MainMenu";
	public string StageOpenPlacementName = "StageOpen";
	public string StageCompletePlacementName = "StageComplete";
	public string LevelUpPlacementName = "LevelUp";
	public string InAppPurchasePlacementName = "InAppPurchase";
	public string AbandonInAppPurchasePlacementName = "AbandonInAppPurchase";
	public string VirtualGoodPurchasedPlacementName = "VirtualGoodPurchased";
	public string SignUpCompletePlacementName = "SignUpComplete";
	public string FinishedTutorialPlacementName = "FinishedTutorial";
	public string AdFairyAdPlacementName = "AdFairyAd";
	public string AdFairyFBSharePlacementName = "AdFairyFBShare";
	public string LuckyChancePlacementName = "LuckyChance";
	public string ItemGoldPlacementName = "ItemGold";
	public string ItemGemPlacementName = "ItemGem";
	public string ItemOfferWallPlacementName = "ItemOfferWall";
	public string WorldMap1PlacementName = "WorldMap1";
	public string WorldMap2PlacementName = "WorldMap2";
	public string TabGemPlacementName = "TabGem";
	
	public string output = string.Empty;

	public bool shouldPreload = false;

	public bool contentIsReadyForPlacement = false;

	/// <summary>
	/// Set true in HandlePlacementContentDismiss when the matching placement closes. Nothing in
	/// this class sets them back to false, so whoever reads a flag must reset it after consuming
	/// it.
	/// </summary>
	public bool adFairyAdLoad = false;
	public bool luckyChanceLoad = false;
	public bool itemGemLoad = false;
	public bool itemGoldLoad = false;

	#region Setup and Teardown

	/// <summary>
	/// These are static events, so the subscriptions outlive this component unless OnDisable
	/// removes them. Every handler added here must be removed there.
	/// </summary>
	void OnEnable()
	{
		// Register for connect events
		Tapjoy.OnConnectSuccess += HandleConnectSuccess;
		Tapjoy.OnConnectFailure += HandleConnectFailure;
		
		// Register for placement events
		TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
		TJPlacement.OnContentReady += HandlePlacementContentReady;
		TJPlacement.OnContentShow += HandlePlacementContentShow;
		TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
		TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
		TJPlacement.OnRewardRequest += HandleOnRewardRequest;
		
		// Register for currency response events
		Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;
		Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;
		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;
		Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
		
		// Register for video ad events
		Tapjoy.OnVideoStart += HandleVideoStart;
		Tapjoy.OnVideoError += HandleVideoError;
		Tapjoy.OnVideoComplete += HandleVideoComplete;
	}

	/// <summary>
	/// Mirrors OnEnable handler for handler, so a disabled or destroyed manager is no longer called
	/// back by the SDK.
	/// </summary>
	void OnDisable()
	{
		// Unregister for connect events
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		Tapjoy.OnConnectFailure -= HandleConnectFailure;
		
		// Unregister for placement events
		TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
		TJPlacement.OnContentReady -= HandlePlacementContentReady;
		TJPlacement.OnContentShow -= HandlePlacementContentShow;
		TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
		TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
		TJPlacement.OnRewardRequest -= HandleOnRewardRequest;
		
		// Unregister for currency response events
		Tapjoy.OnAwardCurrencyResponse -= HandleAwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure -= HandleAwardCurrencyResponseFailure;
		Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;
		Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;
		Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
		
		// Unregister for video ad events
		Tapjoy.OnVideoStart -= HandleVideoStart;
		Tapjoy.OnVideoError -= HandleVideoError;
		Tapjoy.OnVideoComplete -= HandleVideoComplete;
	}

	#endregion
	
	/// <summary>
	/// Shows the loading UI before requesting. It is hidden again by the request-failure,
	/// no-content or dismiss handlers. The first call creates and requests the placement; a second
	/// call skips creation and only calls RequestContent again.
	/// </summary>
	public void CreateSamplePlacement()
	{
		GLS.Inst.LoadingUI.Show(true);

		if(samplePlacement == null)
		{
			// CreatePlacement may return null, in which case no request is made and the field
			// stays null, so the next call tries to create it again.
			samplePlacement = TJPlacement.CreatePlacement(samplePlacementName);
			if (samplePlacement != null)
			{
				// Request the content for this placement
				samplePlacement.RequestContent();
			}
		}
		else
		{
			samplePlacement.RequestContent();
		}
	}
	
	/// <summary>
	/// Same create-once-then-request pattern without the loading UI. The result arrives
	/// asynchronously through HandlePlacementRequestSuccess or HandlePlacementRequestFailure, then
	/// HandlePlacementContentReady.
	/// </summary>
	public void CreateAppLaunchPlacement() 
	{
		if(AppLaunchPlacement == null)
		{
			AppLaunchPlacement = TJPlacement.CreatePlacement(AppLaunchPlacementName);
			if (AppLaunchPlacement != null)
			{
				// Request the content for this placement
				AppLaunchPlacement.RequestContent();
			}
		}
		else
		{
			AppLaunchPlacement.RequestContent();
		}
	}
	
	public void CreateAppClosePlacement() 
	{
		if(AppClosePlacement == null)
		{
			AppClosePlacement = TJPlacement.CreatePlacement(AppClosePlacementName);
			if (AppClosePlacement != null)
			{
				// Request the content for this placement
				AppClosePlacement.RequestContent();
			}
		}
		else
		{
			AppClosePlacement.RequestContent();
		}
	}
	
	public void CreateMainMenuPlacement() 
	{
		if(MainMenuPlacement == null)
		{
			MainMenuPlacement = TJPlacement.CreatePlacement(MainMenuPlacementName);
			if (MainMenuPlacement != null)
			{
				// Request the content for this placement
				MainMenuPlacement.RequestContent();
			}
		}
		else
		{
			MainMenuPlacement.RequestContent();
		}
	}
	
	public void CreateStageOpenPlacement() 
	{
		if(StageOpenPlacement == null)
		{
			StageOpenPlacement = TJPlacement.CreatePlacement(StageOpenPlacementName);
			if (StageOpenPlacement != null)
			{
				// Request the content for this placement
				StageOpenPlacement.RequestContent();
			}
		}
		else
		{
			StageOpenPlacement.RequestContent();
		}
	}
	
	public void CreateStageCompletePlacement() 
	{
		if(StageCompletePlacement == null)
		{
			StageCompletePlacement = TJPlacement.CreatePlacement(StageCompletePlacementName);
			if (StageCompletePlacement != null)
			{
				// Request the content for this placement
				StageCompletePlacement.RequestContent();
			}
		}
		else
		{
			StageCompletePlacement.RequestContent();
		}
	}
	
	public void CreateLevelUpPlacement() 
	{
		if(LevelUpPlacement == null)
		{
			LevelUpPlacement = TJPlacement.CreatePlacement(LevelUpPlacementName);
			if (LevelUpPlacement != null)
			{
				// Request the content for this placement
				LevelUpPlacement.RequestContent();
			}
		}
		else
		{
			LevelUpPlacement.RequestContent();
		}
	}
	
	public void CreateInAppPurchasePlacement() 
	{
		if(InAppPurchasePlacement == null)
		{
			InAppPurchasePlacement = TJPlacement.CreatePlacement(InAppPurchasePlacementName);
			if (InAppPurchasePlacement != null)
			{
				// Request the content for this placement
				InAppPurchasePlacement.RequestContent();
			}
		}
		else
		{
			InAppPurchasePlacement.RequestContent();
		}
	}
	
	public void CreateAbandonInAppPurchasePlacement() 
	{
		if(AbandonInAppPurchasePlacement == null)
		{
			AbandonInAppPurchasePlacement = TJPlacement.CreatePlacement(AbandonInAppPurchasePlacementName);
			if (AbandonInAppPurchasePlacement != null)
			{
				// Request the content for this placement
				AbandonInAppPurchasePlacement.RequestContent();
			}
		}
		else
		{
			AbandonInAppPurchasePlacement.RequestContent();
		}
	}
	
	public void CreateVirtualGoodPurchasedPlacement() 
	{
		if(VirtualGoodPurchasedPlacement == null)
		{
			VirtualGoodPurchasedPlacement = TJPlacement.CreatePlacement(VirtualGoodPurchasedPlacementName);
			if (VirtualGoodPurchasedPlacement != null)
			{
				// Request the content for this placement
				VirtualGoodPurchasedPlacement.RequestContent();
			}
		}
		else
		{
			VirtualGoodPurchasedPlacement.RequestContent();
		}
	}
	
	public void CreateSignUpCompletePlacement() 
	{
		if(SignUpCompletePlacement == null)
		{
			SignUpCompletePlacement = TJPlacement.CreatePlacement(SignUpCompletePlacementName);
			if (SignUpCompletePlacement != null)
			{
				// Request the content for this placement
				SignUpCompletePlacement.RequestContent();
			}
		}
		else
		{
			SignUpCompletePlacement.RequestContent();
		}
	}
	
	public void CreateFinishedTutorialPlacement() 
	{
		if(FinishedTutorialPlacement == null)
		{
			FinishedTutorialPlacement = TJPlacement.CreatePlacement(FinishedTutorialPlacementName);
			if (FinishedTutorialPlacement != null)
			{
				// Request the content for this placement
				FinishedTutorialPlacement.RequestContent();
			}
		}
		else
		{
			FinishedTutorialPlacement.RequestContent();
		}
	}
	
	/// <summary>
	/// Shows the loading UI because this placement is one of the four whose failures raise an
	/// alert. The handlers hide it again.
	/// </summary>
	public void CreateAdFairyAdPlacement() 
	{
		GLS.Inst.LoadingUI.Show(true);

		if(AdFairyAdPlacement == null)
		{
			AdFairyAdPlacement = TJPlacement.CreatePlacement(AdFairyAdPlacementName);
			if (AdFairyAdPlacement != null)
			{
				// Request the content for this placement
				AdFairyAdPlacement.RequestContent();
			}
		}
		else
		{
			AdFairyAdPlacement.RequestContent();
		}
	}
	
	/// <summary>
	/// No loading UI here, and this name is not in the alert list, so a failure for it is silent
	/// apart from hiding the loading UI.
	/// </summary>
	public void CreateAdFairyFBSharePlacement() 
	{
		if(AdFairyFBSharePlacement == null)
		{
			AdFairyFBSharePlacement = TJPlacement.CreatePlacement(AdFairyFBSharePlacementName);
			if (AdFairyFBSharePlacement != null)
			{
				// Request the content for this placement
				AdFairyFBSharePlacement.RequestContent();
			}
		}
		else
		{
			AdFairyFBSharePlacement.RequestContent();
		}
	}
	
	/// <summary>
	/// Shows the loading UI. A no-content result for this placement also shows the no-ads alert.
	/// </summary>
	public void CreateLuckyChancePlacement() 
	{
		GLS.Inst.LoadingUI.Show(true);

		if(LuckyChancePlacement == null)
		{
			LuckyChancePlacement = TJPlacement.CreatePlacement(LuckyChancePlacementName);
			if (LuckyChancePlacement != null)
			{
				// Request the content for this placement
				LuckyChancePlacement.RequestContent();
			}
		}
		else
		{
			LuckyChancePlacement.RequestContent();
		}
	}
	
	/// <summary>
	/// Shows the loading UI. This placement is in the alert list and also raises itemGoldLoad on
	/// dismiss.
	/// </summary>
	public void CreateItemGoldPlacement() 
	{
		GLS.Inst.LoadingUI.Show(true);

		if(ItemGoldPlacement == null)
		{
			ItemGoldPlacement = TJPlacement.CreatePlacement(ItemGoldPlacementName);
			if (ItemGoldPlacement != null)
			{
				// Request the content for this placement
				ItemGoldPlacement.RequestContent();
			}
		}
		else
		{
			ItemGoldPlacement.RequestContent();
		}
	}
	/// <summary>
	/// Shows the loading UI. This placement is in the alert list and also raises itemGemLoad on
	/// dismiss.
	/// </summary>
	public void CreateItemGemPlacement() 
	{
		GLS.Inst.LoadingUI.Show(true);

		if(ItemGemPlacement == null)
		{
			ItemGemPlacement = TJPlacement.CreatePlacement(ItemGemPlacementName);
			if (ItemGemPlacement != null)
			{
				// Request the content for this placement
				ItemGemPlacement.RequestContent();
			}
		}
		else
		{
			ItemGemPlacement.RequestContent();
		}
	}
	
	/// <summary>
	/// Shows the loading UI, but this name is not in the alert list, so a failure only hides the
	/// loading UI.
	/// </summary>
	public void CreateItemOfferWallPlacement() 
	{
		GLS.Inst.LoadingUI.Show(true);

		if(ItemOfferWallPlacement == null)
		{
			ItemOfferWallPlacement = TJPlacement.CreatePlacement(ItemOfferWallPlacementName);
			if (ItemOfferWallPlacement != null)
			{
				// Request the content for this placement
				ItemOfferWallPlacement.RequestContent();
			}
		}
		else
		{
			ItemOfferWallPlacement.RequestContent();
		}
	}
	
	public void CreateWorldMap1Placement() 
	{
		if(WorldMap1Placement == null)
		{
			WorldMap1Placement = TJPlacement.CreatePlacement(WorldMap1PlacementName);
			if (WorldMap1Placement != null)
			{
				// Request the content for this placement
				WorldMap1Placement.RequestContent();
			}
		}
		else
		{
			WorldMap1Placement.RequestContent();
		}
	}
	
	public void CreateWorldMap2Placement() 
	{
		if(WorldMap2Placement == null)
		{
			WorldMap2Placement = TJPlacement.CreatePlacement(WorldMap2PlacementName);
			if (WorldMap2Placement != null)
			{
				// Request the content for this placement
				WorldMap2Placement.RequestContent();
			}
		}
		else
		{
			WorldMap2Placement.RequestContent();
		}
	}
	
	public void CreateTabGemPlacement() 
	{
		if(TabGemPlacement == null)
		{
			TabGemPlacement = TJPlacement.CreatePlacement(TabGemPlacementName);
			if (TabGemPlacement != null)
			{
				// Request the content for this placement
				TabGemPlacement.RequestContent();
			}
		}
		else
		{
			TabGemPlacement.RequestContent();
		}
	}
	

	#region Handle Callbacks

	/// <summary>
	/// Nothing requests placements on connect here. Requests are made only when the Create methods
	/// are called.
	/// </summary>
	public void HandleConnectSuccess()
	{
		// Connect call succeeded
	}
	
	/// <summary>
	/// Each failure immediately calls Connect again, with no delay or retry count, so a lasting
	/// failure keeps triggering new attempts.
	/// </summary>
	public void HandleConnectFailure()
	{
		// Connect call failed, try again
		TapjoyUnity.Tapjoy.Connect();
	}
	
	// Called when placement content request succeeds
	public void HandlePlacementRequestSuccess (TJPlacement placement)
	{
		// When content is available nothing happens here. Showing waits for
		// HandlePlacementContentReady, which fires once the content has loaded.
		if (placement.IsContentAvailable())
		{
			// Content is currently available to show
		}
		else
		{
			// No content is available
			GLS.Inst.LoadingUI.Show(false);
			
			// Only these four placements alert the player. Every other placement just hides the
			// loading UI when it has no content.
			if(placement.GetName() == AdFairyAdPlacementName ||
			   placement.GetName() == ItemGoldPlacementName ||
			   placement.GetName() == ItemGemPlacementName ||
			    placement.GetName() == LuckyChancePlacementName
			  )
			{
				// Depends on ShowPopup(PopupType.Alert) returning an AlertPopup. The as-cast
				// yields null otherwise, and the next call would then throw.
				AlertPopup alert = GLS.Inst.PopupMgr.ShowPopup (PopupType.Alert) as AlertPopup;
				alert.SetMessageText(Localization.Get ("adsNoneTitle"), Localization.Get ("adsNoneInfo"));
			}			
		}
	}

	// Called when placement content request fails
	public void HandlePlacementRequestFailure (TJPlacement placement, string error)
	{
		// A failed request hides the loading UI for every placement, whether or not an alert
		// follows.
		GLS.Inst.LoadingUI.Show(false);
		
		if(placement.GetName() == AdFairyAdPlacementName ||
		   placement.GetName() == ItemGoldPlacementName ||
		   placement.GetName() == ItemGemPlacementName ||
		    placement.GetName() == LuckyChancePlacementName
		  )
		{
			AlertPopup alert = GLS.Inst.PopupMgr.ShowPopup (PopupType.Alert) as AlertPopup;
			alert.SetMessageText(Localization.Get ("adsNoneTitle"), Localization.Get ("adsNoneInfo"));
		}	
	}
	
	// Called when content is ready
	public void HandlePlacementContentReady (TJPlacement placement)
	{
		// Content was succesfully retrieved, display the content now using the show call
		if (placement.IsContentAvailable())
        {
            // The loading UI is not hidden here. HandlePlacementContentDismiss hides it once the
            // shown content closes.
            placement.ShowContent();
        }
        else
        {
            // No content is available
			GLS.Inst.LoadingUI.Show(false);
			
			// Same no-content handling as in HandlePlacementRequestSuccess, for the case where
			// content reports ready but is not available.
			if(placement.GetName() == AdFairyAdPlacementName ||
			   placement.GetName() == ItemGoldPlacementName ||
			   placement.GetName() == ItemGemPlacementName ||
			    placement.GetName() == LuckyChancePlacementName
			  )
			{
				AlertPopup alert = GLS.Inst.PopupMgr.ShowPopup (PopupType.Alert) as AlertPopup;
				alert.SetMessageText(Localization.Get ("adsNoneTitle"), Localization.Get ("adsNoneInfo"));
			}	
        }
	}

	// Called when placement content is shown
	public void HandlePlacementContentShow (TJPlacement placement)
	{
	}
	
	// Called when placement content is dismissed
	public void HandlePlacementContentDismiss (TJPlacement placement)
	{
		GLS.Inst.LoadingUI.Show(false);
		
		// Names are tested in order and only the first match sets a flag. A dismissed placement
		// outside this list sets no flag but still triggers the balance request.
		if(placement.GetName() == AdFairyAdPlacementName)
		{
			adFairyAdLoad = true;
		}
		else if(placement.GetName() == LuckyChancePlacementName)
		{
			luckyChanceLoad = true;
		}
		else if(placement.GetName() == ItemGemPlacementName)
		{
			itemGemLoad = true;
		}
		else if(placement.GetName() == ItemGoldPlacementName)
		{
			itemGoldLoad = true;
		}
		else if(placement.GetName() == samplePlacementName)
		{
			// Dismissing the sample placement raises itemGoldLoad, the same flag as ItemGold.
			itemGoldLoad = true;
		}
		
		// Runs after every dismissal. The response arrives in HandleGetCurrencyBalanceResponse,
		// which spends the full balance it receives.
		Tapjoy.GetCurrencyBalance();
	}

	// Completes purchase requests made from placement content
	private void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId)
	{
		// Marks the SDK's purchase request as completed. No purchase of productId is made here.
		request.Completed();
	}

	// Completes reward requests made from placement content
	private void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
	{
		// Marks the reward request completed. itemId and quantity are not granted here, so any
		// reward has to come from the dismiss flags.
		request.Completed();
	}

	public void HandleAwardCurrencyResponse (string currencyName, int balance)
	{
		// UG currency was succesfully awarded
	}
	
	public void HandleAwardCurrencyResponseFailure (string error)
	{
		// UG currency failed to be awarded
	}
	
	public void HandleGetCurrencyBalanceResponse (string currencyName, int balance)
	{
		// UG currency balance received
		Debug.Log("C#: HandleGetCurrencyBalanceResponse: currencyName: " + currencyName + ", balance: " + balance);
		// Spends the whole reported balance. For example, a balance of 30 leads to
		// SpendCurrency(30). The result is logged in HandleSpendCurrencyResponse; a failure is
		// ignored.
		Tapjoy.SpendCurrency (balance);
	}
	
	public void HandleGetCurrencyBalanceResponseFailure (string error)
	{
		// UG currency balance request failed to be retrieved
	}
	
	public void HandleSpendCurrencyResponse (string currencyName, int balance)
	{
		// UG currency was succesfully spent
		Debug.Log("C#: HandleSpendCurrencyResponse: currencyName: " + currencyName + ", balance: " + balance);
	}
	
	public void HandleSpendCurrencyResponseFailure (string error)
	{
		// UG currency failed to be spent
	}
	
	/// <summary>
	/// Earned-currency notices are received but ignored. Currency is handled only through the
	/// balance-then-spend path.
	/// </summary>
	public void HandleEarnedCurrency (string currencyName, int amount)
	{
		// UG currency earned
	}
	
	/// <summary>
	/// The three video events are subscribed but take no action.
	/// </summary>
	public void HandleVideoStart ()
	{
	}
	
	public void HandleVideoError (string status)
	{
	}
	
	public void HandleVideoComplete ()
	{
	}
	#endregion
}
