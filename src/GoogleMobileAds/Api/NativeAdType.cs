namespace GoogleMobileAds.Api {
    /// <summary>
    /// The type of NativeAd to be loaded. Defines the structure of the native ad when rendered.
    /// </summary>
    public enum NativeAdType {
        /// <summary>
        /// A native ad that is defined by a GADCustomNativeAd object.
        /// </summary>
        CustomTemplate
    }
}
