/*
 * Receives a custom in-app purchase so the app can handle it.
 */
namespace GoogleMobileAds.Api {
    public interface ICustomInAppPurchaseProcessor {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
