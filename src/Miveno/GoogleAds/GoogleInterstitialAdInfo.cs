/*
 * Serializable settings entry for one interstitial: a display name, the phone entry that supplies
 * the ad ID, and whether the controller replaces the ad after it closes.
 */
using UnityEngine;

namespace Miveno.GoogleAds
{
	[System.Serializable]
	public class GoogleInterstitialAdInfo : IAdIDProvider, INameProvider
	{
		public string name;
		public GoogleAdID phone;

		public bool cacheAutomatically = false;

		public string Name
		{
			get
			{
				return name;
			}
		}

		public string GetIDForCurrentDevice()
		{
			return phone.GetIDForCurrentDevice();
		}

	}
}
