using System.Collections.Generic;

namespace GoogleMobileAds.Common {
    /**
     * Defines the common interface that each platform needs to implement to allow retrieving assets
     * and fields from a custom native template ad.
     */
    internal interface ICustomNativeTemplateClient {
        /**
         * Returns the identifier of the template the ad was loaded with.
         */
        string GetTemplateId();

        /**
         * Returns the image for the given asset name as a byte array.
         */
        byte[] GetImageByteArray(string key);

        /**
         * Returns a list of available image and string asset names in the ad.
         */
        List<string> GetAvailableAssetNames();

        /**
         * Returns the string for the given key.
         */
        string GetText(string key);

        /**
         * Performs a click on the given asset in the native ad.
         */
        void PerformClick(string assetName);

        /**
         * Records an impression of the native ad.
         */
        void RecordImpression();
    }
}
