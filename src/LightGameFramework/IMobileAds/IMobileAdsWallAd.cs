/*
 * Full-screen ad component. Awake reads its spot id from the settings' wallAdIDs entry at adIndex,
 * registers with the observer and the native plugin, and starts loading, and Show displays the ad
 * later on demand. Unlike inline ads it creates no native view up front, so it has no viewId or
 * visibility toggle, and destruction only unregisters it from the observer.
 */
using UnityEngine;

namespace LightGameFramework.IMobileAds
{
    public class IMobileAdsWallAd : IMobileAdsBaseAd
    {
        [SerializeField]
        private int adIndex;
        
        private void Awake()
        {
            IMobileWallAdInfo info = IMobileAdsSettings.Instance.wallAdIDs[adIndex];
            
            string publisherId = IMobileAdsSettings.Instance.publisherId;
            string mediaId = IMobileAdsSettings.Instance.mediaId.GetIDForCurrentDevice();
            spotId = info.GetIDForCurrentDevice();
            
            if (Application.isEditor)
            {
                // Editor 環境ではなにもしない
                return;
            }
            
            // A missing publisher, media or spot id only logs a warning and skips registration,
            // which leaves Show as the only native call this component makes.
            if (string.IsNullOrEmpty(publisherId)
                || string.IsNullOrEmpty(mediaId)
                || string.IsNullOrEmpty(spotId))
            {
                Debug.LogWarning(string.Format("publisherId: {0} mediaId: {1} spotId: {2}", publisherId, mediaId, spotId));
                return;
            }
            
            Debug.Log("@IMobileAdsWallAd Awake");
            
            IMobileAdsObserver.SharedInstance.Add(this);
            
            // registerFullScreen and start must be called in a method such as Awake
            IMobileSdkAdsUnityPlugin.registerFullScreen(publisherId, mediaId, spotId);

            // start to get ad information from i-mobile ad service AFTER registerFullScreen
            IMobileSdkAdsUnityPlugin.start(spotId);
        }

        private void OnDestroy()
        {
            if (Application.isEditor)
            {
                // Editor 環境ではなにもしない
                return;
            }
            
            IMobileAdsObserver.SharedInstance.Remove(this);
        }

        /// <summary>
        /// Nothing here checks that ReadyEvent has fired first.
        /// </summary>
        public void Show()
        {
            if (Application.isEditor)
            {
                return;
            }
            Debug.Log("@IMobileAdsWallAd Show");
            IMobileSdkAdsUnityPlugin.show(spotId);
        }
    }
}
