using System;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for each test (its own persistentDataPath, the server stand-in behind the web hosts and
/// the game server), and typed commands run as the example runs them.
/// </summary>
public static class World
{
	public static readonly StringWriter serverLog = new StringWriter();
	static IDisposable server;

	/// <summary>Settings as the environment gives them, then a new process (<see cref="NewProcess"/>) with a fixed random seed.</summary>
	public static void New(string platform = "Android")
	{
		if (server == null)
		{
			int http = FreePort(), tcp = FreePort();
			server = StubServer.Start(http, tcp, TextWriter.Synchronized(serverLog));
			Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", "api.example=127.0.0.1:" + http + " adcontroller.example=127.0.0.1:" + http);
			Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + tcp);
		}
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		NewProcess();
		Localization.language = "English";
		UnityEngine.Random.InitState(1);
	}

	/// <summary>EngineHost.NewScene() and the game's statics as a new process starts with them. The old objects' finalizers run
	/// first, while nothing else does, so none of them runs inside a later test; what they create goes with the second scene.</summary>
	public static void NewProcess()
	{
		EngineHost.NewScene();
		ResetStatics();
		GC.Collect();
		GC.WaitForPendingFinalizers();
		EngineHost.NewScene();
		ResetStatics();
	}

	/// <summary>The game's statics as a new process starts with them.</summary>
	static void ResetStatics()
	{
		var all = BindingFlags.Static | BindingFlags.NonPublic;
		global::Lunchbox.showVideoAlways = false;
		typeof(Hero).GetField("_showDailySerifu", all).SetValue(null, true);
		typeof(ReviewRequestWindow).GetField("open", all).SetValue(null, false);
		foreach (var f in new[] { typeof(Miveno.GoogleAds.GoogleAdsControllerInterstitial).GetField("interstitialViews", all),
			typeof(Miveno.GoogleAds.GoogleAdsControllerBanner).GetField("bannerViews", all), typeof(AdfurikunIconBase).GetField("idToIndex", all) })
			((IDictionary)f.GetValue(null)).Clear();
		typeof(Miveno.Ads.Implementations.Adfurikun.BannerAd).GetField("indexes", all).SetValue(null, null);
		typeof(Miveno.Ads.Implementations.Adfurikun.InterstitialAd).GetField("indexes", all).SetValue(null, null);
		typeof(Miveno.Ads.Adfurikun.API.AdfurikunPluginAndroid).GetField("currentIndexGuess", all).SetValue(null, 0);
		foreach (var type in typeof(Hero).Assembly.GetTypes())
			for (var b = type.BaseType; b != null; b = b.BaseType)
				if (b.IsGenericType && (b.GetGenericTypeDefinition() == typeof(UnityUtility.SingletonMonoBehaviour<>) || b.GetGenericTypeDefinition() == typeof(Singletone<>)))
					foreach (var f in b.GetFields(all)) if (f.FieldType == b.GetGenericArguments()[0]) f.SetValue(null, null);
	}

	/// <summary>What the action printed.</summary>
	public static string Log(Action action)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>Runs typed commands; returns what they and the game printed.</summary>
	public static string Run(params string[] commands)
	{
		return Log(() => { foreach (var c in commands) Commands.Execute(c, Console.Out); });
	}

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}
}
