/*
 * Wraps a Google Mobile Ads BannerView behind IBannerAd. Both public constructors funnel into one
 * private constructor, which converts the size, builds the view through the supplied factory and
 * requests an ad straight away. An unsupported size leaves the view null, and then Show, Hide and
 * finalization do nothing.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using Miveno.GoogleAds;
using UnityUtility;

namespace Miveno.Ads.Implementations
{
    public class GoogleAdsBanner : IBannerAd
    {
        BannerView view;

        /// <summary>
        /// The position is cast by its integer value to the Google AdPosition enum.
        /// </summary>
        public GoogleAdsBanner(AdDef def, BannerSize size, AdPosition pos) : this(def, size, s => new BannerView(def.AdId1, s, (GoogleMobileAds.Api.AdPosition)pos))
        {
        }

        /// <summary>
        /// The int casts truncate toward zero, so x = 10.7 places the view at 10.
        /// </summary>
        public GoogleAdsBanner(AdDef def, BannerSize size, float x, float y) : this(def, size, s => new BannerView(def.AdId1, s, (int)x, (int)y))
        {
        }

        GoogleAdsBanner(AdDef def, BannerSize size, System.Func<GoogleMobileAds.Api.AdSize, BannerView> create)
        {
            GoogleMobileAds.Api.AdSize googleSize = GoogleMobileAds.Api.AdSize.Banner; //This is the default
            // TryConvertSize overwrites this default either way; only the returned bool decides
            // whether the view is built.
            if (!TryConvertSize(size, out googleSize))
            {
                Debug.LogWarning("Size not supported on googleads");
                return;
            }
            view = create(googleSize);
            UnityThread.Initialize();
            AdRequest request = GoogleAdsControllerCommon.CreateAdRequest();
            view.LoadAd(request);
        }

        /// <summary>
        /// The native view is released only when the garbage collector finalizes this object, on
        /// the main thread's next update.
        /// </summary>
        ~GoogleAdsBanner()
        {
            if (view != null)
                UnityThread.ExecuteNextUpdate(view.Destroy);
        }

        public void Show()
        {
            if(view!=null)
                view.Show();
        }

        public void Hide()
        {
            if(view!=null)
                view.Hide();
        }

        /// <summary>
        /// Maps the shared BannerSize onto Google sizes, for example SIZE_468x60 to IABBanner. Any
        /// unlisted size, such as SIZE_320x100, returns false with Banner as the out value.
        /// </summary>
        public static bool TryConvertSize(BannerSize size, out GoogleMobileAds.Api.AdSize googleSize)
        {
            switch (size)
            {

                case BannerSize.SIZE_320x50:
                    googleSize = GoogleMobileAds.Api.AdSize.Banner;
                    break;

                case BannerSize.SIZE_300x250:
                    googleSize = GoogleMobileAds.Api.AdSize.MediumRectangle;
                    break;

                case BannerSize.SIZE_468x60:
                    googleSize = GoogleMobileAds.Api.AdSize.IABBanner;
                    break;

                case BannerSize.SIZE_728x90:
                    googleSize = GoogleMobileAds.Api.AdSize.Leaderboard;
                    break;

                case BannerSize.SMART_BANNER:
                    googleSize = GoogleMobileAds.Api.AdSize.SmartBanner;
                    break;

                default:
                    googleSize = GoogleMobileAds.Api.AdSize.Banner;
                    return false;
            }

            return true;
        }
    }
}
