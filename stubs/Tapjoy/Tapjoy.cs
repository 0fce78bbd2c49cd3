// Stand-in for the Tapjoy Unity SDK (TapjoyUnity): connect succeeds, every placement has content, an empty ad is shown and dismissed.
namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public delegate void OnConnectSuccessHandler();
		public delegate void OnConnectFailureHandler();
		public delegate void OnAwardCurrencyResponseHandler(string currencyName, int balance);
		public delegate void OnAwardCurrencyResponseFailureHandler(string errorMessage);
		public delegate void OnSpendCurrencyResponseHandler(string currencyName, int balance);
		public delegate void OnSpendCurrencyResponseFailureHandler(string errorMessage);
		public delegate void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance);
		public delegate void OnGetCurrencyBalanceResponseFailureHandler(string errorMessage);
		public delegate void OnEarnedCurrencyHandler(string currencyName, int amount);
		public delegate void OnVideoStartHandler();
		public delegate void OnVideoErrorHandler(string errorMessage);
		public delegate void OnVideoCompleteHandler();

		public static event OnConnectSuccessHandler OnConnectSuccess;
		public static event OnConnectFailureHandler OnConnectFailure;
		public static event OnAwardCurrencyResponseHandler OnAwardCurrencyResponse;
		public static event OnAwardCurrencyResponseFailureHandler OnAwardCurrencyResponseFailure;
		public static event OnSpendCurrencyResponseHandler OnSpendCurrencyResponse;
		public static event OnSpendCurrencyResponseFailureHandler OnSpendCurrencyResponseFailure;
		public static event OnGetCurrencyBalanceResponseHandler OnGetCurrencyBalanceResponse;
		public static event OnGetCurrencyBalanceResponseFailureHandler OnGetCurrencyBalanceResponseFailure;
		public static event OnEarnedCurrencyHandler OnEarnedCurrency;
		public static event OnVideoStartHandler OnVideoStart;
		public static event OnVideoErrorHandler OnVideoError;
		public static event OnVideoCompleteHandler OnVideoComplete;

		// No offer is completed here: the balance only changes by what the game spends.
		private const string CURRENCY = "Coins";
		private static int s_Balance;

		public static void Connect()
		{
			// Succeeds inside the call, and OnConnectFailure is never raised; the SDK connects
			// over the network and reports later.
			OnConnectSuccess?.Invoke();
		}

		public static void GetCurrencyBalance()
		{
			OnGetCurrencyBalanceResponse?.Invoke(CURRENCY, s_Balance);
		}

		public static void SpendCurrency(int amount)
		{
			// Never fails, even when the balance drops below zero; the SDK reports a spend it
			// cannot cover through OnSpendCurrencyResponseFailure.
			s_Balance -= amount;
			OnSpendCurrencyResponse?.Invoke(CURRENCY, s_Balance);
		}
	}

	public class TJActionRequest
	{
		public void Completed()
		{
		}
	}

	public class TJPlacement
	{
		public delegate void OnRequestSuccessHandler(TJPlacement placement);
		public delegate void OnRequestFailureHandler(TJPlacement placement, string error);
		public delegate void OnContentReadyHandler(TJPlacement placement);
		public delegate void OnContentShowHandler(TJPlacement placement);
		public delegate void OnContentDismissHandler(TJPlacement placement);
		public delegate void OnPurchaseRequestHandler(TJPlacement placement, TJActionRequest request, string productId);
		public delegate void OnRewardRequestHandler(TJPlacement placement, TJActionRequest request, string itemId, int quantity);

		public static event OnRequestSuccessHandler OnRequestSuccess;
		public static event OnRequestFailureHandler OnRequestFailure;
		public static event OnContentReadyHandler OnContentReady;
		public static event OnContentShowHandler OnContentShow;
		public static event OnContentDismissHandler OnContentDismiss;
		public static event OnPurchaseRequestHandler OnPurchaseRequest;
		public static event OnRewardRequestHandler OnRewardRequest;

		private readonly string m_Name;
		private bool m_bContent;

		private TJPlacement(string name)
		{
			m_Name = name;
		}

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement(placementName);
		}

		public string GetName()
		{
			return m_Name;
		}

		public bool IsContentAvailable()
		{
			return m_bContent;
		}

		public void RequestContent()
		{
			// Content is ready inside this call; the SDK fetches it over the network and raises
			// these events later.
			m_bContent = true;
			OnRequestSuccess?.Invoke(this);
			OnContentReady?.Invoke(this);
		}

		// The ad is empty: it is shown and dismissed at once.
		public void ShowContent()
		{
			m_bContent = false;
			OnContentShow?.Invoke(this);
			OnContentDismiss?.Invoke(this);
		}
	}
}
