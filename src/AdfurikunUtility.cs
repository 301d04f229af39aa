/*
 * A single persistent component that routes every ad call to a platform API: the Android plugin on
 * Android and a dummy everywhere else. Awake registers all configured banner and interstitial ads
 * and the wall ad, and only then calls api.Init. Native callbacks arrive as methods that take a
 * string index. They are forwarded by SendMessage to the one GameObject that requested the ad, and
 * interstitial results also raise OnInterstitialMessage. Only one interstitial requester and one
 * wall requester are tracked at a time.
 */
using UnityEngine;
using System;
using Miveno.Ads.Adfurikun.API;
using UnityUtility;

public class AdfurikunUtility : SingletonMonoBehaviour<AdfurikunUtility>
{
	/// <summary>
	/// Starts with an empty handler, so raising it with no subscribers still works.
	/// </summary>
	public event System.Action<InterstitialMessage, int> OnInterstitialMessage = (a,b) => {};

	public TestMode testMode;
	public AdfurikunBannerAd[] bannerAd;
	public AdfurikunIntersAd[] intersAd;
	public AdfurikunWallAd wallAd;

	private GameObject intersSrcObject;
	private GameObject wallSrcObject;
	private IAdfurikunAPI api;

	public enum TestMode
	{
		TEST,
		PRODUCT
	}

	public enum InterstitialMessage
	{
		AdfurikunIntersAdClose,
		AdfurikunIntersAdCustomClose,
		AdfurikunIntersAdNotDisplayed,
	}


	public void Awake()
	{
		// Every platform other than Android, iOS included, gets the dummy API.
		this.api = Application.platform == RuntimePlatform.Android ? (IAdfurikunAPI)new AdfurikunPluginAndroid() : new AdfurikunPluginDummy();

		// Keeps the instance alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
		Init();
	}

	public void OnApplicationPause(bool pause)
	{
		api.OnPause(pause);
	}

	private void Init()
	{
		foreach (var ad in bannerAd) {
			this.RegisterBannerAd(ad, testMode);
		}

		foreach (var ad in intersAd) {
			this.RegisterInterstitialAd(ad, testMode);
		}

		// Either app id decides this; neither may be null, or Length throws here.
		if (wallAd.iPhoneAppID.Length > 0 || wallAd.androidAppID.Length > 0) {
			this.TryRegisterWallAd(wallAd, testMode);
		}

		api.Init(testMode);
	}


	public int RegisterBannerAd( AdfurikunBannerAd ad, TestMode testMode )
	{
		return api.RegisterBannerAd(ad, testMode);
	}


	public int RegisterInterstitialAd( AdfurikunIntersAd ad, TestMode testMode )
	{
		return api.RegisterInterstitialAd(ad, testMode);
	}


	public bool TryRegisterWallAd( AdfurikunWallAd ad, TestMode testMode )
	{
		return api.TryRegisterWallAd(ad, testMode);
	}

	public enum AdSize
	{
		BANNER,
		ICON,
	}

	public void hideBannerAd(int index)
	{
		api.HideBannerAd(index);
	}

	public void showBannerAd(int index)
	{
		api.ShowBannerAd(index);
	}

	#region IconController

	private static int currentIndexGuess = 0;

	private static int GetNextIndexGuess()
	{
		return currentIndexGuess++;
	}
		
	public int addCustomSizeAd(string appid, float x, float y, AdSize adsize, AdfurikunBannerAd.AndroidTransition transition, bool visible)
	{
		return api.AddCustomSizeAd(appid, x, y, adsize, transition, visible);
	}

	public int addCustomSizeAdWithPixels(string appid, float x, float y, float width, float height, AdfurikunBannerAd.AndroidTransition transition, bool visible)
	{
		// Converts pixels back to points. Example: with ratio 2, x 600 and width 480 become 300
		// and 240.
		float ratio = DeviceHelper.DevicePointToPixelRatio();
		x /= ratio;
		y /= ratio;
		width /= ratio;
		height /= ratio;
		return api.AddCustomSizeAd(appid, x, y, width, height, transition, visible);
	}

	public int addCustomSizeAd(string appid, float x, float y, float width, float height, AdfurikunBannerAd.AndroidTransition transition, bool visible)
	{
		return api.AddCustomSizeAd(appid, x, y, width, height, transition, visible);
	}

	public void hideCustomSizeAd(int index)
	{
		api.HideCustomSizeAd(index);
	}

	public void showCustomSizeAd(int index)
	{
		api.ShowCustomSizeAd(index);
	}

	#endregion

	#region IntersAd

	public void cancelIntersAd()
	{
		api.CancelIntersAd();
	}

	public void showIntersAd(GameObject intersSrcObject, int index)
	{
		// While an earlier requester is still pending, further calls are ignored and no ad is
		// shown.
		if (this.intersSrcObject == null) {
			this.intersSrcObject = intersSrcObject;
			api.ShowIntersAd(index);
		}
	}

	public void IntersAdClose(string str_index)
	{
		ForwardInterstitialMessage(InterstitialMessage.AdfurikunIntersAdClose, str_index);
	}
		
	public void IntersAdCustomClose(string str_index)
	{
		ForwardInterstitialMessage(InterstitialMessage.AdfurikunIntersAdCustomClose, str_index);
	}

	public void IntersAdError(string str_index)
	{
		ForwardInterstitialMessage(InterstitialMessage.AdfurikunIntersAdNotDisplayed, str_index);
	}

	public void IntersAdMaxEnd(string str_index)
	{
		// Error, max-end and skip all reach the requester and the event as the same NotDisplayed
		// message.
		ForwardInterstitialMessage(InterstitialMessage.AdfurikunIntersAdNotDisplayed, str_index);
	}

	public void IntersAdSkip(string str_index)
	{
		ForwardInterstitialMessage(InterstitialMessage.AdfurikunIntersAdNotDisplayed, str_index);
	}

	private void ForwardInterstitialMessage(InterstitialMessage msg, string str_index)
	{
		int index;
		// A non-numeric index drops the message: no SendMessage, no event, and the requester stays
		// set.
		if (int.TryParse(str_index, out index)) {
			if (this.intersSrcObject != null) {
				// The method name sent is the enum name with an int argument. Clearing the field
				// afterwards lets the next showIntersAd through, and the event fires whether or
				// not a requester exists.
				intersSrcObject.SendMessage(msg.ToString(), index);
				intersSrcObject = null;
			}
			OnInterstitialMessage(msg, index);
		}
	}

	#endregion

	#region WallAd
	
	public void showWallAd(GameObject wallSrcObject)
	{
		// Same single-requester guard as for interstitials. Only WallAdClose or WallAdError clears
		// it.
		if (this.wallSrcObject == null) {
			this.wallSrcObject = wallSrcObject;
			api.ShowWallAd();
		}
	}

	public void WallAdClose()
	{
		if (wallSrcObject != null) {
			// Must match the private handler name on AdfurikunWall, which is reached only through
			// SendMessage.
			wallSrcObject.SendMessage("AdfurikunWallAdClose");
			wallSrcObject = null;
		}
	}

	public void WallAdError()
	{
		if (wallSrcObject != null) {
			wallSrcObject.SendMessage("AdfurikunWallAdNotDisplayed");
			wallSrcObject = null;
		}
	}
		#endregion
}
