// Stand-in for the ad service's banner: it shows no ad, and only keeps and prints whether the
// banner was created, loaded, shown or hidden.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal class BannerClient : IBannerClient
    {
#pragma warning disable 67
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore 67

        public string state = "none";

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) => Set("created");
        public void CreateBannerView(string adUnitId, AdSize adSize, int x, int y) => Set("created");

        public void LoadAd(AdRequest request)
        {
            Set("loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void ShowBannerView() => Set("shown");
        public void HideBannerView() => Set("hidden");
        public void DestroyBannerView() => Set("destroyed");

        void Set(string value)
        {
            state = value;
            Console.WriteLine("banner " + value);
        }
    }
}
