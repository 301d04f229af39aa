/*
 * Builds a banner at a screen position from AdSettings' definition for adName, then shows it on
 * enable and hides it on disable while automateDisplay is set.
 */
using Miveno.Ads;
using UnityEngine;
using UnityUtility;
public class AdBannerWithGravity : MonoBehaviour
{
	[SerializeField]
	private string adName;
	[SerializeField]
	private BannerSize size;
	[SerializeField]
	private AdPosition position = AdPosition.Bottom;

	[SerializeField]
	private bool automateDisplay = true;

	public IBannerAd Ad { get; private set; }

	// Use this for initialization
	void Awake()
	{
		// Awake runs before the first OnEnable, so Ad exists when it is first shown.
		Ad = AdFactory.CreateBannerWithGravity(AdSettings.SharedInstance.GetAdDef(adName), size, position);
	}

	private void OnEnable()
	{
		if (automateDisplay)
		{
			Ad.Show();
		}
	}

	private void OnDisable()
	{
		if (automateDisplay)
		{
			Ad.Hide();
		}
	}
}
