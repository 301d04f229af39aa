using Miveno.GoogleAds;
using System;
using UnityEngine;
using UnityUtility;
namespace Miveno.Ads.Implementations
{
	public class GoogleAdsInterstitial : IInterstitialAd
	{
		public event Action OnClose = () => { };
		public event Action OnOpen = () => { };
		public event Action OnReadied = () => { };

		private UnityFriendlyGoogleInterstitialAd ad;

		public GoogleAdsInterstitial()
		{
		}

		~GoogleAdsInterstitial()
		{
			if (ad != null)
			{
				// The native ad is released on the main thread, not on the finalizer's.
				UnityThread.ExecuteNextUpdate(ad.Destroy);
			}
		}

		public void StartLoading(AdDef def)
		{
			// Each call builds a new ad and destroys the one before. StartLoading must run before
			// IsReady or Show, since ad is null until then.
			if (ad != null)
				ad.Destroy();
			ad = new UnityFriendlyGoogleInterstitialAd(def.AdId1, GoogleAdsControllerCommon.CreateAdRequest());
			ad.AdClosed += (sender, e) => OnClose();
			ad.AdOpened += (sender, e) => OnOpen();
			ad.AdLoaded += (sender, e) => OnReadied();
			// A failed load raises OnClose, so listeners treat it like a dismissed ad.
			ad.AdFailedToLoad += (sender, e) => OnClose(); // error
		}

		public bool IsReady()
		{
			return ad.IsLoaded();
		}

		public void Show()
		{
			ad.Show();
		}

	}
}
