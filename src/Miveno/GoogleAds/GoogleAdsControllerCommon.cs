using GoogleMobileAds.Api;

namespace Miveno.GoogleAds
{
    /// <summary>
    /// AD controller (common stuff).
    /// Every addon is static (because no need for multiple instances) to use it is enoght to just call function in script.
    /// </summary>
    public static class GoogleAdsControllerCommon
    {
        /// <summary>
        /// Creates the ad request.
        /// </summary>
        /// <returns>The ad request built on device data.</returns>
        public static AdRequest CreateAdRequest()
        {
            var requestBuilder = new AdRequest.Builder();

            // The simulator is always added as a test device, before the IDs listed in settings.
            requestBuilder.AddTestDevice("SIMULATOR");

            // An empty googleAdsTestDeviceIDs list leaves the simulator as the only test device.
            foreach(var device in GoogleAdsSettings.Instance.googleAdsTestDeviceIDs)
            {
                requestBuilder.AddTestDevice(device);
            }

            return requestBuilder.Build();
        }
    }
}
