/*
 * Shows the cached interstitial for adIndex each time the component is enabled and reports the
 * outcome through two events. If no ad is available or ShouldShowAd declines, only
 * OnInterstitialFinished fires. A loaded ad is shown at once; otherwise it is shown when its load
 * completes, unless skipIfNotLoaded ends the wait early. Both events are raised one frame after
 * their cause via a coroutine, and the ad's event subscriptions are dropped on disable.
 */
namespace Miveno.GoogleAds
{
	using GoogleMobileAds.Api;
	using System.Collections;
	using UnityEngine;

	public class GoogleAdsInterstitialAd : MonoBehaviour
	{
		/// <summary>
		/// Starting with empty delegates lets the events be raised without a null check.
		/// </summary>
		public event System.EventHandler<System.EventArgs> OnInterstitialFinished = delegate { };
		public event System.EventHandler<System.EventArgs> OnInterstitialDidShow = delegate { };

		[SerializeField] int adIndex;
		[SerializeField] bool skipIfNotLoaded;

		UnityFriendlyGoogleInterstitialAd interstitial;

		protected virtual bool ShouldShowAd()
		{
			//override for child script to determine whether to show this or instantly skip (fire finished)
			return true;
		}

		void OnEnable()
		{
			interstitial = GoogleAdsControllerInterstitial.GetInterstitialForIndex(adIndex);

			if (interstitial == null)
			{
				Debug.Log("Error retrieving Interstitial");
				InvokeOnFinished();
				return;
			}

			if (!ShouldShowAd())
			{
				Debug.Log("Told to skip Interstitial by child class");
				InvokeOnFinished();
				return;
			}

			// A loaded ad is shown and still falls through to RegisterEvents, so its later close
			// raises OnInterstitialFinished.
			if (interstitial.IsLoaded())
			{
				ShowAndInvokeOnShow();
			}
			else if (skipIfNotLoaded)
			{
				Debug.Log("Interstitial not ready and settings say don't wait");
				UnregisterEvents();
				InvokeOnFinished();
				return;
			}

			// An ad that is not loaded yet is shown from HandleAdLoaded, or the wait ends through
			// HandleAdFailedToLoad.
			RegisterEvents();
		}

		void OnDisable()
		{
			UnregisterEvents();
			interstitial = null;
		}

		private void RegisterEvents()
		{
			if (interstitial == null) { return; }

			interstitial.AdLoaded += HandleAdLoaded;
			interstitial.AdFailedToLoad += HandleAdFailedToLoad;
			interstitial.AdClosed += HandleAdClosed;
		}

		private void UnregisterEvents()
		{
			if (interstitial == null) { return; }

			interstitial.AdLoaded -= HandleAdLoaded;
			interstitial.AdFailedToLoad -= HandleAdFailedToLoad;
			interstitial.AdClosed -= HandleAdClosed;
		}

		void HandleAdLoaded(object sender, System.EventArgs args)
		{
			ShowAndInvokeOnShow();
		}

		void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			InvokeOnFinished();
		}

		void HandleAdClosed(object sender, System.EventArgs args)
		{
			InvokeOnFinished();
		}

		private void ShowAndInvokeOnShow()
		{
			WaitAFrame(() =>
				{
					interstitial.Show();
					OnInterstitialDidShow(this, System.EventArgs.Empty);
				});
		}

		private void InvokeOnFinished()
		{
			WaitAFrame(() =>
				{
					OnInterstitialFinished(this, System.EventArgs.Empty);
				});
		}

		private void WaitAFrame(System.Action onFinish)
		{
			StartCoroutine(CR_WaitAFrame(onFinish));
		}

		private IEnumerator CR_WaitAFrame(System.Action onFinish)
		{
			yield return null;

			if (onFinish != null)
			{
				onFinish();
			}
		}
	}
}
