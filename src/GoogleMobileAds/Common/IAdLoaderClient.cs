using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines the common interface that each platform needs to implement to receive
    /// callback events from native code.
    /// </summary>
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Event received when an ad request has successfully loaded a custom template ad.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Event received when an ad request fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Loads the ad with the default ad request.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
