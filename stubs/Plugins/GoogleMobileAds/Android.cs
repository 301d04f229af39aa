// Stand-in for the Google Mobile Ads plug-in's Android clients: they log, every load succeeds, and the SDK's answers reach the listener on the next frame.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Android
{
	public class AndroidBannerClient : IGoogleMobileAdsBannerClient
	{
		readonly IAdListener listener;
		string adUnitId;

		public AndroidBannerClient(IAdListener listener) { this.listener = listener; }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Debug.Log("GoogleMobileAds: banner " + adUnitId + " " + adSize + " at " + position);
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, int x, int y)
		{
			this.adUnitId = adUnitId;
			Debug.Log("GoogleMobileAds: banner " + adUnitId + " " + adSize + " at " + x + "," + y);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("GoogleMobileAds: load banner " + adUnitId + " (test devices: " + string.Join(",", request.TestDevices) + ")");
			AndroidCallbacks.Later(listener.FireAdLoaded);
		}

		public void ShowBannerView() { Debug.Log("GoogleMobileAds: show banner " + adUnitId); }
		public void HideBannerView() { Debug.Log("GoogleMobileAds: hide banner " + adUnitId); }
		public void DestroyBannerView() { Debug.Log("GoogleMobileAds: destroy banner " + adUnitId); }
	}

	public class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		readonly IAdListener listener;
		string adUnitId;
		bool loaded;

		public AndroidInterstitialClient(IAdListener listener) { this.listener = listener; }

		public void CreateInterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			Debug.Log("GoogleMobileAds: load interstitial " + adUnitId + " (test devices: " + string.Join(",", request.TestDevices) + ")");
			AndroidCallbacks.Later(() => { loaded = true; listener.FireAdLoaded(); });
		}

		public void ShowInterstitial()
		{
			if (!loaded)
			{
				Debug.LogWarning("GoogleMobileAds: interstitial " + adUnitId + " not loaded yet");
				return;
			}
			loaded = false;
			Debug.Log("GoogleMobileAds: show interstitial " + adUnitId);
			// AdOpened and AdClosed are raised together on the next frame here, whereas with the
			// real SDK AdClosed comes only once the user dismisses the full-screen ad.
			AndroidCallbacks.Later(() => { listener.FireAdOpened(); listener.FireAdClosed(); });
		}

		public void DestroyInterstitial() { Debug.Log("GoogleMobileAds: destroy interstitial " + adUnitId); }
	}

	// Delivers the native side's callbacks on the main thread, one frame later.
	class AndroidCallbacks : MonoBehaviour
	{
		static AndroidCallbacks runner;
		readonly Queue<Action> queue = new Queue<Action>();

		public static void Later(Action action)
		{
			if (runner == null)
				runner = new GameObject("GoogleMobileAdsCallbacks").AddComponent<AndroidCallbacks>();
			runner.queue.Enqueue(action);
		}

		void Update()
		{
			for (int n = queue.Count; n > 0; n--)
				queue.Dequeue()();
		}
	}
}
