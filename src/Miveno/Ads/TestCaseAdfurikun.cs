using UnityEngine;

namespace Miveno.Ads
{
	public class TestCaseAdfurikun : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
			AdDef bannerAd = new AdDef();
			AdDef intersAd = new AdDef();

			bannerAd.NetworkType = AdNetworks.Adfurikun;
			bannerAd.AdId1 = "YOUR_ADFURIKUN_BANNER_APP_ID";

			intersAd.NetworkType = AdNetworks.Adfurikun;
			intersAd.AdId1 = "YOUR_ADFURIKUN_INTERSTITIAL_APP_ID";

			IBannerAd banner = AdFactory.CreateBannerWithGravity(bannerAd, BannerSize.SIZE_320x50, AdPosition.Bottom);
			// Both flags are false, so nothing shows until Show is called in OnReadied.
			IInterstitialAd iAd = AdFactory.CreateInterstital(intersAd, false, false);

			// Handlers are attached before StartLoading so a ready event raised during that call
			// is not missed.
			iAd.OnOpen += () => Debug.Log("OnOpened!");
			iAd.OnClose += () => Debug.Log("OnClosed!");
			iAd.OnReadied += () => { Debug.Log("OnReadied!"); iAd.Show(); };

			iAd.StartLoading(intersAd);

			banner.Show();
		}
	}
}
