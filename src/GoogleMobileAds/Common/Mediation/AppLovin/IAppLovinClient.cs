namespace GoogleMobileAds.Common.Mediation.AppLovin
{
    /// <summary>
    /// Interface for AppLovin adapter initialization client.
    /// </summary>
    public interface IAppLovinClient
    {
        /// <summary>
        /// Initialize AppLovinSdk.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Indicate legal compliance restrictions when personalizing ads for
        /// AppLovin ad networks.
        /// </summary>
        void SetHasUserConsent(bool hasUserConsent);

        /// <summary>
        /// Indicate age restriction when fetching ads for AppLovin ad networks.
        /// </summary>
        void SetIsAgeRestrictedUser(bool isAgeRestrictedUser);
    }
}
