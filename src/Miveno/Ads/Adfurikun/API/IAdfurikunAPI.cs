/*
 * Declares what an Adfurikun ad backend must offer: setup, pause handling, and adding, showing and
 * hiding banner, interstitial, custom-size and wall ads, mostly addressed afterwards by the int
 * index that registering or adding returns.
 */
using UnityEngine;

namespace Miveno.Ads.Adfurikun.API
{
	public interface IAdfurikunAPI
	{
		void Init(AdfurikunUtility.TestMode testMode);
		void OnPause(bool isPause);
		int RegisterBannerAd(AdfurikunBannerAd ad, AdfurikunUtility.TestMode testMode);
		int RegisterInterstitialAd(AdfurikunIntersAd ad, AdfurikunUtility.TestMode testMode);
		/// <summary>
		/// Returns success rather than an index, and ShowWallAd takes no index.
		/// </summary>
		bool TryRegisterWallAd(AdfurikunWallAd ad, AdfurikunUtility.TestMode testMode);
		void ShowBannerAd(int index);
		void HideBannerAd(int index);
		int AddCustomSizeAd(string appid, float x, float y, AdfurikunUtility.AdSize adsize, AdfurikunBannerAd.AndroidTransition transition, bool visible);
		int AddCustomSizeAdWithPixels(string appid, float x, float y,
		                       float width, float height,
		                       AdfurikunBannerAd.AndroidTransition transition, bool visible);
		/// <summary>
		/// Same parameters as AddCustomSizeAdWithPixels; only the name differs.
		/// </summary>
		int AddCustomSizeAd(string appid, float x, float y,
		                          float width, float height,
		                          AdfurikunBannerAd.AndroidTransition transition, bool visible);
		void ShowCustomSizeAd(int index);
		void HideCustomSizeAd(int index);
		void ShowIntersAd(int index);
		void CancelIntersAd();
		void ShowWallAd();
	}
}
