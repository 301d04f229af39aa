using System;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

/// <summary>The game scene in a fresh world (optionally from a prepared save.json) and quick reads of its state.</summary>
public static class Game
{
	public const string Done = "\"tutorial_state\":\"Complete\"";

	/// <summary>A fresh world as a new process starts it: save.json written when given, the scene built, its first frame run.</summary>
	public static string Start(string save = null, string platform = "Android")
	{
		World.New(platform);
		return World.Log(() => Build(save));
	}

	/// <summary>Past the loading screen, tutorial complete, with the given extra save fields.</summary>
	public static string Home(string fields = "")
	{
		return Start("{" + Done + (fields == "" ? "" : "," + fields) + "}") + World.Run("wait 4.1");
	}

	/// <summary>Runs frames until kcal changes (at most 2 s); the change.</summary>
	public static long Payout()
	{
		long before = Kcal;
		for (int i = 0; i < 120 && Kcal == before; i++) EngineHost.Frame();
		return Kcal - before;
	}

	/// <summary>Quits and launches again on the same persistentDataPath.</summary>
	public static void Restart()
	{
		var path = Application.persistentDataPath;
		World.Run("quit");
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", path);
		World.NewProcess();
		Build(null);
	}

	static void Build(string save)
	{
		if (save != null) File.WriteAllText(SavePath, save);
		GameScene.Build();
		EngineHost.Frame();
	}


	public static string SavePath { get { return Path.Combine(Application.persistentDataPath, "save.json"); } }
	public static IDictionary<string, object> Saved { get { return (IDictionary<string, object>)Json.Deserialize(File.ReadAllText(SavePath)); } }
	public static object SavedAt(params string[] keys) { object o = Saved; foreach (var k in keys) o = ((IDictionary<string, object>)o)[k]; return o; }
	public static T Get<T>() where T : class { return Services.main.GetService<T>(); }
	public static long Kcal { get { return long.Parse(Get<KcalData>().kcal.ToString()); } }
	public static string Text(string path) { return EngineHost.Find(path).GetComponent<UILabel>().text; }
	public static string State(string path) { return EngineHost.Find(path).GetComponent<StateManager>().currentStateName; }
	public static T Find<T>(string path) where T : Component { return EngineHost.Find(path).GetComponent<T>(); }
	public static GameObject LunchboxObject() { return EngineHost.Find("Home(Clone)").transform.Find("Lunchbox").gameObject; }
	public static string Format(long kcal) { return JapaneseNumberFormatter.FormatToJapaneseString(new ScottGarland.BigInteger(kcal), 2); }
	public static string Ago(double seconds) { return DateTime.UtcNow.AddSeconds(-seconds).ToBinary().ToString(); }
}
