/*
 * On Start, creates an Adfurikun bottom banner and an interstitial with both factory flags false,
 * logs the interstitial's events and shows it from its OnReadied handler.
 */
using UnityEngine;

namespace Miveno.Ads
{
	public class TestCaseAdfurikun : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
			AdDef bannerDef = new AdDef();
			AdDef intersDef = new AdDef();

			bannerDef.NetworkType = AdNetworks.Adfurikun;
			bannerDef.AdId1 = "YOUR_ADFURIKUN_BANNER_APP_ID";

			intersDef.NetworkType = AdNetworks.Adfurikun;
			intersDef.AdId1 = "YOUR_ADFURIKUN_INTERSTITIAL_APP_ID";

			IBannerAd banner = AdFactory.CreateBannerWithGravity(bannerDef, BannerSize.SIZE_320x50, AdPosition.Bottom);
			IInterstitialAd interstitial = AdFactory.CreateInterstitial(intersDef, false, false);

			interstitial.OnOpen += () => Debug.Log("OnOpened!");
			interstitial.OnClose += () => Debug.Log("OnClosed!");
			// The handlers go on before StartLoading because some implementations, such as
			// EmptyInterstitialAd, raise OnReadied inside that call.
			interstitial.OnReadied += () => { Debug.Log("OnReadied!"); interstitial.Show(); };

			interstitial.StartLoading(intersDef);

			banner.Show();
		}
	}
}
