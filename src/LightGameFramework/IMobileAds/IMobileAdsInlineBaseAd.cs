/*
 * Adds visibility control for inline ads whose native view already exists under viewId. Unity's
 * enable and disable callbacks show and hide the view, and destruction hides it and unregisters
 * the component from the observer.
 */
using UnityEngine;

namespace LightGameFramework.IMobileAds
{
    public class IMobileAdsInlineBaseAd : IMobileAdsBaseAd
    {
        [SerializeField]
        private bool autoShow = true;
        
        private void OnDestroy()
        {
            if (Application.isEditor)
            {
                // Editor 環境ではなにもしない
                return;
            }
            
            Hide();
            IMobileAdsObserver.SharedInstance.Remove(this);
        }

        public void Show()
        {
            if (Application.isEditor)
            {
                return;
            }

            IMobileSdkAdsUnityPlugin.setVisibility(viewId, true);
        }

        public void Hide()
        {
            if (Application.isEditor)
            {
                return;
            }

            IMobileSdkAdsUnityPlugin.setVisibility(viewId, false);
        }

        /// <summary>
        /// Unity runs this after the subclass Awake, so an ad created hidden there appears at once
        /// when autoShow is true.
        /// </summary>
        private void OnEnable()
        {
            if (autoShow)
            {
                Show();
            }
        }

        private void OnDisable()
        {
            Hide();
        }
    }
}
