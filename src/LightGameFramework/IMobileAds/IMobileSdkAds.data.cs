/*
 * Serializable configuration types behind the settings asset. Each ad info gets a spot id for the
 * running platform through IMobileAdID. Banner and icon entries also turn inspector anchors and
 * offsets into a screen position through IMobileAdPositionEditor, and banner entries also choose
 * between phone and tablet variants. Derived values are computed on first access and cached in
 * non-serialized fields, so they reflect the screen and device at that moment.
 */
using UnityEngine;
using UnityUtility;
using Miveno.GoogleAds;

namespace LightGameFramework.IMobileAds
{
    /// <summary>
    /// Banner entry with separate phone and tablet variants; every accessor delegates to whichever
    /// variant CurrentDevice picks.
    /// </summary>
    [System.Serializable]
    public class IMobileBannerAdInfo : IAdIDProvider, INameProvider
    {
        [SerializeField]
        private string name = null;

        [SerializeField]
        private IMobileBannerAdDeviceInfo phone = null;

        [SerializeField]
        private IMobileBannerAdDeviceInfo tablet = null;

        /// <summary>
        /// Not serialized; holds the variant chosen on first access for the rest of this object's
        /// life.
        /// </summary>
        private IMobileBannerAdDeviceInfo currentDevice = null;

