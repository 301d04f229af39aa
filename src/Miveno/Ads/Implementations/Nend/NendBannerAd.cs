/*
 * Drives a nend banner through NendBannerAPI calls keyed by a generated name. Both the position
 * and the coordinate constructors reduce to an Android-style gravity plus left and top margins. A
 * private constructor turns these into nend gravity flags and a size, then asks the native side to
 * create the banner. The name stays empty when AdId1 or AdId2 is missing or the size is
 * unsupported, and that empty name makes Show, Hide and the finalizer skip every native call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityUtility;

namespace Miveno.Ads.Implementations.Nend
{
    //Wrapper around the nend mediation system.
    public class NendBannerAd : IBannerAd
    {
        /// <summary>
        /// Empty until a banner is requested; after that it identifies this banner in every
        /// _ShowBanner, _HideBanner and _DestroyBanner call.
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// The position's integer value is passed on as the Android gravity, with zero margins.
        /// </summary>
        public NendBannerAd(AdDef def, BannerSize size, AdPosition pos) : this(def, size, (int)pos, 0, 0)
        {
        }

        /// <summary>
        /// Placed by margins from the top left corner (Android gravity 51 is LEFT | TOP).
        /// </summary>
        public NendBannerAd(AdDef def, BannerSize size, float x, float y) : this(def, size, 51, (int)x, (int)y)
        {
        }

        NendBannerAd(AdDef def, BannerSize size, int androidGravity, int marginLeft, int marginTop)
        {
            // Both ids are required; if either is missing, no banner is created and this object
            // stays inert.
            if (string.IsNullOrEmpty(def.AdId1) || string.IsNullOrEmpty(def.AdId2))
            {
                Debug.LogWarning("Ad defs not correctly set for nend! AdId1:" + def.AdId1 + " AdId2:" + def.AdId2);
                return;
            }

            NendBannerAPI.BannerSize nendSize = NendBannerAPI.BannerSize.SIZE_320x50;

            //Size
            if (!TryConvertSize(size, out nendSize))
            {
                Debug.LogWarning("Size not supported for nend");
                return;
            }

            //Gravity
            NendCommonAPI.Gravity[] gravity = ConvertGravity(androidGravity);

            // The random suffix gives each instance its own listener name.
            name = "NendListener" + UnityEngine.Random.value.ToString();
            UnityThread.Initialize();

            string options = NendBannerAPI.MakeParams(name, def.AdId1, def.AdId2, gravity, nendSize, Debug.isDebugBuild, marginTop, 0, marginLeft, 0);
            NendBannerAPI._TryCreateBanner(options);
        }

        /// <summary>
        /// Destroys the native banner only when one was requested, on the main thread's next update.
        /// </summary>
        ~NendBannerAd()
        {
            if (!string.IsNullOrEmpty(name))
                UnityThread.ExecuteNextUpdate(() => NendBannerAPI._DestroyBanner(name));
        }

        public void Show()
        {
            if (!string.IsNullOrEmpty(name))
                NendBannerAPI._ShowBanner(name);
        }

        public void Hide()
        {
            if (!string.IsNullOrEmpty(name))
                NendBannerAPI._HideBanner(name);
        }

        /// <summary>
        /// Splits an Android gravity into its horizontal part (low three bits) and its vertical
        /// part (bits masked by 112), then maps each part to one nend flag. For 51 = 48 + 3 this
        /// gives LEFT and TOP; for 81 = 80 + 1 it gives CENTER_HORIZONTAL and BOTTOM. An unknown
        /// part logs a warning and falls back to CENTER_HORIZONTAL or BOTTOM, so the array always
        /// holds two entries.
        /// </summary>
        private NendCommonAPI.Gravity[] ConvertGravity(int androidGravity)
        {
            var list = new List<NendCommonAPI.Gravity>();

            int gravityX = androidGravity & 7;  //GRAVITY_MASK_X
            int gravityY = androidGravity & 112; //GRAVITY_MASK_Y

            switch (gravityX)
            {
                case 3: list.Add(NendCommonAPI.Gravity.LEFT); break; //GRAVITY_LEFT
                case 1: list.Add(NendCommonAPI.Gravity.CENTER_HORIZONTAL); break;  //GRAVITY_CENTER_X
                case 5: list.Add(NendCommonAPI.Gravity.RIGHT); break; //GRAVITY_RIGHT
                default:
                    Debug.LogWarning("Error converting gravity X");
                    list.Add(NendCommonAPI.Gravity.CENTER_HORIZONTAL);
                    break;
            }

            switch (gravityY)
            {
                case 48: list.Add(NendCommonAPI.Gravity.TOP); break; //GRAVITY_TOP
                case 16: list.Add(NendCommonAPI.Gravity.CENTER_VERTICAL); break; //GRAVITY_CENTER_Y
                case 80: list.Add(NendCommonAPI.Gravity.BOTTOM); break; //GRAVITY_BOTTOM
                default:
                    Debug.LogWarning("Error converting gravity Y");
                    list.Add(NendCommonAPI.Gravity.BOTTOM);
                    break;
            }

            return list.ToArray();
        }

        /// <summary>
        /// Works like the Google mapping but over nend's sizes. SMART_BANNER and SIZE_468x60 are
        /// not listed, so they return false with SIZE_320x50 as the out value.
        /// </summary>
        public static bool TryConvertSize(BannerSize size, out NendBannerAPI.BannerSize nendSize)
        {
            switch (size)
            {
                case BannerSize.SIZE_320x50:
                    nendSize = NendBannerAPI.BannerSize.SIZE_320x50;
                    break;
                case BannerSize.SIZE_320x100:
                    nendSize = NendBannerAPI.BannerSize.SIZE_320x100;
                    break;
                case BannerSize.SIZE_300x100:
                    nendSize = NendBannerAPI.BannerSize.SIZE_300x100;
                    break;
                case BannerSize.SIZE_300x250:
                    nendSize = NendBannerAPI.BannerSize.SIZE_300x250;
                    break;
                case BannerSize.SIZE_728x90:
                    nendSize = NendBannerAPI.BannerSize.SIZE_728x90;
                    break;
                default:
                    nendSize = NendBannerAPI.BannerSize.SIZE_320x50;
                    return false;
            }

            return true;
        }
    }
}
