/*
 * A no-op Adfurikun API. Every call does nothing and returns 0 or true. The exceptions are showing
 * an interstitial or a wall ad, which report the close at once through AdfurikunUtility, so
 * listeners waiting for the close still proceed.
 */
using UnityEngine;
using UnityUtility;
namespace Miveno.Ads.Adfurikun.API
{
	public class AdfurikunPluginDummy : IAdfurikunAPI
	{
		public void Init(AdfurikunUtility.TestMode testMode) { }

		public void OnPause(bool isPause) { }

		public int RegisterBannerAd(AdfurikunBannerAd ad, AdfurikunUtility.TestMode testMode) { return 0; }

		public int RegisterInterstitialAd(AdfurikunIntersAd ad, AdfurikunUtility.TestMode testMode) { return 0; }

		/// <summary>
		/// Always succeeds, with no limit of one wall ad.
		/// </summary>
		public bool TryRegisterWallAd(AdfurikunWallAd ad, AdfurikunUtility.TestMode testMode) { return true; }

		public void ShowBannerAd(int index) { }

		public void HideBannerAd(int index) { }

		public int AddCustomSizeAd(string appid, float x, float y, AdfurikunUtility.AdSize adsize, AdfurikunBannerAd.AndroidTransition transition, bool visible) { return 0; }

		public int AddCustomSizeAdWithPixels(string appid, float x, float y, float width, float height, AdfurikunBannerAd.AndroidTransition transition, bool visible) { return 0; }

		public int AddCustomSizeAd(string appid, float x, float y, float width, float height, AdfurikunBannerAd.AndroidTransition transition, bool visible) { return 0; }

		public void ShowCustomSizeAd(int index) { }

		public void HideCustomSizeAd(int index) { }

		/// <summary>
		/// The index is passed as text, e.g. 3 becomes "3".
		/// </summary>
		public void ShowIntersAd(int index) { AdfurikunUtility.SharedInstance.IntersAdClose(string.Empty + index); }

		public void CancelIntersAd() { }

		public void ShowWallAd() { AdfurikunUtility.SharedInstance.WallAdClose(); }
	}
}
