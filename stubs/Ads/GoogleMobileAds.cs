// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), written from this project's scripts
// (LoadAds and src/GoogleMobileAds): an interstitial is loaded by LoadAd while AdsStandIn.Available;
// Show ends at once and uses the ad up. Nothing is fetched or played.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public int Width { get; private set; }
        public int Height { get; private set; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        int generation;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = AdsStandIn.Available;
            generation = AdsStandIn.Generation;
        }

        public bool IsLoaded()
        {
            return loaded && AdsStandIn.Available && generation == AdsStandIn.Generation;
        }

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            AdsStandIn.Shown.Add("google:" + adUnitId);
        }

        /// <summary>Frees the ad: it is no longer loaded.</summary>
        public void Destroy()
        {
            loaded = false;
        }
    }
}
