/*
 * Creates a banner at fixed x, y coordinates from the ad definition AdSettings gives for adName,
 * and shows it at Start when showAutomatically is set.
 */
using Miveno.Ads;
using UnityEngine;
using UnityUtility;
public class AdBannerWithCoords : MonoBehaviour
{
	[SerializeField]
	private string adName;
	public BannerSize size;
	public float x, y;

	public bool showAutomatically = true;

	public IBannerAd Banner { get; private set; }

	// Use this for initialization
	void Start()
	{
		Banner = AdFactory.CreateBannerWithCoords(AdSettings.SharedInstance.GetAdDef(adName), size, x, y);
		if (showAutomatically)
		{
			Banner.Show();
		}
		
	}
}
