/*
 * Binds the banner that GoogleAdsControllerBanner returns for adIndex to this component: it is
 * shown while the component is enabled and hidden when it is disabled.
 */
using UnityEngine;

namespace Miveno.GoogleAds
{
	public class GoogleAdsBannerAd : MonoBehaviour
	{
		[SerializeField] int adIndex;

		GoogleMobileAds.Api.BannerView view;

		bool isInit = false;

		void Awake()
		{
			view = GoogleAdsControllerBanner.GetBannerForIndex(adIndex);
		}

		void Start()
		{
			isInit = true;
			Show();
		}

		void OnEnable()
		{
			// On first activation OnEnable runs before Start, so the isInit check leaves the first
			// Show to Start.
			if (isInit)
			{
				Show();
			}
		}

		void OnDisable()
		{
			Hide();
		}


		private void Show()
		{
			if (view != null)
			{
				view.Show();
			}
		}

		private void Hide()
		{
			if (view != null)
			{
				view.Hide();
			}
		}
	}
}
