using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    ///<summary>
    ///Defines the common interface that each platform needs to implement to receive
    /// callback events from native code.
    ///</summary>
    internal interface IBannerClient
    {
        ///<summary>
        /// Event received when an ad has received an ad.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        ///<summary>
        /// Event received when an ad request fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        ///<summary>
        /// Event received when an ad opened an overlay that covers the screen.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        ///<summary>
        /// Event received when the overlay opened by an ad is closed.
        ///</summary>
        event EventHandler<EventArgs> OnAdClosed;

        ///<summary>
        /// Event received when an ad click triggers something
        /// that takes the user out of the application.
        ///</summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        ///<summary>
        /// Creates a banner view.
        ///</summary>
        void CreateBannerView(string adUnitId, AdSize adSize,
                AdPosition position);

        ///<summary>
        /// Creates a banner view.
        ///</summary>
        void CreateBannerView(string adUnitId, AdSize adSize,
                int x, int y);

        ///<summary>
        /// Makes an AdRequest to Google to obtain an ad.
        ///</summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows an AdView on the screen.
        /// </summary>
        void ShowBannerView();

        ///<summary>
        /// Hides an AdView from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
