/*
 * Caches one interstitial per settings index, creating it and starting its load on first request.
 * The controller subscribes to each ad's failure and close events. A failed ad is removed and
 * destroyed. A closed ad is destroyed and then either replaced by a new, loading ad, when its
 * settings entry has cacheAutomatically set, or removed. The cache index of a sender is found
 * again by a reference search over the cache.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityUtility;

namespace Miveno.GoogleAds
{
	public static class GoogleAdsControllerInterstitial
	{
		//keyvalue pair reresent the index of the interstitial ad and the instance
		static Dictionary<int, UnityFriendlyGoogleInterstitialAd> interstitialViews = new Dictionary<int, UnityFriendlyGoogleInterstitialAd>();

		public static UnityFriendlyGoogleInterstitialAd GetInterstitialForIndex(int index)
		{
			// A creation error, such as an index past the end of the settings array, is logged and
			// returns null without caching, so a later call retries. An empty ad ID instead yields
			// a null that is stored, so later calls get that null from the cache.
			if (!interstitialViews.ContainsKey(index))
			{
				UnityFriendlyGoogleInterstitialAd ad;
				try
				{
					ad = CreateInterstitialAd(index);
				}
				catch
				{
					Debug.LogError("There was an error creating interstitial view for index:" + index);
					return null;
				}
				interstitialViews.Add(index, ad);
			}

			return interstitialViews[index];
		}

		private static UnityFriendlyGoogleInterstitialAd CreateInterstitialAd(int index)
		{
			GoogleAdsSettings settings = GoogleAdsSettings.Instance;

			GoogleInterstitialAdInfo info = settings.googleAdInterstitialAdIDs[index];

			string adId = info.GetIDForCurrentDevice();

			if (string.IsNullOrEmpty(adId))
			{
				return null;
			}

			UnityFriendlyGoogleInterstitialAd objectToReturn = new UnityFriendlyGoogleInterstitialAd(adId, GoogleAdsControllerCommon.CreateAdRequest());

			objectToReturn.AdFailedToLoad += OnInterstitialFailed;
			objectToReturn.AdClosed += OnInterstitialFinished;

			return objectToReturn;
		}

		private static void OnInterstitialFailed(object sender, EventArgs args)
		{
			CleanupInterstitial(sender, false);
		}

		private static void OnInterstitialFinished(object sender, EventArgs args)
		{
			CleanupInterstitial(sender, true);
		}

		private static void CleanupInterstitial(object sender, bool checkReplace)
		{
			UnityFriendlyGoogleInterstitialAd ad = sender as UnityFriendlyGoogleInterstitialAd;

			// Only ads still held in the cache are replaced or removed; the sender is destroyed in
			// every case.
			if (interstitialViews.ContainsValue(ad))
			{
				int index = GetIndexOfInterstitialAd(ad);

				GoogleInterstitialAdInfo info = GoogleAdsSettings.Instance.googleAdInterstitialAdIDs[index];

				if (checkReplace && info.cacheAutomatically)
				{
					interstitialViews[index] = CreateInterstitialAd(index);
				}
				else
				{
					interstitialViews.Remove(index); //remove this interstitial immediately			
				}
			}

			ad.Destroy();
		}


		public static int GetIndexOfInterstitialAd(UnityFriendlyGoogleInterstitialAd interstitial)
		{
			foreach (int curIndex in interstitialViews.Keys)
			{
				if (ReferenceEquals(interstitialViews[curIndex], interstitial))
				{
					return curIndex;
				}
			}

			Debug.LogWarning("Asked to find an unregistered interstitial view!");
			return int.MinValue;
		}
	}
}
