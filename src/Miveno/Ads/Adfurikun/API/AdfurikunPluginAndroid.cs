/*
 * Implements the Adfurikun API by calling static methods of the Java controller through Unity's
 * JNI bridge, with the current Unity activity passed as the first argument of each call. The
 * plugin class, UnityPlayer class and activity are looked up on first use and cached. Banner and
 * interstitial registrations are numbered by local counters, and show or hide requests for indexes
 * not yet handed out are dropped. Init initialises the SDK and reads the display density that
 * scales custom-size ads; before Init, density stays 1.
 */
using System;
using UnityEngine;
namespace Miveno.Ads.Adfurikun.API
{
	public class AdfurikunPluginAndroid : IAdfurikunAPI
	{
		private AndroidJavaClass _plugin;
		private AndroidJavaClass _player;
		private AndroidJavaObject _activity;

		AndroidJavaClass Plugin
		{
			get
			{
				if (_plugin == null)
				{ _plugin = new AndroidJavaClass("jp.tjkapp.adfurikunsdk.AdfurikunController"); }
				return _plugin;
			}
		}
		AndroidJavaClass Player
		{
			get
			{
				if (_player == null)
				{ _player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); }
				return _player;
			}
		}
		AndroidJavaObject Activity
		{
			get
			{
				if (_activity == null)
				{ _activity = Player.GetStatic<AndroidJavaObject>("currentActivity"); }
				return _activity;
			}
		}

		/// <summary>
		/// Outside Android the call is skipped. Otherwise the arguments shift right by one so the
		/// activity comes first, e.g. ("showBannerAd", 2) is sent as (activity, 2).
		/// </summary>
		void CallStatic(string name, params object[] args)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				var plusArgs = new object[args.Length + 1];
				Array.Copy(args, 0, plusArgs, 1, args.Length);
				plusArgs[0] = Activity;
				Plugin.CallStatic(name, plusArgs);
			}
		}

		public void OnPause(bool isPause)
		{
			CallStatic("onPause", isPause);
		}

		/// <summary>
		/// RegisterBannerAd returns the old value and then increments it, so banners get 0, 1, 2
		/// and any index at or above this count has not been issued.
		/// </summary>
		int bannerIndex = 0;
		int interstitialIndex = 0;
		/// <summary>
		/// Set by the first successful TryRegisterWallAd; later calls are refused.
		/// </summary>
		bool wallIsSet = false;

		/// <summary>
		/// Pixels per density-independent unit, read in Init; it stays 1 in the editor or when the
		/// window manager or display is null.
		/// </summary>
		float androidDensity = 1;
		public void Init(AdfurikunUtility.TestMode testMode)
		{
			if (Application.isEditor) { return; }
			if (Application.platform == RuntimePlatform.Android)
			{
				CallStatic("adfurikunInitialize", (int)testMode);

				AndroidJavaObject windowManager = Activity.Call<AndroidJavaObject>("getWindowManager");
				if (windowManager != null)
				{
					AndroidJavaObject display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
					if (display != null)
					{
						// getMetrics fills this object, and its density field is then read back.
						AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
						display.Call("getMetrics", metrics);
						androidDensity = metrics.Get<float>("density");
					}
				}
			}
		}

		public int RegisterBannerAd(AdfurikunBannerAd ad, AdfurikunUtility.TestMode testMode)
		{
			CallStatic("addBannerAd", ad.androidAppID, (int)ad.position, (int)ad.transition, ad.visible);
			return bannerIndex++;
		}

		/// <summary>
		/// Registers a new Interstitial Ad,
		/// and returns the index assigned to it.
		/// </summary>
		public int RegisterInterstitialAd(AdfurikunIntersAd ad, AdfurikunUtility.TestMode testMode)
		{
			CallStatic("addIntersAdSetting", ad.androidAppID, ad.frequency, ad.max, ad.intersadButtonName, ad.cancelButtonName, ad.customButtonName);
			return interstitialIndex++;

		}

		/// <summary>
		/// Registers a new Wall Ad,
		/// and returns whether it was registered.
		/// </summary>
		public bool TryRegisterWallAd(AdfurikunWallAd ad, AdfurikunUtility.TestMode testMode)
		{
			if (wallIsSet)
			{
				Debug.LogWarning("Adfurikun API does not support multiple wall ads!");
				return false;
			}
			wallIsSet = true;
			CallStatic("initializeWallAdSetting", ad.androidAppID, (int)ad.theme);
			return true;
		}

		public void HideBannerAd(int index)
		{
			if (index >= bannerIndex) { return; }
			CallStatic("hideBannerAd", index);
		}

		public void ShowBannerAd(int index)
		{
			if (index >= bannerIndex) { return; }
			if (Application.platform == RuntimePlatform.Android)
			{ CallStatic("showBannerAd", index); }
		}
		/// <summary>
		/// Custom-size indexes come from this static counter, which every instance shares, rather
		/// than from the Java side; the first custom-size ad gets 0, the next 1.
		/// </summary>
		private static int currentIndexGuess = 0;
		private static int GetNextIndexGuess()
		{
			return currentIndexGuess++;
		}

		public int AddCustomSizeAd(string appid, float x, float y, AdfurikunUtility.AdSize adsize, AdfurikunBannerAd.AndroidTransition transition, bool visible)
		{
			// Named sizes map to fixed sizes: BANNER to 320 by 50, ICON to 73 by 75. Any other
			// size registers nothing and returns -1.
			switch (adsize)
			{
				case AdfurikunUtility.AdSize.BANNER:
					return AddCustomSizeAd(appid, x, y, 320, 50, transition, visible);
				case AdfurikunUtility.AdSize.ICON:
					return AddCustomSizeAd(appid, x, y, 73, 75, transition, visible);
				default:
					return -1;
			}
		}

		public int AddCustomSizeAdWithPixels(string appid, float x, float y, float width, float height, AdfurikunBannerAd.AndroidTransition transition, bool visible)
		{
			// Pixel values are divided by the point-to-pixel ratio before the density scaling,
			// e.g. with a ratio of 2, a 640-pixel width becomes 320.
			float ratio = UnityUtility.DeviceHelper.DevicePointToPixelRatio();
			x /= ratio;
			y /= ratio;
			width /= ratio;
			height /= ratio;
			return AddCustomSizeAd(appid, x, y, width, height, transition, visible);
		}

		public int AddCustomSizeAd(string appid, float x, float y, float width, float height, AdfurikunBannerAd.AndroidTransition transition, bool visible)
		{
			// Every value is scaled by density, and width and height also get 0.5 added, e.g. a
			// height of 50 at density 1.5 is sent as 75.5.
			CallStatic("addCustomSizeAd", appid, x * androidDensity, y * androidDensity, width * androidDensity + 0.5f, height * androidDensity + 0.5f, (int)transition, visible);
			return GetNextIndexGuess();
		}

		public void HideCustomSizeAd(int index)
		{
			CallStatic("hideCustomSizeAd", index);
		}

		public void ShowCustomSizeAd(int index)
		{
			CallStatic("showCustomSizeAd", index);
		}

		public void CancelIntersAd()
		{
			CallStatic("cancelIntersAd");
		}

		public void ShowIntersAd(int index)
		{
			// Indexes not yet issued by RegisterInterstitialAd are ignored.
			if (index >= interstitialIndex) { return; }
			CallStatic("showIntersAd", index);
		}

		public void ShowWallAd()
		{
			CallStatic("showWallAd");
		}
	}
}
