/*
 * Builds the banner or interstitial wrapper that matches an AdDef's network, so callers only ever
 * hold an IBannerAd or IInterstitialAd. Banners are placed either by AdPosition or by screen
 * coordinates. Interstitials can be set to show themselves once readied and to start loading at
 * once.
 */
using Miveno.Ads.Implementations;
using Miveno.Ads.Implementations.Nend;
using Miveno.Ads.Implementations.Adfurikun;

namespace Miveno.Ads
{
    public static class AdFactory
    {
        public static IBannerAd CreateBannerWithGravity(AdDef def, BannerSize size, AdPosition position)
        {
            switch (def.NetworkType)
            {
                case AdNetworks.None: return new EmptyBannerAd(def, size, position);
                case AdNetworks.GoogleAds: return new GoogleAdsBanner(def,size,position);
                case AdNetworks.Nend: return new NendBannerAd(def, size, position);
                case AdNetworks.Adfurikun: return new BannerAd(def,size,position);
            }

            return null;
        }

        public static IBannerAd CreateBannerWithCoords(AdDef def, BannerSize size, float x, float y)
        {
            // A network missing from this switch yields null, so callers must check the result.
            // With None, the coordinates are ignored and an empty banner comes back.
            switch (def.NetworkType)
            {
                case AdNetworks.None: return new EmptyBannerAd(def, size, AdPosition.Top);
                case AdNetworks.GoogleAds: return new GoogleAdsBanner(def, size, x, y);
                case AdNetworks.Nend: return new NendBannerAd(def, size, x, y);
                case AdNetworks.Adfurikun: return new BannerAd(def, size, x, y);
            }

            return null;
        }

        public static IInterstitialAd CreateInterstitial(AdDef def, bool showAutomatically, bool loadAutomatically = false)
        {
            IInterstitialAd ad;
            // Nend has no interstitial case, so it and any other unlisted network fall to the
            // default do-nothing ad rather than null.
            switch(def.NetworkType)
            {
                case AdNetworks.None: ad = new EmptyInterstitialAd(); break;
                case AdNetworks.GoogleAds: ad = new GoogleAdsInterstitial(); break;
                case AdNetworks.Adfurikun: ad = new InterstitialAd();  break;
                default: ad = new EmptyInterstitialAd(); break;
            }

            // The Show handler is attached before StartLoading, so it is already subscribed when
            // loading begins.
            if (showAutomatically)
                ad.OnReadied += ad.Show;

            if (loadAutomatically)
                ad.StartLoading(def);


            return ad;
        }

    }
}
