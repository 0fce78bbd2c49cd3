// Stand-in for the Facebook Audience Network SDK (AudienceNetwork.InterstitialAd): every load succeeds with an empty ad, shown and logged at once; nothing is fetched.
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeCallback();
	public delegate void FBInterstitialAdBridgeErrorCallback(string error);

	public sealed class InterstitialAd
	{
		private bool m_bLoaded;

		public FBInterstitialAdBridgeCallback InterstitialAdDidLoad { get; set; }
		public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression { get; set; }
		public FBInterstitialAdBridgeCallback InterstitialAdDidClick { get; set; }
		public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError { get; set; }

		public InterstitialAd(string placementId)
		{
		}

		// Callbacks are called on the caller's frame, so no object is needed to receive them.
		public void Register(GameObject gameObject)
		{
		}

		public void LoadAd()
		{
			m_bLoaded = true;
			InterstitialAdDidLoad?.Invoke();
		}

		public bool Show()
		{
			if (!m_bLoaded) return false;
			m_bLoaded = false;
			InterstitialAdWillLogImpression?.Invoke();
			return true;
		}

		public void Dispose()
		{
			m_bLoaded = false;
		}
	}
}
