// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutine yield types.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Components keep lifecycle flags that EngineHost reads. Wake sends Awake once, then OnEnable
	/// to an enabled Behaviour, and queues a MonoBehaviour for Start. Sleep sends OnDisable and,
	/// when the object is deactivated, stops a MonoBehaviour's coroutines.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

		// Awake once in an active hierarchy, then OnEnable for an enabled behaviour.
		internal void Wake()
		{
			if (destroyed || !go.activeInHierarchy) return;
			if (!awoken) { awoken = true; Serialization.SendMessage(this, "Awake", null, false); }
			var b = this as Behaviour;
			if (b == null || !b.enabled || b.on || destroyed || !go.activeInHierarchy) return;
			b.on = true;
			Serialization.SendMessage(this, "OnEnable", null, false);
			var m = this as MonoBehaviour;
			if (m != null && !m.started && !EngineHost.startQueue.Contains(m)) EngineHost.startQueue.Add(m);
		}

		internal void Sleep(bool deactivated)
		{
			var b = this as Behaviour;
			if (b != null && b.on) { b.on = false; Serialization.SendMessage(this, "OnDisable", null, false); }
			if (deactivated && this is MonoBehaviour m) m.StopAllCoroutines();
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool on;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (value) Wake(); else Sleep(false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { EngineHost.StopCoroutines(c => c.owner == this); }

		public void Invoke(string methodName, float time)
		{
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, at = Time.timeD + time });
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal double until;
		internal int frame = -1;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
