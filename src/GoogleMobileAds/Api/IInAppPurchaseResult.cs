/*
 * Exposes a completed purchase's product id and a call that finishes it.
 */
namespace GoogleMobileAds.Api {
    public interface IInAppPurchaseResult {
        string ProductId { get; }

        void FinishPurchase();
    }
}
