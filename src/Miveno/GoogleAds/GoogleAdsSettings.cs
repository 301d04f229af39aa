using UnityEngine;

namespace Miveno.GoogleAds
{
	/// <summary>
	/// Contains the settings for Google ads inside Unity
	/// </summary>
	public class GoogleAdsSettings : UnityUtility.SingletonScriptableObject<GoogleAdsSettings>
	{

		/// <summary>
		/// Array positions are the indexes that components and controllers pass in.
		/// </summary>
		public GoogleBannerAdInfo[] googleAdsBannerAdIDs;
		public GoogleInterstitialAdInfo[] googleAdInterstitialAdIDs;

		public string[] googleAdsTestDeviceIDs;
	}
}
