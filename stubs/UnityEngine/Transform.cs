// Stand-in for the Unity engine: Transform (hierarchy and position, rotation, scale relative to the parent).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position
		{
			get { return _parent ? _parent.TransformPoint(lp) : lp; }
			set { lp = _parent ? _parent.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return _parent ? _parent.rotation * lr : lr; }
			set { lr = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
		}
		public Vector3 lossyScale { get { return _parent ? Vector3.Scale(_parent.lossyScale, ls) : ls; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Matrix4x4 localToWorldMatrix
		{
			get { var m = Matrix4x4.TRS(lp, lr, ls); return _parent ? _parent.localToWorldMatrix * m : m; }
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
		public Vector3 TransformPoint(Vector3 p)
		{
			var q = lp + lr * Vector3.Scale(ls, p);
			return _parent ? _parent.TransformPoint(q) : q;
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent) p = _parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (p - lp), ls);
		}


		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public bool IsChildOf(Transform p) { for (var t = this; t; t = t._parent) if (t == p) return true; return false; }
		/// <summary>
		/// Walks a copy of the child list, so reparenting inside a foreach does not disturb it;
		/// Unity's Transform enumerator reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.go.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			if (p && p.IsChildOf(this)) { Debug.LogError("Cannot make a transform a child of itself or its own child."); return; }
			Vector3 wp = position, wsc = lossyScale;
			Quaternion wr = rotation;
			Link(p);
			if (worldPositionStays) { position = wp; rotation = wr; ls = Div(wsc, p ? p.lossyScale : Vector3.one); }
			EngineHost.Refresh(go);
		}

		// Moves this transform under p (null: the scene root) without touching positions or activation.
		internal void Link(Transform p)
		{
			if (_parent) _parent.children.Remove(this); else EngineHost.sceneRoots.Remove(go);
			_parent = p;
			if (p) p.children.Add(this); else EngineHost.sceneRoots.Add(go);
		}
	}
}
