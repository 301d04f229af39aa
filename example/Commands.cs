using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Commands
{
	/// <summary>Runs one typed command (see the README); false after quit.</summary>
	public static bool Execute(string line, TextWriter output)
	{
		var w = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		string arg = w.Length > 1 ? line.Trim().Substring(w[0].Length).Trim() : null;
		int n;
		float s;
		switch (w[0])
		{
			case "frames":
				if (w.Length < 2 || !int.TryParse(w[1], out n)) break;
				EngineHost.RunFrames(n);
				return true;
			case "wait":
				if (w.Length < 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s)) break;
				EngineHost.RunSeconds(s);
				return true;
			case "click":
				if (arg == null) { EngineHost.Tap(null); return true; }
				var target = Find(arg, output);
				if (target) EngineHost.Tap(target);
				return true;
			case "send":
				if (w.Length < 3) break;
				var to = Find(w[1], output);
				if (!to) return true;
				if (w.Length > 3) to.SendMessage(w[2], w[3]); else to.SendMessage(w[2]);
				EngineHost.Frame();
				return true;
			case "pause": EngineHost.Pause(true); return true;
			case "resume": EngineHost.Pause(false); return true;
			case "quit": EngineHost.Quit(); return false;
			case "screen":
				foreach (var go in EngineHost.roots.SelectMany(Tree).Where(g => g.activeInHierarchy))
				{
					foreach (var l in go.GetComponents<UILabel>()) if (l.enabled) output.WriteLine(EngineHost.PathOf(go) + ": " + l.text);
					foreach (var m in go.GetComponents<StateManager>()) if (m.enabled) output.WriteLine(EngineHost.PathOf(go) + " [state " + (m.currentStateName ?? "none") + "]");
				}
				EngineHost.Frame();
				return true;
			case "gui":
				if (arg != null && !EngineHost.ClickGUI(arg)) output.WriteLine("no GUI control: " + arg);
				if (arg == null) { foreach (var d in EngineHost.guiDrawn) output.WriteLine(d); EngineHost.Frame(); }
				return true;
		}
		output.WriteLine("unknown command: " + line.Trim());
		return true;
	}

	static GameObject Find(string name, TextWriter output)
	{
		var go = EngineHost.Find(name);
		if (!go) output.WriteLine("no active GameObject: " + name);
		return go;
	}

	static System.Collections.Generic.IEnumerable<GameObject> Tree(GameObject go)
	{
		yield return go;
		foreach (Transform c in go.transform) foreach (var g in Tree(c.gameObject)) yield return g;
	}
}
