/*
 * Internal operations a platform banner exposes: creation from unit id, size and position, plus
 * loading a request, showing, hiding and destroying.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
        void LoadAd(AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }
}
