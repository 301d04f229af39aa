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
				ad.Destroy();
			}
		}

		public void StartLoading(AdDef def)
		{
			// Each call builds a new ad. StartLoading must run before IsReady or Show, since ad is
			// null until then.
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
