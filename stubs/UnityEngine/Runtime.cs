// Stand-in for the Unity engine: Time, Application, Debug, PlayerPrefs, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, LinuxPlayer = 13, FlashPlayer = 15,
		LinuxEditor = 16, WebGLPlayer = 17, MetroPlayerX86 = 18, WSAPlayerX86 = 18, MetroPlayerX64 = 19, WSAPlayerX64 = 19,
		MetroPlayerARM = 20, WSAPlayerARM = 20, WP8Player = 21, BlackBerryPlayer = 22, TizenPlayer = 23
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Time
	{
		internal static double timeD, unscaledTimeD;
		static float dt;
		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get { return dt; } }
		/// <summary>
		/// This is the sum of the fixed steps from Advance, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)unscaledTimeD; } }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			// Each frame moves forward by a fixed step: 1/targetFrameRate seconds, or 1/30 when no
			// rate is set, then scaled by timeScale for time and deltaTime. At a target of 60 the
			// step is about 0.0167 s. Unity measures the real elapsed frame time instead.
			double step = Application.targetFrameRate > 0 ? 1.0 / Application.targetFrameRate : 1.0 / 30;
			frameCount++;
			unscaledTimeD += step;
			dt = (float)(step * timeScale);
			timeD += step * timeScale;
		}
		internal static void Reset() { timeD = unscaledTimeD = 0; dt = 0; frameCount = 0; timeScale = 1; }
	}

	public static class Application
	{
		static RuntimePlatform _platform;
		static string _dataPath;
		static Application() { ReadSettings(); }

		internal static void ReadSettings()
		{
			RuntimePlatform p;
			// The platform comes from the UNITY_PLATFORM variable and falls back to Android when
			// that is missing or cannot be parsed. Unity reports the platform it actually runs on.
			_platform = Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out p) ? p : RuntimePlatform.Android;
			_dataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
			if (string.IsNullOrEmpty(_dataPath))
				_dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-game");
			targetFrameRate = -1;
		}

		public static RuntimePlatform platform { get { return _platform; } }
		public static bool isEditor { get { return _platform.ToString().EndsWith("Editor"); } }
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath { get { Directory.CreateDirectory(_dataPath); return _dataPath; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				var c = CultureInfo.CurrentUICulture;
				if (c.Name.StartsWith("zh"))
					return c.Name.Contains("Hant") || c.Name == "zh-TW" || c.Name == "zh-HK" || c.Name == "zh-MO" ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				while (!c.IsNeutralCulture && !c.Parent.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
				SystemLanguage l;
				var n = c.EnglishName.Split(' ', '(')[0];
				return c.Name != "" && Enum.TryParse(n, out l) ? l : SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Only logs the URL here, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void LoadLevelAdditive(string name)
		{
			Action build;
			if (EngineHost.scenes.TryGetValue(name, out build)) build();
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Always true in this stub, while Unity gives false in non-development player builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		static void Write(string level, object message) { Console.WriteLine("[" + level + "] " + (message == null ? "Null" : message.ToString())); }
		public static void Log(object message) { Write("Log", message); }
		/// <summary>
		/// The context object is ignored here, while Unity uses it to highlight that object in the
		/// Editor.
		/// </summary>
		public static void Log(object message, Object context) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogWarning(object message, Object context) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogError(object message, Object context) { Write("Error", message); }
		public static void LogException(Exception exception) { Write("Exception", exception); }
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}
		static readonly JsonSerializerOptions opts = new JsonSerializerOptions { IncludeFields = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
		static Store store;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Store S
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), opts) : new Store();
				return store;
			}
		}
		internal static void Reset() { store = null; }
		/// <summary>
		/// Writes the JSON file after every change, while Unity writes prefs to disk only on Save
		/// or when the application quits.
		/// </summary>
		static void Set<T>(Dictionary<string, T> d, string key, T value) { Remove(key); d[key] = value; Save(); }
		static bool Remove(string key) { return S.ints.Remove(key) | S.floats.Remove(key) | S.strings.Remove(key); }

		public static void SetInt(string key, int value) { Set(S.ints, key, value); }
		public static void SetFloat(string key, float value) { Set(S.floats, key, value); }
		public static void SetString(string key, string value) { Set(S.strings, key, value); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return S.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { float v; return S.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return S.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static bool HasKey(string key) { return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Remove(key)) Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(S, opts)); }
	}

	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public string text { get { return new StreamReader(new MemoryStream(data), true).ReadToEnd(); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		internal static void Reset() { loaded.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			Object a;
			if (EngineHost.assets.TryGetValue(path, out a))
			{
				if (type.IsInstanceOfType(a)) return a;
				if (a is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)a).GetComponent(type);
			}
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			var name = Path.GetFileName(path);
			foreach (var f in Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)).OrderBy(f => f, StringComparer.Ordinal))
			{
				if (!loaded.TryGetValue(f, out a)) loaded[f] = a = LoadFile(f, name);
				if (type.IsInstanceOfType(a)) return a;
			}
			return null;
		}

		// A .json file whose object names a "class" is that ScriptableObject; any other file is a TextAsset.
		static Object LoadFile(string file, string name)
		{
			var data = File.ReadAllBytes(file);
			if (file.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
			{
				try
				{
					using (var doc = JsonDocument.Parse(data))
					{
						JsonElement cls;
						if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("class", out cls))
						{
							var cn = cls.GetString();
							var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(x => { try { return x.GetTypes(); } catch { return new Type[0]; } });
							var t = types.FirstOrDefault(x => x.FullName == cn) ?? types.FirstOrDefault(x => x.Name == cn);
							if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t)) { Debug.LogError("Resources: no ScriptableObject class " + cn + " for " + file); return null; }
							var so = (ScriptableObject)Activator.CreateInstance(t, true);
							Serialization.SetFields(so, doc.RootElement);
							Serialization.ApplyDefaults(so);
							so.name = name;
							Serialization.SendMessage(so, "OnEnable", null, false);
							return so;
						}
					}
				}
				catch (JsonException) { }
			}
			return new TextAsset { name = name, data = data };
		}
	}
}
