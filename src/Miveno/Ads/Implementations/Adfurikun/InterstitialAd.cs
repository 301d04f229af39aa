/*
 * Adapts the Adfurikun interstitial to IInterstitialAd. StartLoading registers the ad with
 * AdfurikunUtility once per app ID, reuses the index from a static map on later loads and reports
 * ready at once, so IsReady is always true. Show subscribes to the shared interstitial message
 * event, raises OnOpen and asks Adfurikun to display the ad. A close, custom close or
 * not-displayed message for this index unsubscribes and raises OnClose.
 */
using Miveno.GoogleAds;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityUtility;
namespace Miveno.Ads.Implementations.Adfurikun
{
	public class InterstitialAd : IInterstitialAd
	{
		public event Action OnClose = () => { };
		public event Action OnOpen = () => { };
		public event Action OnReadied = () => { };
		private int index;
		/// <summary>
		/// Keyed by iPhoneAppID, which StartLoading sets equal to the Android ID, so instances with
		/// the same AdId1 share one registered index.
		/// </summary>
		private static Dictionary<string, int> indexes;
		public InterstitialAd()
		{
		}
		private static int GetOrCreateIndexForAd(AdfurikunIntersAd ad)
		{
			if (indexes == null)
			{
				indexes = new Dictionary<string, int>();
			}

			string key = ad.iPhoneAppID;
			if (!indexes.ContainsKey(key))
			{
				indexes.Add(key, AdfurikunUtility.SharedInstance.RegisterInterstitialAd(ad, AdfurikunUtility.TestMode.PRODUCT));
			}

			return indexes[key];
		}

		~InterstitialAd()
		{
			AdfurikunUtility.SharedInstance.OnInterstitialMessage -= OnInterstitialMessage;
			if (index == -1) { return; }
		}
		public void StartLoading(AdDef def)
		{
			AdfurikunIntersAd ad = new AdfurikunIntersAd();
			ad.androidAppID = ad.iPhoneAppID = def.AdId1;
			ad.frequency = 1;

			index = GetOrCreateIndexForAd(ad);

			OnReadied();
		}
		public bool IsReady()
		{
			return true;
		}

		public void Show()
		{
			if (index == -1) { return; }
			// The event lives on a shared singleton, so a shown ad hears every message, filters by
			// index below and stops listening once closed; an ad that is dropped is not kept alive.
			AdfurikunUtility.SharedInstance.OnInterstitialMessage -= OnInterstitialMessage;
			// Removing the handler first keeps a repeated Show from adding it twice, which would
			// raise OnClose twice.
			AdfurikunUtility.SharedInstance.OnInterstitialMessage += OnInterstitialMessage;
			OnOpen();
			AdfurikunUtility.SharedInstance.showIntersAd(AdfurikunUtility.SharedInstance.gameObject, index);
		}

		private void OnInterstitialMessage(AdfurikunUtility.InterstitialMessage msg, int index)
		{
			if(index != this.index) { return; }
			switch(msg)
			{
				case AdfurikunUtility.InterstitialMessage.AdfurikunIntersAdClose:
				case AdfurikunUtility.InterstitialMessage.AdfurikunIntersAdCustomClose:
				case AdfurikunUtility.InterstitialMessage.AdfurikunIntersAdNotDisplayed:
					AdfurikunUtility.SharedInstance.OnInterstitialMessage -= OnInterstitialMessage;
					OnClose();
				break;
			}
		}
			
	}
}
