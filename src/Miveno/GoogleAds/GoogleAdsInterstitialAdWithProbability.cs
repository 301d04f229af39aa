/*
 * Shows the interstitial only with probability chanceToDisplay and otherwise reports finished at
 * once.
 */
namespace Miveno.GoogleAds
{
	using UnityEngine;
	
	public class GoogleAdsInterstitialAdWithProbability : GoogleAdsInterstitialAd
	{
		[SerializeField] float chanceToDisplay = 1f;

		protected override bool ShouldShowAd()
		{	
			// Random.value can be exactly 0, so a chance of 0 needs this check to never show.
			if (chanceToDisplay == 0f)
			{
				return false;
			}
			
			return Random.value <= chanceToDisplay;
		}
	}
}
