/*
 * Wraps Unity Ads and a Google Mobile Ads interstitial in one component on an object named "Ads".
 * GetInstance finds that object or creates it. Start keeps it across scene loads, initializes
 * Unity Ads and requests the first interstitial. The Show methods return whether an ad was shown.
 * A rewarded video calls finishHandler only when watched to the end. The interstitial exists only
 * after Start, so the Google methods rely on Start having run.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class LoadAds : MonoBehaviour
{
    /// <summary>
    /// Reassigned on every GetInstance call from whatever object is found by name.
    /// </summary>
    private static LoadAds _gAds = null;
    public delegate void FinishAdsHandler();
    public FinishAdsHandler finishHandler = null;
    public static LoadAds GetInstance()
    {
        GameObject go = GameObject.Find("Ads");
        if( go != null)
        {
            _gAds = go.GetComponent<LoadAds>();
        }
        else
        {
            GameObject tmp = new GameObject("Ads");
            _gAds = tmp.AddComponent<LoadAds>();
        }
        return _gAds;
    }
    private InterstitialAd interstitial;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        // The second argument is Unity Ads' test-mode flag.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
        
        RequestInterstitial();
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public bool ShowUnityAD()
    {
        if( Advertisement.IsReady())
        {
            Advertisement.Show();
            return true;
        }
        
        return false;
    }

    public bool IsUnityAdsReady()
    {
        return Advertisement.IsReady();
    }
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Called with no null check, so it must be set before a rewarded ad is shown.
                finishHandler();
                break;
            // Skipped and failed views give no reward.
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    
    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

        // The interstitial being replaced is freed first.
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();

        interstitial.LoadAd(request);
    }
    
    
    public bool ShowGoogleAD()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            return true;
        }
        return false;
    }

    public bool IsGoogleAdReady()
    {
        // A new request replaces the interstitial only when it is not loaded (not yet, or used up
        // by Show), so a loaded ad is kept for the check below.
        if (!interstitial.IsLoaded())
            RequestInterstitial();
        // Loading is asynchronous, so right after a fresh request this usually reports false; a
        // later call finds the ad loaded.
        if (interstitial.IsLoaded())
            return true;
        return false;
    }
}
