/*
 * Callbacks that report an ad loading, failing with a message, opening, closing, closing finished
 * and leaving the app.
 */
namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        void FireAdLoaded();
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }
}
