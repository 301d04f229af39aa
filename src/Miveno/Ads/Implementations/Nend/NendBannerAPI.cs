/*
 * Static bridge from C# to the static methods of the Nend Android plugin class, reached through
 * NendCommonAPI.Plugin. MakeParams packs the banner settings into one colon-separated string for
 * _TryCreateBanner. The other methods each pass a single game object name string to the plugin
 * method of the same name to show, hide, resume, pause or destroy a banner.
 */
namespace Miveno.Ads.Implementations.Nend
{
    public static class NendBannerAPI
    {
        // 広告サイズ
        public enum BannerSize
        {
            /// <summary>
            /// Values start at 0 and count up, so the int cast in MakeParams sends SIZE_300x250 as
            /// 3.
            /// </summary>
            SIZE_320x50 = 0, SIZE_320x100, SIZE_300x100, SIZE_300x250, SIZE_728x90
        }

        // 位置
        public enum Gravity
        {
            /// <summary>
            /// Bit flags, so several positions can be combined with OR into one integer.
            /// </summary>
            LEFT = 0x1, TOP = 0x2, RIGHT = 0x4, BOTTOM = 0x8,
            CENTER_VERTICAL = 0x10, CENTER_HORIZONTAL = 0x20,
        };

        /// <summary>
        /// バナー生成用のパラメータ
        /// </summary>
        public static string MakeParams(
            string listenerGameObjectName,
            string apiKey,
            string spotId,
            NendCommonAPI.Gravity[] gravity,
            BannerSize size,
            bool outputLog = false,
            int marginTop = 0,
            int marginBottom = 0,
            int marginLeft = 0,
            int marginRight = 0
            )
        {
            // The result holds listener name, API key, spot ID, log flag, size and gravity bits,
            // then the margins as left, top, right, bottom, which differs from the parameter
            // order. Example: listener "Banner", key "k", spot "1", SIZE_300x250, gravity {BOTTOM,
            // CENTER_HORIZONTAL} and no margins give "Banner:k:1:false:3:40:0:0:0:0".
            var builder = new System.Text.StringBuilder();
            builder.Append(listenerGameObjectName); builder.Append(":");
            builder.Append(apiKey); builder.Append(":");
            builder.Append(spotId); builder.Append(":");
            builder.Append(outputLog ? "true" : "false"); builder.Append(":");
            builder.Append((int)size); builder.Append(":");
            builder.Append(NendCommonAPI.GetBitGravity(gravity)); builder.Append(":");
            builder.Append(marginLeft); builder.Append(":");
            builder.Append(marginTop); builder.Append(":");
            builder.Append(marginRight); builder.Append(":");
            builder.Append(marginBottom);
            return builder.ToString();
        }

        /// <summary>
        /// バナー生成
        /// </summary>
        public static void _TryCreateBanner(string paramString)
        {
            // Plugin is created on first use, so whichever of these calls runs first also creates
            // the Java class handle.
            NendCommonAPI.Plugin.CallStatic("_TryCreateBanner", paramString);
        }

        /// <summary>
        /// バナー表示
        /// </summary>
        public static void _ShowBanner(string gameObject)
        {
            NendCommonAPI.Plugin.CallStatic("_ShowBanner", gameObject);
        }

        /// <summary>
        /// バナー非表示
        /// </summary>
        public static void _HideBanner(string gameObject)
        {
            NendCommonAPI.Plugin.CallStatic("_HideBanner", gameObject);
        }

        /// <summary>
        /// バナー更新
        /// </summary>
        public static void _ResumeBanner(string gameObject)
        {
            NendCommonAPI.Plugin.CallStatic("_ResumeBanner", gameObject);
        }

        /// <summary>
        /// バナー 停止
        /// </summary>
        public static void _PauseBanner(string gameObject)
        {
            NendCommonAPI.Plugin.CallStatic("_PauseBanner", gameObject);
        }

        /// <summary>
        /// バナー 破棄
        /// </summary>
        public static void _DestroyBanner(string gameObject)
        {
            NendCommonAPI.Plugin.CallStatic("_DestroyBanner", gameObject);
        }
    }
}
