/*
 * Receives ad callbacks from the native i-mobile plugin and passes each one to the ad component
 * registered for that spot id. Ad components add themselves after their settings check and before
 * starting the ad, and remove themselves on destruction. A callback for a spot id with no
 * registered handler is logged and dropped.
 */
using UnityEngine;
using UnityUtility;
using System.Collections.Generic;

namespace LightGameFramework.IMobileAds
{
    public class IMobileAdsObserver : SingletonMonoBehaviour<IMobileAdsObserver>
    {
        /// <summary>
        /// Holds one handler per spot id, so two components sharing a spot id cannot both receive
        /// callbacks.
        /// </summary>
        private Dictionary<string, IIMobileAdsEventHandler> handlers = new Dictionary<string, IIMobileAdsEventHandler>();

        /// <summary>
        /// Passes this GameObject's name to the plugin; native code uses this registration to
        /// invoke the message methods below.
        /// </summary>
        private void Awake()
        {
            // 登録が必要
            IMobileSdkAdsUnityPlugin.addObserver(name);
        }

        private void OnDestroy()
        {
            IMobileSdkAdsUnityPlugin.removeObserver(name);
        }

        public void Add(IIMobileAdsEventHandler handler)
        {
            // The first handler to register a spot id keeps it, and later ones with the same id
            // are ignored.
            if (!handlers.ContainsKey(handler.SpotId))
            {
                handlers.Add(handler.SpotId, handler);
            }
        }
        
        /// <summary>
        /// Removes the handler only if it is the one registered under its spot id.
        /// </summary>
        public void Remove(IIMobileAdsEventHandler handler)
        {
            // The identity check stops a component that never got the slot from removing the one
            // that did.
            if (handlers.ContainsKey(handler.SpotId) && handlers[handler.SpotId] == handler)
            {
                handlers.Remove(handler.SpotId);
            }
        }

        #region MONOBEHAVIOR_MESSAGE
        /** ネイティブからUnityに渡されるメッセージによって呼び出される */
        private void imobileSdkAdsDidReady(string spotId)
        {
            Debug.Log("imobileSdkAdsDidReady " + spotId);
            if (handlers.ContainsKey(spotId))
            {
                handlers[spotId].IMobileReady();
            }
        }

        private void imobileSdkAdsSpotDidFail(string spotId)
        {
            Debug.Log("imobileSdkAdsSpotDidFail " + spotId);
            if (handlers.ContainsKey(spotId))
            {
                handlers[spotId].IMobileFail();
            }
        }

        private void imobileSdkAdsSpotDidShow(string spotId)
        {
            Debug.Log("imobileSdkAdsSpotDidShow " + spotId);
            if (handlers.ContainsKey(spotId))
            {
                handlers[spotId].IMobileShow();
            }
        }

        private void imobileSdkAdsSpotDidClick(string spotId)
        {
            Debug.Log("imobileSdkAdsSpotDidClick " + spotId);
            if (handlers.ContainsKey(spotId))
            {
                handlers[spotId].IMobileClick();
            }
        }

        private void imobileSdkAdsSpotDidClose(string spotId)
        {
            Debug.Log("imobileSdkAdsSpotDidClose " + spotId);
            if (handlers.ContainsKey(spotId))
            {
                handlers[spotId].IMobileClose();
            }
        }
        #endregion
    }
}
