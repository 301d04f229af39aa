/*
 * Requests the interstitial for index on enable, so it is created and begins loading before any
 * display asks for it.
 */
using UnityEngine;


namespace Miveno.GoogleAds
{
	public class GoogleAdsInterstitialAdCacher : MonoBehaviour
	{
		[SerializeField]
		int index;

		void OnEnable()
		{	
			GoogleAdsControllerInterstitial.GetInterstitialForIndex(index);
		}
	}
}
