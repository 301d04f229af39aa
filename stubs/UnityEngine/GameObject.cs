// Stand-in for the Unity engine: GameObject (components, activation, messages, find by name and tag).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A GameObject holds components and an active flag for the engine loop. AddComponent first
	/// adds any missing RequireComponent types, then attaches, applies defaults and wakes.
	/// SetActive has EngineHost wake or sleep the subtree, and lookups skip destroyed components.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool selfActive = true, wasActive;
		string _tag = "Untagged";

		public Transform transform { get; private set; }
		public int layer { get; set; }
		public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool root)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			if (root) { EngineHost.sceneRoots.Add(this); wasActive = true; }
		}

		internal Component Attach(Component c) { c.go = this; comps.Add(c); return c; }

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return selfActive && !destroyed && (transform.parent == null || transform.parent.go.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (selfActive == value || destroyed) return;
			selfActive = value;
			EngineHost.Refresh(this);
		}
		public bool CompareTag(string tag) { return _tag == tag; }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = Attach((Component)Activator.CreateInstance(type, true));
			Serialization.ApplyDefaults(c);
			c.Wake();
			return c;
		}

		IEnumerable<Component> Live { get { return comps.Where(c => !c.destroyed); } }
		public Component GetComponent(Type type) { return Live.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() { return Live.OfType<T>().FirstOrDefault(); }
		public Component[] GetComponents(Type type) { return Live.Where(type.IsInstanceOfType).ToArray(); }
		public T[] GetComponents<T>() { return Live.OfType<T>().ToArray(); }

		internal IEnumerable<GameObject> Subtree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var t in transform.children.ToArray())
				foreach (var g in t.go.Subtree(includeInactive)) yield return g;
		}

		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return Subtree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Subtree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			if (activeInHierarchy)
				foreach (var c in comps.ToArray())
					if (c is MonoBehaviour && !c.destroyed) any |= Serialization.SendMessage(c, methodName, value, value != null);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A trailing "#n" here picks the nth match in tree order, whereas Unity reads it as part
		/// of the name.
		/// </summary>
		public static GameObject Find(string name) { return EngineHost.Find(name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// An undefined tag gives an empty array here, where Unity throws because the tag is not
		/// defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.AllObjects(false).Where(g => g.activeInHierarchy && g._tag == tag).ToArray();
		}
	}
}
