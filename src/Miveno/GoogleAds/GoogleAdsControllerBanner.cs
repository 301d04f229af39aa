using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Miveno.GoogleAds
{
    /// <summary>
    /// Every addon is static (because no need for multiple instances) to use it is enoght to just call function in script.
    /// </summary>
    public static class GoogleAdsControllerBanner
    {
        private static Dictionary<int, BannerView> bannerViews = new Dictionary<int, BannerView>();

        /// <summary>
        /// Gets a BannerView for showing AD.
        /// </summary>
        /// <returns>BannerView for showing AD based on device type at AdSettings.</returns>
        /// <param name="index">Index of banner view to get AD for</param>
        public static BannerView GetBannerForIndex(int index)
        {
            // Each index is created and loaded once. Later calls return the cached view, so a slot
            // is never requested twice.
            if(!bannerViews.ContainsKey(index))
            {
                BannerView bannerView;
                try
                {
                    bannerView = CreateBannerView(index);
                }
                catch
                {
                    // On failure, such as an index beyond googleAdsBannerAdIDs, nothing is cached,
                    // so the next call for this index tries again.
                    Debug.LogError("There was an error creating banner view for index:" + index);

                    return null;
                }

                bannerViews.Add(index, bannerView);
            }

            return bannerViews[index];
        }

        private static BannerView CreateBannerView(int index)
        {
            var bannerInfo = GoogleAdsSettings.Instance.googleAdsBannerAdIDs[index];

            var bannerMetadata = bannerInfo.GetMetadataForCurrentDevice();

            var bannerView = new BannerView(bannerInfo.GetIDForCurrentDevice(), bannerMetadata.AdSizeConverted, bannerInfo.position);

            // Loading starts at creation, so the returned view may still be waiting for its ad.
            bannerView.LoadAd(GoogleAdsControllerCommon.CreateAdRequest());

            return bannerView;
        }
    }
}
