namespace Miveno.Ads.Implementations
{
    //A banner ad that does nothing, good for testing
    public class EmptyBannerAd : IBannerAd
    {
        /// <summary>
        /// All arguments are ignored, so any def, size or position is accepted.
        /// </summary>
        public EmptyBannerAd(AdDef def, BannerSize size, AdPosition pos) { }

        ~EmptyBannerAd()  { }

        public void Show() { }

        public void Hide() { }
    }
}
