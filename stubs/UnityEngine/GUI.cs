// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout) recording what OnGUI draws and taking host clicks.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		internal static List<string> drawing = new List<string>(), drawn = new List<string>();
		internal static string clickCaption;
		internal static bool clickTaken;

		public static bool enabled { get; set; } = true;
		public delegate void WindowFunction(int id);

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
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			drawing.Add("Window: " + text);
			func(id);
			return clientRect;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.DoToggle(value, text); }
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
		{
			return GUI.Window(id, screenRect, func, text);
		}
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}
}
