/*
 * Declares a platform service that shows an interstitial advertisement.
 */
namespace KiltaMobiili.AppComponents
{
    public interface IAdInterstitial
    {
        void ShowAd();
    }
}
