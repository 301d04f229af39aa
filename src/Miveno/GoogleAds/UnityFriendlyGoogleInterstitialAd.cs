/*
 * Wraps a Google Mobile Ads interstitial and starts its load in the constructor. It re-raises the
 * SDK's load, failure, open and close events through UnityThread.ExecuteNextUpdate rather than
 * inside the SDK callback. IsLoaded reads a flag that is set directly in the SDK's load callback.
 */
using GoogleMobileAds.Api;
using System;
using UnityUtility;

namespace Miveno.GoogleAds
{
    public class UnityFriendlyGoogleInterstitialAd
    {
        public event EventHandler<EventArgs> AdLoaded = delegate { };
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> AdOpened = delegate { };
        public event EventHandler<EventArgs> AdClosed = delegate { };

        private bool isLoaded;

        public InterstitialAd RawAd
        {
            get;
            private set;
        }

        public UnityFriendlyGoogleInterstitialAd(string adUnitId, AdRequest request)
        {
            UnityThread.Initialize();

            RawAd = new InterstitialAd(adUnitId);

            // The flag is set immediately in the SDK callback, so IsLoaded can return true before
            // the AdLoaded subscribers run on the next update.
            RawAd.AdLoaded += (sender, e) =>
            {
                isLoaded = true;
            };
            RawAd.AdLoaded += HandleAdLoaded;
            RawAd.AdFailedToLoad += HandleAdFailedToLoad;
            RawAd.AdOpened += HandleAdOpened;
            RawAd.AdClosed += HandleAdClosed;

            // Every handler is attached before loading begins, so no callback from this load is
            // missed.
            RawAd.LoadAd(request);
        }


        public bool IsLoaded()
        {
            return isLoaded;
        }


        public void Show()
        {
            RawAd.Show();
        }

        public void Destroy()
        {
            RawAd.Destroy();
        }


        private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            InvokeOnMainThread(AdFailedToLoad, args);
        }

        private void HandleAdLoaded(object sender, EventArgs args)
        {
            InvokeOnMainThread(AdLoaded, args);
        }

        private void HandleAdOpened(object sender, EventArgs args)
        {
            InvokeOnMainThread(AdOpened, args);
        }

        private void HandleAdClosed(object sender, EventArgs args)
        {
            InvokeOnMainThread(AdClosed, args);
        }

        private void InvokeOnMainThread<T>(EventHandler<T> e, T args) where T : EventArgs
        {
            // e is the event's delegate list as it was at the SDK callback, so handlers added
            // before the queued call runs are not invoked for that event.
            UnityThread.ExecuteNextUpdate(() => { e(this, args); });
        }
    }
}
