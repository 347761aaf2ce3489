/*
 * Declares the internal contract for a platform banner client: create a banner for an ad unit,
 * size and position, load it with a request, show, hide or destroy it, and raise load, failure,
 * open, close and leave-app events.
 */
using System;

using GoogleMobileAds;
using GoogleMobileAds.Api;

namespace GoogleMobileAds
{
    namespace Common
    {
        internal interface IBannerClient
        {
            event EventHandler<EventArgs> OnAdLoaded;
            event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
            event EventHandler<EventArgs> OnAdOpening;
            event EventHandler<EventArgs> OnAdClosed;
            event EventHandler<EventArgs> OnAdLeavingApplication;

            void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
            void LoadAd(AdRequest request);
            void ShowBannerView();
            void HideBannerView();
            void DestroyBannerView();
        }
    }
}
