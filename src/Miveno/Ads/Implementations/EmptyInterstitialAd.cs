/*
 * An interstitial that shows nothing: loading reports ready at once, and Show raises OnOpen then
 * OnClose immediately, so callers waiting on either event carry on.
 */
using Miveno.GoogleAds;
using System;
using UnityEngine;
using UnityUtility;
namespace Miveno.Ads.Implementations
{
	public class EmptyInterstitialAd : IInterstitialAd
	{
		public event Action OnClose = () => { };
		public event Action OnOpen = () => { };
		public event Action OnReadied = () => { };
		public EmptyInterstitialAd()
		{
		}

		public void StartLoading(AdDef def)
		{
			OnReadied();
		}
		public bool IsReady()
		{
			return true;
		}

		public void Show()
		{
			OnOpen();
			OnClose();

		}
			
	}
}
