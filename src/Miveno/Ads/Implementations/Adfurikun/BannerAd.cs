using System.Collections.Generic;
using UnityEngine;

namespace Miveno.Ads.Implementations.Adfurikun
{
    public class BannerAd : IBannerAd
    {
        private int index;
        /// <summary>
        /// True for a banner placed at coordinates: a custom-size ad of its own, shown and hidden by
        /// its index.
        /// </summary>
        private bool customSize;
        /// <summary>
        /// This is shared by all instances: one registration per app id and position, keyed e.g. as
        /// the id followed by "BOTTOM".
        /// </summary>
        private static Dictionary<string, int> indexes;

        public BannerAd(AdDef def, BannerSize size, AdPosition pos)
        {
            // Only 320x50 is supported. An index of -1 marks an unusable banner and makes Show,
            // Hide and the finalizer do nothing.
            if (size != BannerSize.SIZE_320x50)
            {
                Debug.LogWarning("Adfurikun does not support size:" + size.ToString());
                index = -1;
                return;
            }

            AdfurikunBannerAd ad = new AdfurikunBannerAd();
            // The same id is used on both platforms.
            ad.androidAppID = ad.iPhoneAppID = def.AdId1;

            switch (pos)
            {
                case AdPosition.Bottom: ad.position = AdfurikunBannerAd.Position.BOTTOM; break;
                case AdPosition.Top: ad.position = AdfurikunBannerAd.Position.TOP; break;
                default:
                    Debug.LogWarning("Adfurikun does not pos size:" + pos.ToString());
                    index = -1;
                    return;
            }

            index = GetOrCreateIndexForAd(ad);
        }

        public BannerAd(AdDef def, BannerSize size, float x, float y)
        {
            if (size != BannerSize.SIZE_320x50)
            {
                Debug.LogWarning("Adfurikun does not support size:" + size.ToString());
                index = -1;
                return;
            }

            customSize = true;
            UnityUtility.UnityThread.Initialize();
            index = AdfurikunUtility.SharedInstance.addCustomSizeAd(def.AdId1, x, y, AdfurikunUtility.AdSize.BANNER, AdfurikunBannerAd.AndroidTransition.NOTHING, false);
        }

        private static int GetOrCreateIndexForAd(AdfurikunBannerAd ad)
        {
            if (indexes == null)
                indexes = new Dictionary<string, int>();

            var name = ad.iPhoneAppID + ad.position.ToString();

            // Registration happens once per key. Later banners with the same id and position reuse
            // the index, so hiding one hides all that share it.
            if(!indexes.ContainsKey(name))
                indexes.Add(name,AdfurikunUtility.SharedInstance.RegisterBannerAd(ad, AdfurikunUtility.TestMode.PRODUCT));

            return indexes[name];
        }

        /// <summary>
        /// This runs whenever the garbage collector finalizes the instance. Only a custom-size ad is
        /// its own, so only that one is hidden, on the main thread's next update; a shared index
        /// stays as the other banners left it.
        /// </summary>
        ~BannerAd()
        {
            if (index == -1 || !customSize) return;
            UnityUtility.UnityThread.ExecuteNextUpdate(Hide);
        }

        public void Show()
        {
            if (index == -1) return;
            if (customSize) AdfurikunUtility.SharedInstance.showCustomSizeAd(index);
            else AdfurikunUtility.SharedInstance.showBannerAd(index);
        }

        public void Hide()
        {
            if (index == -1) return;
            if (customSize) AdfurikunUtility.SharedInstance.hideCustomSizeAd(index);
            else AdfurikunUtility.SharedInstance.hideBannerAd(index);
        }
    }
}
