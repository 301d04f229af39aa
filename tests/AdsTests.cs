/*
 * Tests for the ad code, run against a simulated engine. Each test calls World.New, sometimes with
 * a player platform name, to start fresh. It then builds components by type name with name and
 * value field pairs, or calls AdFactory directly. Checks are made on the log text captured by
 * World.Log and World.Run. Which network serves a named ad comes from AdSettings rows chosen by
 * platform and UI language. When no row or size applies, EmptyBannerAd or EmptyInterstitialAd
 * stands in for the ad.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Common;
using Miveno.Ads;
using Miveno.Ads.Implementations;
using Miveno.GoogleAds;
using UnityEngine;
using Xunit;

/// <summary>An object that asks for an Adfurikun interstitial and notes the results sent back to it.</summary>
public class AdfurikunAsker : MonoBehaviour
{
	/// <summary>
	/// Each result message appends one entry, so a test can check both which method was reached and
	/// that it was reached only once.
	/// </summary>
	public readonly List<string> got = new List<string>();
	/// <summary>
	/// These private methods are never called from C# here; AdfurikunUtility reaches them by
	/// message name, so renaming them breaks AdfurikunAdsRegisteredPlacedAndAnswered.
	/// </summary>
	void AdfurikunIntersAdClose(int index) { got.Add("close " + index); }
	void AdfurikunIntersAdCustomClose(int index) { got.Add("custom " + index); }
	void AdfurikunIntersAdNotDisplayed(int index) { got.Add("not displayed " + index); }
}

public class AdsTests
{
	/// <summary>
	/// Returns the log written while the component is built from its type and field pairs, followed
	/// by the log of one more frame, so output from work that waits for the first frame is included
	/// too.
	/// </summary>
	static string Build(string type, params string[] fields)
	{
		return World.Log(() => ComponentScene.Build(type, Out.Fields(fields))) + World.Run("frames 1");
	}

	[Fact]
	public void BannerUsesTheRowForPlatformAndLanguage()
	{
		// CurrentUICulture picks the settings row and is shared by the whole process, so it is
		// restored in finally even when an assertion fails.
		var culture = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
			World.New();
			var log = Build("AdBannerWithGravity", "adName", "Banner");
			// With a Japanese UI culture the Banner row yields a NendPlugin banner, while
			// BannersAndInterstitialsOfEachNetwork gets a GoogleMobileAds banner for the same name
			// under the default culture.
			Assert.Contains(":test-nend-api-key-0001:100001:true:0:40:0:0:0:0)", log);
			Assert.Contains("NendPlugin._ShowBanner(NendListener", log);
			// No GoogleMobileAds show call proves the Japanese row replaces the other network
			// rather than adding to it.
			Assert.DoesNotContain("show banner", log);
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void NoRowForAnotherPlatform()
	{
		World.New("IPhonePlayer");
		// There are no IPhonePlayer rows, so a lookup by name gives null and a list lookup gives
		// an empty result instead of throwing.
		Assert.Null(AdSettings.SharedInstance.GetCase("Banner"));
		Assert.Empty(AdSettings.SharedInstance.GetCases("NoSuchAd"));
		// A banner without a row must fall back to EmptyBannerAd instead of failing during build.
		Assert.DoesNotContain("Exception", Build("AdBannerWithCoords", "adName", "Banner"));
		Assert.IsType<EmptyBannerAd>(EngineHost.Find("AdBannerWithCoords").GetComponent<AdBannerWithCoords>().Banner);
	}

	[Fact]
	public void CsvReaderQuotingAndErrors()
	{
		World.New();
		// Trace: a quoted field keeps its comma and newline; the blank line adds no row; a doubled
		// quote becomes one quote; a trailing comma adds an empty field; a lone comma gives two
		// empty fields; a quoted pair of quotes is an empty field; the last line counts without a
		// final newline.
		var rows = CSVHelper.ReadAllValuesFromString("a,\"b,c\nd\",e\n\nx\"\"y,\n,\n\"q\"\"r\",\"\"\nlast");
		Assert.Equal(new[] { new[] { "a", "b,c\nd", "e" }, new[] { "x\"y", "" }, new[] { "", "" }, new[] { "q\"r", "" }, new[] { "last" } }, rows);
		// A quote inside an unquoted field, and text after a closing quote, each throw
		// InvalidOperationException.
		Assert.Throws<InvalidOperationException>(() => CSVHelper.ReadAllValuesFromString("ab\"c\""));
		Assert.Throws<InvalidOperationException>(() => CSVHelper.ReadAllValuesFromString("\"a\"b,c"));
	}

	[Fact]
	public void BannersAndInterstitialsOfEachNetwork()
	{
		World.New();
		GameObject google = null;
		// The build log alone holds both the create call and the show call, so this banner is
		// shown during the build without waiting for a frame.
		var log = World.Log(() => google = ComponentScene.Build("AdBannerWithGravity", Out.Fields("adName", "Banner")));
		Assert.Contains("GoogleMobileAds: banner ca-app-pub-0000000000000000/1000000001 320x50 at Bottom", log);
		Assert.Contains("GoogleMobileAds: show banner ca-app-pub-0000000000000000/1000000001", log);
		// Deactivating the object hides the banner.
		Assert.Contains("GoogleMobileAds: hide banner ca-app-pub-0000000000000000/1000000001", World.Log(() => google.SetActive(false)));
		log = Build("AdBannerWithCoords", "adName", "Banner", "x", "10", "y", "20");
		Assert.Contains("320x50 at 10,20", log);
		Assert.Contains("GoogleMobileAds: show banner", log);
		Assert.Contains("GoogleMobileAds: show interstitial ca-app-pub-0000000000000000/2000000001", Build("AdInterstitial", "adName", "Interstitial") + World.Run("frames 3"));
		log = Build("AdBannerWithGravity", "adName", "BannerAdfurikun");
		Assert.Contains("AdfurikunController.addBannerAd(android.app.Activity, test-adfurikun-banner-0001, 1, 0, False)", log);
		Assert.Contains("AdfurikunController.showBannerAd(android.app.Activity, 0)", log);
		GameObject nend = null;
		log = World.Log(() => nend = ComponentScene.Build("AdBannerWithGravity", Out.Fields("adName", "BannerNend")));
		Assert.Contains(":test-nend-api-key-0002:100002:true:0:40:0:0:0:0)", log);
		Assert.Contains("NendPlugin._ShowBanner(NendListener", log);
		Assert.Contains("NendPlugin._HideBanner(NendListener", World.Log(() => nend.SetActive(false)));
		GameObject none = null;
		// NoAd has no row, so no show call may appear in any letter case and the component holds
		// an EmptyBannerAd.
		Assert.DoesNotContain("show", World.Log(() => none = ComponentScene.Build("AdBannerWithGravity", Out.Fields("adName", "NoAd"))), StringComparison.OrdinalIgnoreCase);
		Assert.IsType<EmptyBannerAd>(none.GetComponent<AdBannerWithGravity>().Ad);
	}

	[Fact]
	public void AdFactoryPerNetwork()
	{
		World.New();
		// Builds an AdDef from a network and both ids, so each call below varies only those
		// fields.
		Func<AdNetworks, string, string, AdDef> def = (n, id1, id2) => new AdDef { NetworkType = n, AdId1 = id1, AdId2 = id2 };
		var placed = World.Log(() =>
		{
			AdFactory.CreateBannerWithCoords(def(AdNetworks.Nend, "k", "s"), BannerSize.SIZE_320x50, 12, 40).Show();
			AdFactory.CreateBannerWithCoords(def(AdNetworks.Adfurikun, "a", ""), BannerSize.SIZE_320x50, 12, 40).Show();
		});
		// Both banners get the coordinates 12, 40; the NendPlugin call carries them as given,
		// while the Adfurikun call receives a custom size and position worked out from them.
		Assert.Contains(":k:s:true:0:3:12:40:0:0)", placed);
		Assert.Contains("NendPlugin._ShowBanner(NendListener", placed);
		Assert.Contains("addCustomSizeAd(android.app.Activity, a, 24.449999, 81.5, 652.5, 102.37499, 0, False)", placed);
		Assert.Contains("showCustomSizeAd(android.app.Activity, 0)", placed);
		// AdNetworks.None gives an EmptyBannerAd.
		Assert.IsType<EmptyBannerAd>(AdFactory.CreateBannerWithCoords(def(AdNetworks.None, "", ""), BannerSize.SIZE_320x50, 0, 0));
		var opened = new List<string>();
		// A Nend interstitial created this way comes back as an EmptyInterstitialAd, and
		// StartLoading raises OnOpen and then OnClose inside the call, with no frame run, so code
		// waiting for the close still goes on.
		var inters = AdFactory.CreateInterstitial(def(AdNetworks.Nend, "k", "s"), true);
		inters.OnOpen += () => opened.Add("open");
		inters.OnClose += () => opened.Add("close");
		inters.StartLoading(def(AdNetworks.Nend, "k", "s"));
		Assert.IsType<EmptyInterstitialAd>(inters);
		Assert.Equal(new[] { "open", "close" }, opened);
		var log = World.Log(() =>
		{
			AdFactory.CreateBannerWithGravity(def(AdNetworks.Nend, "k", ""), BannerSize.SIZE_320x50, AdPosition.Top).Show();
			AdFactory.CreateBannerWithGravity(def(AdNetworks.Nend, "k", "s"), BannerSize.SMART_BANNER, AdPosition.Top).Show();
			AdFactory.CreateBannerWithGravity(def(AdNetworks.Nend, "k", "s"), BannerSize.SIZE_300x250, AdPosition.Top).Show();
			AdFactory.CreateBannerWithGravity(def(AdNetworks.GoogleAds, "g", ""), BannerSize.SIZE_320x100, AdPosition.Top).Show();
			AdFactory.CreateBannerWithGravity(def(AdNetworks.Adfurikun, "a", ""), BannerSize.SIZE_468x60, AdPosition.Top).Show();
			AdFactory.CreateBannerWithGravity(def(AdNetworks.Adfurikun, "a", ""), BannerSize.SIZE_320x50, AdPosition.Top).Show();
			AdFactory.CreateBannerWithGravity(def(AdNetworks.Adfurikun, "a", ""), BannerSize.SIZE_320x50, AdPosition.Top).Hide();
		});
		// The Nend call with an empty AdId2 only warns. Of the two Nend calls with both ids, one
		// size is refused with a warning, so exactly one banner is created and shown.
		Assert.Contains("[Warning] Ad defs not correctly set for nend! AdId1:k AdId2:", log);
		Assert.Contains("[Warning] Size not supported for nend", log);
		Assert.Equal(1, Out.Count(log, "_TryCreateBanner("));
		Assert.Contains(":k:s:true:3:34:0:0:0:0)", log);
		Assert.Equal(1, Out.Count(log, "_ShowBanner("));
		// SIZE_320x100 is refused for GoogleAds, and no banner with id g is made.
		Assert.Contains("[Warning] Size not supported on googleads", log);
		Assert.DoesNotContain("GoogleMobileAds: banner g ", log);
		Assert.Contains("[Warning] Adfurikun does not support size:SIZE_468x60", log);
		// Three Adfurikun 320x50 banners with id a register a single ad; the later ones reuse it,
		// and Hide on the last one hides that shared ad.
		Assert.Equal(1, Out.Count(log, "addBannerAd(android.app.Activity, a, 0, 0, False)"));
		Assert.Contains("showBannerAd(android.app.Activity, 0)", log);
		Assert.Contains("hideBannerAd(android.app.Activity, 0)", log);
		// StartLoading on this GoogleMobileAds interstitial logs a destroy for id gi, which is
		// checked in the log of that call alone.
		var google = AdFactory.CreateInterstitial(def(AdNetworks.GoogleAds, "gi", ""), false, true);
		Assert.Contains("GoogleMobileAds: destroy interstitial gi", World.Log(() => google.StartLoading(def(AdNetworks.GoogleAds, "gi", ""))));
		// kept stays referenced while the two banners below are dropped at once, so only those two
		// can be collected.
		var kept = AdFactory.CreateBannerWithGravity(def(AdNetworks.Adfurikun, "shared", ""), BannerSize.SIZE_320x50, AdPosition.Bottom);
		World.Log(() =>
		{
			AdFactory.CreateBannerWithGravity(def(AdNetworks.Adfurikun, "shared", ""), BannerSize.SIZE_320x50, AdPosition.Bottom);
			AdFactory.CreateBannerWithGravity(def(AdNetworks.GoogleAds, "dropped", ""), BannerSize.SIZE_320x50, AdPosition.Bottom);
		});
		// A finalizer run must not destroy the GoogleMobileAds banner by itself; the destroy is
		// logged only during the next frame.
		var collected = World.Log(() => { GC.Collect(); GC.WaitForPendingFinalizers(); });
		Assert.DoesNotContain("destroy banner dropped", collected);
		var next = World.Run("frames 1");
		Assert.Contains("GoogleMobileAds: destroy banner dropped", next);
		// The collected Adfurikun banner shares the id shared with kept, so its collection must
		// not hide that ad.
		Assert.DoesNotContain("hideBannerAd", collected + next);
		// Keeps kept reachable until here; without it the runtime may collect it before
		// GC.Collect, and the hide check would prove nothing.
		GC.KeepAlive(kept);
	}

	[Fact]
	public void GoogleAdsBySettingsIndex()
	{
		World.New();
		GameObject banner = null;
		// adIndex picks the GoogleMobileAds entry by its position in the settings.
		var log = World.Log(() => banner = ComponentScene.Build("GoogleAdsBannerAd", Out.Fields("adIndex", "1"))) + World.Run("frames 1");
		Assert.Contains("GoogleMobileAds: banner ca-app-pub-0000000000000000/3000000003 SmartBanner at Top", log);
		// The banner is shown once, although both the build and the following frame run.
		Assert.Equal(1, Out.Count(log, "GoogleMobileAds: show banner ca-app-pub-0000000000000000/3000000003"));
		Assert.Contains("hide banner ca-app-pub-0000000000000000/3000000003", World.Log(() => banner.SetActive(false)));
		Assert.Contains("show banner ca-app-pub-0000000000000000/3000000003", World.Log(() => banner.SetActive(true)));
		var second = Build("GoogleAdsBannerAd", "adIndex", "1");
		// A second component with the same index creates no new banner, so banners are kept per
		// index.
		Assert.DoesNotContain("GoogleMobileAds: banner", second);
		GameObject go = null;
		log = World.Log(() => go = ComponentScene.Build("GoogleAdsInterstitialAd", Out.Fields("adIndex", "0")));
		int finished = 0, shown = 0;
		var ad = go.GetComponent<GoogleAdsInterstitialAd>();
		ad.OnInterstitialFinished += (s, e) => finished++;
		ad.OnInterstitialDidShow += (s, e) => shown++;
		// The handlers are attached only after the build, which works because the show happens in
		// later frames; otherwise shown would stay 0.
		log += World.Run("frames 10");
		Assert.Equal(new[] { 1, 1 }, new[] { shown, finished });
		Assert.Contains("GoogleMobileAds: show interstitial ca-app-pub-0000000000000000/4000000001", log);
		// Two loads are logged: one for showing and one more after the show, which leaves a loaded
		// interstitial for index 0.
		Assert.Equal(2, Out.Count(log, "GoogleMobileAds: load interstitial ca-app-pub-0000000000000000/4000000001"));
		Assert.True(GoogleAdsControllerInterstitial.GetInterstitialForIndex(0).IsLoaded());
	}

	/// <summary>
	/// Builds an interstitial component, counts OnInterstitialFinished over two frames and returns
	/// the count; InterstitialCachingAndFailure expects every path, skips and errors included, to
	/// finish exactly once.
	/// </summary>
	static int Finished(string type, params string[] fields)
	{
		int finished = 0;
		var go = ComponentScene.Build(type, Out.Fields(fields));
		go.GetComponent<GoogleAdsInterstitialAd>().OnInterstitialFinished += (s, e) => finished++;
		World.Run("frames 2");
		return finished;
	}

	[Fact]
	public void InterstitialCachingAndFailure()
	{
		World.New();
		// With skipIfNotLoaded, the component finishes at once when the ad is not yet loaded.
		var log = World.Log(() => Assert.Equal(1, Finished("GoogleAdsInterstitialAd", "adIndex", "0", "skipIfNotLoaded", "true")));
		Assert.Contains("Interstitial not ready and settings say don't wait", log);
		// Index 5 has no settings entry, so an error is logged and the component still finishes.
		log = World.Log(() => Assert.Equal(1, Finished("GoogleAdsInterstitialAd", "adIndex", "5")));
		Assert.Contains("[Error] There was an error creating interstitial view for index:5", log);
		// chanceToDisplay 0 makes the probability subclass skip, so nothing is shown.
		log = World.Log(() => Assert.Equal(1, Finished("GoogleAdsInterstitialAdWithProbability", "adIndex", "1", "chanceToDisplay", "0")));
		Assert.Contains("Told to skip Interstitial by child class", log);
		Assert.DoesNotContain("show interstitial", log);
		// Index 0 is loaded by now, from the earlier Finished calls.
		var loaded = GoogleAdsControllerInterstitial.GetInterstitialForIndex(0);
		Assert.True(loaded.IsLoaded());
		// A failed load destroys the cached interstitial without loading a replacement in the next
		// frame, and the next lookup builds a new one.
		log = World.Log(() => ((IAdListener)loaded.RawAd).FireAdFailedToLoad("no fill")) + World.Run("frames 1");
		Assert.Contains("destroy interstitial ca-app-pub-0000000000000000/4000000001", log);
		Assert.DoesNotContain("load interstitial", log);
		Assert.NotSame(loaded, GoogleAdsControllerInterstitial.GetInterstitialForIndex(0));
		var other = GoogleAdsControllerInterstitial.GetInterstitialForIndex(1);
		World.Run("frames 2");
		// After a show, the used interstitial is destroyed with no reload; the reload happens only
		// when the index is asked for again, inside the log of that lookup.
		log = World.Log(other.Show) + World.Run("frames 3");
		Assert.Contains("destroy interstitial ca-app-pub-0000000000000000/4000000002", log);
		Assert.DoesNotContain("load interstitial", log);
		Assert.Contains("load interstitial ca-app-pub-0000000000000000/4000000002", World.Log(() => Assert.NotSame(other, GoogleAdsControllerInterstitial.GetInterstitialForIndex(1))));
	}

	[Fact]
	public void AdfurikunAdsRegisteredPlacedAndAnswered()
	{
		World.New();
		// bannerAd takes a JSON array of banner entries; both the registration and
		// adfurikunInitialize appear in the build log.
		var log = Build("AdfurikunUtility", "bannerAd", "[{\"androidAppID\":\"banner-1\",\"position\":\"BOTTOM\",\"visible\":true}]");
		Assert.Contains("AdfurikunController.addBannerAd(android.app.Activity, banner-1, 1, 0, True)", log);
		Assert.Contains("AdfurikunController.adfurikunInitialize(android.app.Activity, 0)", log);
		Assert.Contains("AdfurikunController.showBannerAd(android.app.Activity, 0)", Build("AdfurikunBanner"));
		log = Build("AdfurikunIconWithGravity", "adfurikunIconIDAndroid", "icon-1", "position", "TopRight");
		Assert.Contains("AdfurikunController.addCustomSizeAd(android.app.Activity, icon-1, 477, 0, 163.5, 149.23749, 0, True)", log);
		var asker = new GameObject("Asker").AddComponent<AdfurikunAsker>();
		// showIntersAd records asker as the receiver for index 0, so the close message sent to
		// AdfurikunUtility is passed on to the asker's AdfurikunIntersAdClose method.
		AdfurikunUtility.SharedInstance.showIntersAd(asker.gameObject, 0);
		World.Run("send AdfurikunUtility IntersAdClose 0");
		Assert.Equal(new[] { "close 0" }, asker.got);
		// showOnEnable shows the wall during the build, so the WallAdClose message reaches its
		// handler.
		var wall = ComponentScene.Build("AdfurikunWall", Out.Fields("showOnEnable", "true")).GetComponent<AdfurikunWall>();
		int closed = 0;
		wall.OnAdfurikunWallAdClose += () => closed++;
		World.Run("send AdfurikunUtility WallAdClose");
		Assert.Equal(1, closed);
	}

	[Fact]
	public void AdfurikunWallAndInterstitialResultsReachTheirOwnAd()
	{
		World.New();
		var utility = AdfurikunUtility.SharedInstance;
		var walls = new[] { "One", "Two" }.Select(n => new GameObject(n).AddComponent<AdfurikunWall>()).ToArray();
		var wallResults = new List<string>();
		foreach (var w in walls)
		{
			w.OnAdfurikunWallAdClose += () => wallResults.Add(w.name + " closed");
			w.OnAdfurikunWallAdNotDisplayed += () => wallResults.Add(w.name + " not displayed");
		}
		// Both walls ask in turn, yet the expected list holds only the error for wall One and no
		// close for either wall, so a result is not broadcast to every wall.
		walls[0].ShowAdfurikunWallAd();
		walls[1].ShowAdfurikunWallAd();
		utility.WallAdError();
		utility.WallAdClose();
		Assert.Equal(new[] { "One not displayed" }, wallResults);
		var closes = new List<string>();
		var adA = AdFactory.CreateInterstitial(new AdDef { NetworkType = AdNetworks.Adfurikun, AdId1 = "A" }, false, true);
		var adB = AdFactory.CreateInterstitial(new AdDef { NetworkType = AdNetworks.Adfurikun, AdId1 = "B" }, false, true);
		// unshown shares id A with adA but never calls Show.
		var unshown = AdFactory.CreateInterstitial(new AdDef { NetworkType = AdNetworks.Adfurikun, AdId1 = "A" }, false, true);
		adA.OnClose += () => closes.Add("A");
		adB.OnClose += () => closes.Add("B");
		unshown.OnClose += () => closes.Add("unshown");
		adA.Show();
		adB.Show();
		// Three result calls give two entries, B before A, and none for unshown, so each result
		// goes to a single shown ad.
		utility.IntersAdError("1");
		utility.IntersAdClose("0");
		utility.IntersAdClose("0");
		Assert.Equal(new[] { "B", "A" }, closes);
	}

	[Fact]
	public void MicrosoftBannerShowsHidesAndLogsErrorsNextUpdate()
	{
		World.New();
		GameObject go = null;
		var log = World.Log(() => go = ComponentScene.Build("MicrosoftAdBanner", Out.Fields("position", "Bottom")));
		Assert.Contains("MicrosoftAd: test_client/Image320_50 320x50 at Bottom", log);
		Assert.Contains("MicrosoftAd: show Image320_50", log);
		// The platform notice is held back during the build and is logged in the first frame.
		Assert.DoesNotContain("served on Windows Store players only", log);
		Assert.Contains("[Log] MicrosoftAd: ads are served on Windows Store players only, not on Android", World.Run("frames 1"));
		Assert.Contains("MicrosoftAd: hide Image320_50", World.Log(() => go.SetActive(false)));
		UnityEngine.Object.Destroy(go);
		// Destroy takes effect at the end of the frame, so the destroy call appears in the next
		// frame's log.
		Assert.Contains("MicrosoftAd: destroy Image320_50", World.Run("frames 1"));
		// On a WSAPlayerX86 player the notice is not logged at all.
		World.New("WSAPlayerX86");
		Assert.DoesNotContain("served on Windows Store players only", Build("MicrosoftAdBanner") + World.Run("frames 2"));
	}

	[Theory]
	[InlineData("TestCase", "", "banner YOUR_ADMOB_AD_UNIT_ID 320x50 at Bottom|:YOUR_NEND_API_KEY:YOUR_NEND_SPOT_ID:true:2:34:0:0:0:0)|show banner YOUR_ADMOB_AD_UNIT_ID|_ShowBanner(NendListener")]
	[InlineData("TestCaseAdfurikun", "send AdfurikunUtility IntersAdClose 0", "OnReadied!|OnOpened!|showIntersAd(android.app.Activity, 0)|showBannerAd(android.app.Activity, 0)|OnClosed!")]
	[InlineData("ApplipromotionSample", "gui Show Wall", "APUnityPlugin: initialized|APUnityPlugin: app-promotion wall shown")]
	[InlineData("UseExample", "gui Show Rate pop up;gui Show leadeboard", "IOSNative rate popup: Your title / Your Message [Okay] [Later] [No]|GameCenterManager: leaderboards shown")]
	public void AdTestScenes(string scene, string commands, string expected)
	{
		World.New();
		// Commands are split at ';' and the expected parts at '|'.
		var log = Build(scene) + World.Run(commands.Split(';'));
		int at = 0;
		foreach (var part in expected.Split('|'))
		{
			// Each part is searched for from where the previous match started, so the parts must
			// appear in the given order; two equal parts in a row can match at the same place.
			at = log.IndexOf(part, at, StringComparison.Ordinal);
			Assert.True(at >= 0, part + " not in order in:\n" + log);
		}
	}

	[Fact]
	public void RemoteSwitchAnswersStatus()
	{
		World.New();
		// Both checkers are for the same app, one without a type and one with type banner; the
		// server log shows that the request without a type asks for wall.
		var wall = ComponentScene.Build("RemoteAdVisibleChecker", Out.Fields("appName", "TapGame")).GetComponent<RemoteAdVisibleChecker>();
		var banner = ComponentScene.Build("RemoteAdVisibleChecker", Out.Fields("appName", "TapGame", "type", "banner")).GetComponent<RemoteAdVisibleChecker>();
		World.Run("frames 3");
		Assert.False(wall.Status);
		Assert.True(banner.Status);
		Assert.Contains("GET /wadctrl.php?name=TapGame&version=1.0&type=wall -> 200 0", World.serverLog.ToString());
	}
}
