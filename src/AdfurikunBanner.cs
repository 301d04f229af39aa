/*
 * Shows the Adfurikun banner at the configured index while this object is enabled, and hides it
 * when disabled.
 */
using UnityEngine;
using UnityUtility;
public class AdfurikunBanner : MonoBehaviour
{
	[SerializeField]
	private int index;

	private void OnEnable()
	{
		AdfurikunUtility.SharedInstance.showBannerAd(index);
	}

	private void OnDisable()
	{
		AdfurikunUtility.SharedInstance.hideBannerAd(index);
	}
}