        /// <summary>
        /// 現在のデバイスにあわせて phone or tablet 、どちらかの値を返す
        /// </summary>
        private IMobileBannerAdDeviceInfo CurrentDevice
        {
            get
            {
                if (currentDevice == null)
                {
                    bool isTablet = false;
                    bool isTabletAvailable = DeviceHelper.TryCheckIsTablet(out isTablet);

                    // The tablet variant is used only when DeviceHelper reports the check as
                    // available, reports a tablet, and the tablet variant has a spot id for this
                    // platform. For example, a tablet on Android with an empty tablet android id
                    // falls back to phone.
                    if (isTabletAvailable && isTablet && !string.IsNullOrEmpty(tablet.GetIDForCurrentDevice()))
                    {
                        currentDevice = tablet;
                    }
                    else
                    {
                        currentDevice = phone;
                    }
                }
                return currentDevice;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string GetIDForCurrentDevice()
        {
            return CurrentDevice.GetIDForCurrentDevice();
        }

        public IMobileAdPosition Position
        {
            get
            {
                return CurrentDevice.Position;
            }
        }
        public IMobileSdkAdsUnityPlugin.AdType Type
        {
            get
            {
                return CurrentDevice.Type;
            }
        }
    }

    /// <summary>
    /// One device variant of a banner: its spot id, its anchor-based position and the ad type
    /// passed to the plugin.
    /// </summary>
    [System.Serializable]
    public class IMobileBannerAdDeviceInfo : IAdIDProvider
    {
        [SerializeField]
        private IMobileAdID spotId = null;

        [SerializeField]
        private IMobileAdPositionEditor position = null;

        private IMobileAdPosition _position;

        [SerializeField]
        private IMobileSdkAdsUnityPlugin.AdType type = IMobileSdkAdsUnityPlugin.AdType.BANNER;

        public IMobileAdPosition Position
        {
            // スクリーンサイズの計算込みで Position の値を取得
            get
            {
                // The position depends on type, so changing type after the first read does not
                // change the cached value.
                if (_position == null)
                {
                    _position = position.Calculation(type);
                }
                return _position;
            }
        }

        public IMobileSdkAdsUnityPlugin.AdType Type
        {
            get
            {
                return type;
            }
        }

        public string GetIDForCurrentDevice()
        {
            return spotId.GetIDForCurrentDevice();
        }
    }

    [System.Serializable]
    public class IMobileAdID : IAdIDProvider
    {
        public string iOS;
        public string android;

        public string GetIDForCurrentDevice()
        {
            // Every platform other than the iPhone player gets the android id, including the
            // editor.
            return Application.platform == RuntimePlatform.IPhonePlayer ? iOS : android;
        }
    }

    /// <summary>
    /// Final pixel coordinates handed to the plugin's show call.
    /// </summary>
    public class IMobileAdPosition
    {
        public int x;
        public int y;
    }

    [System.Serializable]
    public class IMobileAdPositionEditor
    {
        public int offSetX;
        public int offSetY;
        public IMobileSdkAdsUnityPlugin.AdAlignPosition anchorX = IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER;
        public IMobileSdkAdsUnityPlugin.AdValignPosition anchorY = IMobileSdkAdsUnityPlugin.AdValignPosition.MIDDLE;

        /// <summary>
        /// スクリーンサイズの計算込みで Position の値を取得
        /// </summary>
        public IMobileAdPosition Calculation(IMobileSdkAdsUnityPlugin.AdType type)
        {
            return Calculation(type, null);
        }

        /// <summary>
        /// アイコン広告の場合は IMobileIconParams を渡して、スクリーンサイズの計算込みで Position の値を取得
        /// </summary>
        public IMobileAdPosition Calculation(IMobileSdkAdsUnityPlugin.AdType type,IMobileIconParams iconParam)
        {
            // Each axis adds the inspector offset to the anchor position from the view utility.
            // For example, if getLeft returned 100 for a centered banner and offSetX were 10, x
            // would be 110.
            return new IMobileAdPosition()
            {
                x = offSetX + IMobileSdkAdsViewUtility.getLeft(anchorX, type, iconParam),
                y = offSetY + IMobileSdkAdsViewUtility.getTop(anchorY, type, iconParam)
            };
        }
    }

    /// <summary>
    /// Icon entry. Unlike banners it has one layout for all devices, and it carries style
    /// parameters that affect both the position and the show call.
    /// </summary>
    [System.Serializable]
    public class IMobileIconAdInfo : IAdIDProvider,INameProvider
    {
        public string name;
        public IMobileAdID spotId;

        [SerializeField]
        private IMobileAdPositionEditor position = null;

        [SerializeField]
        private IMobileIconAdParams parameters = null;

        private IMobileAdPosition _position;
        private IMobileIconParams _parameters;

        public string Name
        {
            get
            {
                return name;
            }
        }

        public IMobileAdPosition Position
        {
            // スクリーンサイズの計算込みで Position の値を取得
            get
            {
                if (_position == null)
                {
                    // Builds its own parameter object instead of reusing Params, so position and
                    // style come from the same serialized values but as separate instances.
                    _position = position.Calculation(IMobileSdkAdsUnityPlugin.AdType.ICON, parameters.Create());
                }
                return _position;
            }
        }

        public IMobileIconParams Params
        {
            get
            {
                if (_parameters == null)
                {
                    _parameters = parameters.Create();
                }
                return _parameters;
            }
        }

        public string GetIDForCurrentDevice()
        {
            return spotId.GetIDForCurrentDevice();
        }
    }

    [System.Serializable]
    public class IMobileIconAdParams
    {
        public int number = 1;
        public int viewLayoutWith = 75;
        public bool titleEnable = true;
        public Color titleFontColor = Color.white;
        public bool shadowEnable = true;
        public Color shadowFontColor = Color.black;
        public int shadowOffsetX = 1;
        public int shadowOffsetY = 1;

        /// <summary>
        /// iMobile SDK Ads ではスタイルのパラメータ指定に Hex String しか受け付けない為、変換処理が必要
        /// （0-1の範囲で指定するとAndroidでは負の値が返ってしまう）
        /// </summary>
        public string ColorToHexString(Color c)
        {
            // Each channel in the 0 to 1 range is scaled and truncated. White gives 255 per
            // channel and "#FFFFFF", and a red of 0.5 gives 127, written as 7F.
            int red = (int)(c.r * 255);
            int green =(int)(c.g * 255);
            int blue = (int)(c.b * 255);
            return string.Format("#{0:X2}{1:X2}{2:X2}", red, green,blue);
        }

        /// <summary>
        /// Maps the inspector fields one to one onto the plugin's icon parameters, converting both
        /// colors to hex strings.
        /// </summary>
        public IMobileIconParams Create()
        {
            return new IMobileIconParams()
            {
                iconNumber = number,
                iconViewLayoutWidth = viewLayoutWith,
                iconTitleEnable = titleEnable,
                iconTitleFontColor = ColorToHexString(titleFontColor),
                iconTitleShadowEnable = shadowEnable,
                iconTitleShadowColor = ColorToHexString(shadowFontColor),
                iconTitleShadowDx = shadowOffsetX,
                iconTitleShadowDy = shadowOffsetY
            };
        }
    }

    /// <summary>
    /// A wall entry needs only a spot id, since full-screen ads take no position or style.
    /// </summary>
    [System.Serializable]
    public class IMobileWallAdInfo : IAdIDProvider, INameProvider
    {
        public string name;
        public IMobileAdID spotId;

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string GetIDForCurrentDevice()
        {
            return spotId.GetIDForCurrentDevice();
        }
    }
}
