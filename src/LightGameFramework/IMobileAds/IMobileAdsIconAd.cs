using UnityEngine;

namespace LightGameFramework.IMobileAds
{
    /// <summary>
    /// Icon component. Same setup order as the banner, but the type is always ICON and the entry's
    /// layout parameters are passed to show.
    /// </summary>
    public class IMobileAdsIconAd : IMobileAdsInlineBaseAd
    {
        [SerializeField]
        private int adIndex;
        
        private void Awake()
        {
            // adIndex must be a valid index into iconAdIDs. The lookup runs before the editor
            // check, so a bad index throws in the editor as well.
            IMobileIconAdInfo info = IMobileAdsSettings.Instance.iconAdIDs[adIndex];

            string publisherId = IMobileAdsSettings.Instance.publisherId;
            string mediaId = IMobileAdsSettings.Instance.mediaId.GetIDForCurrentDevice();
            spotId = info.GetIDForCurrentDevice();
            
            if (Application.isEditor)
            {
                return;
            }
            
            // With any id empty, setup stops before the observer knows this ad, so it receives no
            // events.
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
            viewId = IMobileSdkAdsUnityPlugin.show(
                spotId, IMobileSdkAdsUnityPlugin.AdType.ICON, info.Position.x, info.Position.y, info.Params);
            IMobileSdkAdsUnityPlugin.setVisibility(viewId, false);  // hide for manually showing 
        }
    }
}
