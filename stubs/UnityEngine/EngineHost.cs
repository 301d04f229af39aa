// Stand-in for the Unity engine: the host side (scene, frame loop, lifecycle, coroutines, input) that the example and tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The engine's player loop, driven by the example and the tests.</summary>
	public static class EngineHost
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public double at; }

		internal static readonly List<GameObject> sceneRoots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		const double Eps = 1e-6;
		static GameObject _prefabRoot;
		static bool tapArmed;
		static GameObject tapTarget;

		/// <summary>A fresh world: every object destroyed, time reset, settings re-read from the environment, all engine state cleared.</summary>
		public static void NewScene()
		{
			for (int i = 0; i < 5 && sceneRoots.Count > 0; i++)
				foreach (var r in sceneRoots.ToArray()) DestroyNow(r, true);
			foreach (var r in sceneRoots.ToArray()) foreach (var g in r.Subtree(true)) g.destroyed = true;
			sceneRoots.Clear(); startQueue.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); scenes.Clear(); assets.Clear();
			_prefabRoot = null; tapArmed = false; tapTarget = null;
			Time.Reset();
			Application.ReadSettings();
			WWW.ReadSettings();
			PlayerPrefs.Reset();
			Resources.Reset();
			Input.Reset(true);
			GUI.Reset();
			Social.Reset();
		}

		/// <summary>The inactive root that holds prefabs: they never wake and are never found.</summary>
		public static GameObject prefabRoot
		{
			get
			{
				if (!_prefabRoot) { _prefabRoot = new GameObject("Prefabs"); _prefabRoot.SetActive(false); }
				return _prefabRoot;
			}
		}

		/// <summary>A new GameObject under <see cref="prefabRoot"/> (add its components after; they stay asleep).</summary>
		public static GameObject NewPrefab(string name)
		{
			var go = new GameObject(name, false);
			go.transform.Link(prefabRoot.transform);
			return go;
		}

		/// <summary>Makes Resources.Load(path) return this asset (e.g. a prefab); a component type asked for gets the prefab's component.</summary>
		public static void AddResource(string path, Object asset) { assets[path] = asset; }

		/// <summary>The scene's root GameObjects (the prefab root included).</summary>
		public static IEnumerable<GameObject> roots { get { return sceneRoots.ToArray(); } }

		/// <summary>Application.LoadLevelAdditive(name) runs build.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Runs one frame: Starts, a pending tap, Update, Invokes and coroutines, LateUpdate, OnGUI, due Destroys.</summary>
		public static void Frame()
		{
			Time.Advance();
			foreach (var m in startQueue.ToArray())
			{
				startQueue.Remove(m);
				if (m.destroyed || !m.on || m.started) continue;
				m.started = true;
				object r;
				if (Serialization.Send(m, "Start", null, false, out r) && r is IEnumerator) m.StartCoroutine((IEnumerator)r);
			}
			if (tapArmed)
			{
				tapArmed = false;
				if (tapTarget && tapTarget.activeInHierarchy)
				{
					tapTarget.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					tapTarget.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
					tapTarget.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				}
				tapTarget = null;
			}
			Broadcast("Update");
			foreach (var i in invokes.ToArray())
			{
				if (i.at > Time.timeD + Eps || !invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				invokes.Remove(i);
				if (!Serialization.SendMessage(i.owner, i.method, null, false))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
			WWW.WaitPending();
			foreach (var c in coroutines.ToArray())
				if (!c.done && c.frame != Time.frameCount && Ready(c)) Step(c);
			Broadcast("LateUpdate");
			GUI.BeginFrame();
			foreach (var b in Live()) if (b.on && !b.destroyed) { GUI.enabled = true; Serialization.SendMessage(b, "OnGUI", null, false); }
			GUI.EndFrame();
			foreach (var d in destroyQueue.Where(d => d.Value <= Time.timeD + Eps).ToArray()) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			Input.Reset();
		}

		/// <summary>Runs n frames.</summary>
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }

		/// <summary>Runs whole frames until that much unscaled frame time has passed (so it ends while paused too).</summary>
		public static void RunSeconds(float seconds)
		{
			double end = Time.unscaledTimeD + seconds - Eps;
			while (Time.unscaledTimeD < end) Frame();
		}

		/// <summary>A tap on target (null: empty screen) in one frame: mouse down there, then OnPress(true), OnPress(false), OnClick before Update.</summary>
		public static void Tap(GameObject target)
		{
			Vector3 p = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			if (target)
			{
				var cam = Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && (c.cullingMask & (1 << target.layer)) != 0) ?? Camera.main;
				if (cam) p = cam.WorldToScreenPoint(target.transform.position);
			}
			Input.Tap(p);
			tapArmed = true;
			tapTarget = target;
			Frame();
		}

		/// <summary>OnApplicationPause(paused) and OnApplicationFocus(!paused) to every active behaviour, then one frame.</summary>
		public static void Pause(bool paused)
		{
			foreach (var b in Live(false)) if (b.on) Serialization.SendMessage(b, "OnApplicationPause", paused, true);
			foreach (var b in Live(false)) if (b.on) Serialization.SendMessage(b, "OnApplicationFocus", !paused, true);
			Frame();
		}

		/// <summary>OnApplicationQuit to every active behaviour.</summary>
		public static void Quit()
		{
			foreach (var b in Live(false)) if (b.on) Serialization.SendMessage(b, "OnApplicationQuit", null, false);
		}

		/// <summary>Arms a click on the IMGUI button or toggle with that caption, runs one frame; true when a drawn control took it.</summary>
		public static bool ClickGUI(string caption)
		{
			GUI.clickCaption = caption;
			GUI.clickTaken = false;
			Frame();
			GUI.clickCaption = null;
			return GUI.clickTaken;
		}

		/// <summary>What OnGUI drew in the last frame, one line a control: "Label: text", "Button: caption", "Button (disabled): caption", "Toggle [x]: text".</summary>
		public static IList<string> guiDrawn { get { return GUI.drawn.AsReadOnly(); } }

		/// <summary>An active GameObject by name or by path from a root ("a/b/c"); "name#2" is the second match in tree order; null when none.</summary>
		public static GameObject Find(string nameOrPath)
		{
			int n = 1, hash = nameOrPath.LastIndexOf('#');
			if (hash > 0 && int.TryParse(nameOrPath.Substring(hash + 1), out n)) nameOrPath = nameOrPath.Substring(0, hash); else n = 1;
			var path = nameOrPath.TrimStart('/');
			return AllObjects(false).Where(g => g.activeInHierarchy && (path.Contains('/') ? PathOf(g) == path : g.name == path)).Skip(n - 1).FirstOrDefault();
		}

		/// <summary>The path of a GameObject from its root, "a/b/c".</summary>
		public static string PathOf(GameObject go)
		{
			var t = go.transform;
			return t.parent ? PathOf(t.parent.gameObject) + "/" + go.name : go.name;
		}

		internal static IEnumerable<GameObject> AllObjects(bool includePrefabs)
		{
			return sceneRoots.ToArray().Where(r => includePrefabs || r != _prefabRoot).SelectMany(r => r.Subtree(true));
		}

		static List<MonoBehaviour> Live(bool startedOnly = true)
		{
			return AllObjects(false).Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<MonoBehaviour>())
				.Where(b => b.on && (b.started || !startedOnly)).ToList();
		}

		static void Broadcast(string message)
		{
			foreach (var b in Live()) if (b.on && !b.destroyed) Serialization.SendMessage(b, message, null, false);
		}

		// Wakes or puts to sleep the components of go and its children whose activeInHierarchy changed.
		internal static void Refresh(GameObject go)
		{
			if (go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now != go.wasActive)
			{
				go.wasActive = now;
				foreach (var c in go.comps.ToArray()) if (now) c.Wake(); else c.Sleep(true);
			}
			foreach (var t in go.transform.children.ToArray()) Refresh(t.go);
		}

		static bool IsAsset(Object o)
		{
			var go = o as GameObject ?? (o as Component)?.go;
			return go != null && _prefabRoot != null && go.transform.IsChildOf(_prefabRoot.transform);
		}

		internal static void DestroyNow(Object o) { DestroyNow(o, false); }
		static void DestroyNow(Object o, bool scene)
		{
			if (!o) return;
			if (!scene && IsAsset(o)) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			var go = o as GameObject;
			var comp = o as Component;
			if (go != null)
			{
				var all = go.Subtree(true).ToList();
				foreach (var g in all) foreach (var c in g.comps.ToArray()) c.Sleep(true);
				foreach (var g in all) foreach (var c in g.comps.ToArray()) if (c.awoken) Serialization.SendMessage(c, "OnDestroy", null, false);
				if (go.transform._parent) go.transform._parent.children.Remove(go.transform); else sceneRoots.Remove(go);
				foreach (var g in all) { g.destroyed = true; foreach (var c in g.comps) Forget(c); }
			}
			else if (comp is Transform) Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
			else if (comp != null)
			{
				comp.Sleep(true);
				if (comp.awoken) Serialization.SendMessage(comp, "OnDestroy", null, false);
				comp.go.comps.Remove(comp);
				Forget(comp);
			}
			else o.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			var m = c as MonoBehaviour;
			if (m == null) return;
			m.StopAllCoroutines();
			invokes.RemoveAll(i => i.owner == m);
			startQueue.Remove(m);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(which).ToArray()) { c.done = true; coroutines.Remove(c); }
		}

		static bool Ready(Coroutine c)
		{
			if (c.wait is WaitForSeconds) return Time.timeD + Eps >= c.until;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			if (c.wait is WWW) return ((WWW)c.wait).isDone;
			return true;
		}

		static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (c.done) return;
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				foreach (var w in coroutines.Where(w => w.wait == c).ToArray()) if (!w.done) Step(w);
				return;
			}
			var y = c.routine.Current;
			if (y is IEnumerator) y = c.owner.StartCoroutine((IEnumerator)y);
			c.wait = y;
			if (y is WaitForSeconds) c.until = Time.timeD + ((WaitForSeconds)y).seconds;
		}
	}
}
