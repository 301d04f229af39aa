// Stand-in for the Google Mobile Ads plug-in's API (GoogleMobileAds.Api and .Common): banners and interstitials over a platform client.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Common
{
	public interface IAdListener
	{
		void FireAdLoaded();
		void FireAdFailedToLoad(string message);
		void FireAdOpened();
		void FireAdClosed();
	}

	public interface IGoogleMobileAdsBannerClient
	{
		void CreateBannerView(string adUnitId, Api.AdSize adSize, Api.AdPosition position);
		void CreateBannerView(string adUnitId, Api.AdSize adSize, int x, int y);
		void LoadAd(Api.AdRequest request);
		void ShowBannerView();
		void HideBannerView();
		void DestroyBannerView();
	}

	public interface IGoogleMobileAdsInterstitialClient
	{
		void CreateInterstitialAd(string adUnitId);
		void LoadAd(Api.AdRequest request);
		void ShowInterstitial();
		void DestroyInterstitial();
	}
}

namespace GoogleMobileAds.Api
{
	// Android gravity values, as Miveno.Ads.AdPosition
	public enum AdPosition
	{
		Top = 49,
		Bottom = 81
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50), MediumRectangle = new AdSize(300, 250),
			IABBanner = new AdSize(468, 60), Leaderboard = new AdSize(728, 90), SmartBanner = new AdSize(-1, -2);

		public AdSize(int width, int height) { Width = width; Height = height; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public override string ToString() { return this == SmartBanner ? "SmartBanner" : Width + "x" + Height; }
	}

	public class AdRequest
	{
		public List<string> TestDevices { get; private set; }

		public class Builder
		{
			readonly List<string> testDevices = new List<string>();
			public Builder AddTestDevice(string deviceId) { testDevices.Add(deviceId); return this; }
			public AdRequest Build() { return new AdRequest { TestDevices = new List<string>(testDevices) }; }
		}
	}

	// The events both ad kinds raise when their client calls the listener.
	public abstract class AdEvents : IAdListener
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		void Raise(EventHandler<EventArgs> handler) { if (handler != null) handler(this, EventArgs.Empty); }
		void IAdListener.FireAdLoaded() { Raise(AdLoaded); }
		void IAdListener.FireAdOpened() { Raise(AdOpened); }
		void IAdListener.FireAdClosed() { Raise(AdClosed); }
		void IAdListener.FireAdFailedToLoad(string message)
		{
			if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = message });
		}
	}

	public class BannerView : AdEvents
	{
		readonly IGoogleMobileAdsBannerClient client;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsBannerClient(this);
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public BannerView(string adUnitId, AdSize adSize, int x, int y)
		{
			client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsBannerClient(this);
			client.CreateBannerView(adUnitId, adSize, x, y);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
		public void Destroy() { client.DestroyBannerView(); }
	}

	public class InterstitialAd : AdEvents
	{
		readonly IGoogleMobileAdsInterstitialClient client;

		public InterstitialAd(string adUnitId)
		{
			client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsInterstitialClient(this);
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowInterstitial(); }
		public void Destroy() { client.DestroyInterstitial(); }
	}
}
