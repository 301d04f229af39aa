using UnityUtility;

namespace LightGameFramework.IMobileAds
{
    /// <summary>
    /// Shared settings asset; ad components pick their entry from the three arrays by their
    /// serialized adIndex.
    /// </summary>
    public class IMobileAdsSettings : SingletonScriptableObject<IMobileAdsSettings>
    {
        public string publisherId;
        public IMobileAdID mediaId;
        public IMobileBannerAdInfo[] bannerAdIDs;
        public IMobileIconAdInfo[] iconAdIDs;
        public IMobileWallAdInfo[] wallAdIDs;
    }
}
