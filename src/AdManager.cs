using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Owns the bottom banner. It is created and loaded in Awake, so GameController.Start can hide it
/// whatever order the Start calls run in.
/// </summary>
public class AdManager : MonoBehaviour {

    /// <summary>
    /// Raised by PlayerController.Die, once per race ended, for the whole run.
    /// </summary>
    public static int gameoverCounter;

    [Header("Banner")]
    public string bannerUnitId = "bottom-banner";
    internal IBannerClient banner;

    void Awake () {
        banner = new BannerClient();
        banner.CreateBannerView(bannerUnitId, AdSize.Banner, AdPosition.Bottom);
        banner.LoadAd(new AdRequest());
    }

    public void ReallyShowBanner(){
        banner.ShowBannerView();
    }

    public void HideBanner(){
        banner.HideBannerView();
    }
}
