/*
 * Creates a new interstitial from AdSettings' definition for adName each time the object is
 * enabled, passing automateDisplay as both flags, and drops it on disable.
 */
using Miveno.Ads;
using UnityEngine;
using UnityUtility;
public class AdInterstitial : MonoBehaviour
{
	[SerializeField]
	private string adName;
	[SerializeField]
	private bool automateDisplay = true;


	public IInterstitialAd Ad { get; private set; }

	private void OnEnable()
	{
		Ad = AdFactory.CreateInterstitial(AdSettings.SharedInstance.GetAdDef(adName), automateDisplay, automateDisplay);
	}
	private void OnDisable()
	{
		Ad = null;
	}
}
