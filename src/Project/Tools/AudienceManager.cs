/*
 * Loads interstitial ads and shows them automatically. LoadInterstitial registers callbacks: the
 * load callback sets isLoaded, and the impression callback disposes the ad. Update calls
 * ShowInterstitial every frame, so an ad appears in the first frame after it finishes loading, and
 * clearing isLoaded limits it to one show per load.
 */
using UnityEngine;
using AudienceNetwork;

public class AudienceManager : MonoBehaviour
{
    private InterstitialAd interstitialAd;
    private bool isLoaded;

    void Start()
    {
    }
    
    public void LoadInterstitial(string placementId)
    {
        // The new ad replaces the field's reference, and its callbacks capture this particular ad.
        InterstitialAd interstitialAd = new InterstitialAd (placementId);
        this.interstitialAd = interstitialAd;
        interstitialAd.Register (gameObject);
        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = delegate () {
            isLoaded = true;
        };
        interstitialAd.InterstitialAdDidFailWithError = delegate (string error) {
        };
        interstitialAd.InterstitialAdWillLogImpression = delegate () {
            DestroyInterstitial();
        };
        interstitialAd.InterstitialAdDidClick = delegate () {
        };
        
        // Initiate a request to load an ad.
        this.interstitialAd.LoadAd ();
    }
    
    public void ShowInterstitial()
    {
        if (this.interstitialAd != null && this.isLoaded == true) 
        {
            this.interstitialAd.Show ();
            // Cleared right after Show, so the per-frame Update call cannot show the same ad
            // again.
            this.isLoaded = false;
        }
    }

    private void DestroyInterstitial()
    {
        if (this.interstitialAd != null) 
        {
            interstitialAd.Dispose();
        }
    }

    void Update()
    {
        ShowInterstitial();
    }
}
