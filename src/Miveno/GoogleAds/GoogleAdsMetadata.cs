using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityUtility;

namespace Miveno.GoogleAds
{
    /// <summary>
    /// Google ad identifier for each platform different.
    /// </summary>
    [Serializable]
    public class GoogleAdID : IAdIDProvider
    {
        public string iOS;
        public string android;
        public string wp8;

        /// <summary>
        /// Gets the identifier for currently running device.
        /// </summary>
        /// <returns>The identifier for device.</returns>
        public string GetIDForCurrentDevice()
        {
            // The iOS field on iPhone, else the android field; wp8 is serialized but never read here.
            return Application.platform == RuntimePlatform.IPhonePlayer ? iOS : android;
        }
    }

    /// <summary>
    /// Banner AD metadata used to determine should banner be loaded for this and so on.
    /// </summary>
    [Serializable]
    public class GoogleBannerAdMetadata : GoogleAdID
    {
        /// <summary>
        /// Enum describing possible banner sizes.(AdSizeEnum is name of enum not type!)
        /// </summary>
        public enum AdSizeEnum
        {
            Banner,
            MediumRectangle,
            IABBanner,
            Leaderboard,
            SmartBanner
        }

        /// <summary>
        /// Serialized choice; AdSizeConverted maps it to the plugin's AdSize.
        /// </summary>
        public AdSizeEnum adSize;

        /// <summary>
        /// Gets the converted ad size to one acceptable by manager.
        /// </summary>
        public AdSize AdSizeConverted
        {
            get
            {
                switch(adSize)
                {
                    case AdSizeEnum.MediumRectangle:
                        return AdSize.MediumRectangle;

                    case AdSizeEnum.IABBanner:
                        return AdSize.IABBanner;

                    case AdSizeEnum.Leaderboard:
                        return AdSize.Leaderboard;

                    case AdSizeEnum.SmartBanner:
                        return AdSize.SmartBanner;

                    // Banner and any value outside the listed cases fall back to AdSize.Banner.
                    default:
                        return AdSize.Banner;
                }
            }
        }
    }

    /// <summary>
    /// Banner AD info. Combines ids and metadata.
    /// </summary>
    [Serializable]
    public class GoogleBannerAdInfo : IAdIDProvider, INameProvider
    {
        public string name;

        public GoogleBannerAdMetadata phone;
        public GoogleBannerAdMetadata tablet;

        /// <summary>
        /// One position is shared by the phone and tablet variants.
        /// </summary>
        public AdPosition position;

        /// <summary>
        /// Gets the name of stored info.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Gets the identifier for currently running device.
        /// </summary>
        /// <returns>The identifier for device.</returns>
        public string GetIDForCurrentDevice()
        {
            // Uses the same phone or tablet choice as GetMetadataForCurrentDevice, so the ID
            // matches the chosen size.
            return GetMetadataForCurrentDevice().GetIDForCurrentDevice();
        }

        /// <summary>
        /// Gets the metadata for currently running device.
        /// </summary>
        /// <returns>Metadata for device.</returns>
        public GoogleBannerAdMetadata GetMetadataForCurrentDevice()
        {
            // Stays false when detection gives no answer, which keeps the phone metadata.
            bool isTablet = false;

            bool isTabletAvailable = UnityUtility.DeviceHelper.TryCheckIsTablet(out isTablet);

            // A tablet whose tablet ID is empty falls back to phone, so leaving that ID blank
            // serves phone ads on every device.
            if(isTabletAvailable && isTablet && !string.IsNullOrEmpty(tablet.GetIDForCurrentDevice()))
            {
                return tablet;
            }

            return phone;
        }
    }
}
