/*
 * Declares what a platform banner implementation provides: creating a banner for an ad unit with a
 * size and screen position, loading it with a request, and showing, hiding and destroying it, plus
 * lifecycle events.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    interface IBannerClient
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
