// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout) recording what OnGUI draws and taking host clicks.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Controls draw nothing. Each records a text line for the frame and reports a click only when
	/// its caption matches the one EngineHost armed.
	/// </summary>
	public static class GUI
	{
		internal static List<string> drawing = new List<string>(), drawn = new List<string>();
		internal static string clickCaption;
		internal static bool clickTaken;

		public static bool enabled { get; set; } = true;

		internal static void Reset() { drawing.Clear(); drawn = new List<string>(); clickCaption = null; clickTaken = false; enabled = true; }
		internal static void BeginFrame() { drawing = new List<string>(); }
		internal static void EndFrame() { drawn = drawing; enabled = true; }

		internal static bool Click(string kind, string text, string state)
		{
			drawing.Add(kind + state + (enabled ? "" : " (disabled)") + ": " + text);
			if (!enabled || clickCaption == null || clickCaption != text) return false;
			clickCaption = null;
			clickTaken = true;
			return true;
		}
		internal static bool DoToggle(bool value, string text) { return Click("Toggle", text, value ? " [x]" : " [ ]") ? !value : value; }

		public static void Label(Rect position, string text) { drawing.Add("Label: " + text); }
		public static bool Button(Rect position, string text) { return Click("Button", text, ""); }
	}

	public static class GUILayout
	{
		public static void Label(string text) { GUI.Label(new Rect(), text); }
		public static bool Button(string text) { return GUI.Button(new Rect(), text); }
		public static bool Toggle(bool value, string text) { return GUI.DoToggle(value, text); }
		public static void Space(float pixels) { }
	}
}
