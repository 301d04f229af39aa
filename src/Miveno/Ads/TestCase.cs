/*
 * On Start, builds Google Ads and Nend ad definitions and shows a 320x50 Google banner at the
 * bottom and a 300x100 Nend banner at the top. The Nend definition also fills AdId2.
 */
using GoogleMobileAds.Api;
using Miveno.GoogleAds;
using UnityEngine;

namespace Miveno.Ads
{
	public class TestCase : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
			AdDef google = new AdDef();
			AdDef nend = new AdDef();

			google.NetworkType = AdNetworks.GoogleAds;
			google.AdId1 = "YOUR_ADMOB_AD_UNIT_ID";

			nend.NetworkType = AdNetworks.Nend;
			nend.AdId1 = "YOUR_NEND_API_KEY";
			nend.AdId2 = "YOUR_NEND_SPOT_ID";
			IBannerAd googleBanner = AdFactory.CreateBannerWithGravity(google, BannerSize.SIZE_320x50, AdPosition.Bottom);
			IBannerAd nendBanner = AdFactory.CreateBannerWithGravity(nend, BannerSize.SIZE_300x100, AdPosition.Top);
			googleBanner.Show();
			nendBanner.Show();
		}
	}
}
