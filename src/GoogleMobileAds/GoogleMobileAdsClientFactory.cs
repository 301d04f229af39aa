namespace GoogleMobileAds
{
    using GoogleMobileAds.Android;
    using GoogleMobileAds.Common;

    /// <summary>
    /// Factory class for creating platform specific ad clients.
    /// </summary>
    internal class GoogleMobileAdsClientFactory
    {
        /// <summary>
        /// Gets the google mobile ads banner client.
        /// </summary>
        /// <returns>The google mobile ads banner client.</returns>
        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener)
        {
            // Always returns the Android client, so every banner created here uses the Android
            // implementation, whatever platform the game runs on.
            return new AndroidBannerClient(listener);
        }

        /// <summary>
        /// Gets the google mobile ads interstitial client.
        /// </summary>
        /// <returns>The google mobile ads interstitial client.</returns>
        internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient(IAdListener listener)
        {
            // Interstitials likewise always get the Android client.
            return new AndroidInterstitialClient(listener);
        }
    }
}
