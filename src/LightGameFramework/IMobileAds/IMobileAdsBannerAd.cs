using UnityEngine;

namespace LightGameFramework.IMobileAds
{
    /// <summary>
    /// Banner component. adIndex picks the entry in bannerAdIDs, and that entry chooses phone or
    /// tablet values itself.
    /// </summary>
    public class IMobileAdsBannerAd : IMobileAdsInlineBaseAd
    {
        [SerializeField]
        private int adIndex;
        
        private void Awake()
        {
            // adIndex must be a valid index into bannerAdIDs. This lookup runs before the editor
            // check, so a bad index throws in the editor too.
            IMobileBannerAdInfo info = IMobileAdsSettings.Instance.bannerAdIDs[adIndex];
            
            string publisherId = IMobileAdsSettings.Instance.publisherId;
            string mediaId = IMobileAdsSettings.Instance.mediaId.GetIDForCurrentDevice();
            // spotId is set before the editor return, so SpotId is filled in the editor even
            // though the SDK is never called there.
            spotId = info.GetIDForCurrentDevice();
            
            if (Application.isEditor)
            {
                return;
            }
            
            if (string.IsNullOrEmpty(publisherId)
                || string.IsNullOrEmpty(mediaId)
                || string.IsNullOrEmpty(spotId))
            {
                Debug.LogWarning(string.Format("publisherId: {0} mediaId: {1} spotId: {2}", publisherId, mediaId, spotId));
                return;
            }
            
            
            // Registered with the observer before start, so a message for this spot id already
            // finds its handler.
            IMobileAdsObserver.SharedInstance.Add(this);
            
            // registerInline and start must be called in inline method such as Awake
            IMobileSdkAdsUnityPlugin.registerInline(publisherId, mediaId, spotId);

            // start to get ad information from i-mobile ad service AFTER registerInline
            IMobileSdkAdsUnityPlugin.start(spotId);
            
            
            /**
             * パラメータで渡す px, py については fixSdkAdsPos を指定する方がいいでしょう
             * （ 端末の画面の向きによって位置がずれる問題を回避する ）
             */
            viewId = IMobileSdkAdsUnityPlugin.show(spotId, info.Type, info.Position.x, info.Position.y);
            IMobileSdkAdsUnityPlugin.setVisibility(viewId, false);  // hide for manually showing 
        }
    }
}
