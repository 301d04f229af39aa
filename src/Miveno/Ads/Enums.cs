namespace Miveno.Ads
{
    public enum BannerSize
    {
        SIZE_320x50,
        SIZE_320x100,
        SIZE_300x100,
        SIZE_300x250,
        SIZE_468x60,
        SIZE_728x90,
        SMART_BANNER
    }

    //Android gravity values: centre horizontal (1) with top (48) or bottom (80)
    public enum AdPosition
    {
        Top = 49,
        Bottom = 81
    }

    public enum AdNetworks
    {
        None,
        GoogleAds,
        Nend,
        Adfurikun
    }
}
