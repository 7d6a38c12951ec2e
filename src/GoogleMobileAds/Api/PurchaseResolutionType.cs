/*
 * The four outcomes a custom purchase can report through RecordResolution.
 */
namespace GoogleMobileAds.Api {
    public enum PurchaseResolutionType {
        Failure, Success, Cancelled, InvalidProduct
    } 
}
