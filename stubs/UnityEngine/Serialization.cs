// Stand-in for the Unity engine: messages by name, serialized fields (Instantiate, defaults, assets read from JSON).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags DeclaredMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

		// Calls the method of that name (private or inherited, 0 or 1 parameter); false when there is none.
		internal static bool Send(object target, string name, object arg, bool hasArg, out object result)
		{
			result = null;
			var key = (target.GetType(), name);
			MethodInfo[] ms;
			if (!methods.TryGetValue(key, out ms))
			{
				ms = new MethodInfo[0];
				for (var t = target.GetType(); t != null && ms.Length == 0; t = t.BaseType)
					ms = t.GetMethods(DeclaredMembers).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters).ToArray();
				methods[key] = ms;
			}
			if (ms.Length == 0) return false;
			var mi = ms.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms[0];
			var ps = mi.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				var pt = ps[0].ParameterType;
				args = new[] { hasArg ? arg : pt.IsValueType ? Activator.CreateInstance(pt) : null };
			}
			try { result = mi.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": " + e.Message); }
			return true;
		}

		internal static bool SendMessage(object target, string name, object arg, bool hasArg)
		{
			object r;
			return Send(target, name, arg, hasArg, out r);
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null; }
		static bool IsUnityStruct(Type t) { return t.IsValueType && t.Namespace == "UnityEngine"; }
		// A [Serializable] class or struct of the project (not an Object, collection or framework type).
		static bool IsCustom(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !t.IsAbstract && !t.IsPrimitive && !t.IsEnum
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !IsUnityStruct(t);
		}
		static bool IsSerializable(Type t, bool allowCollection = true)
		{
			var e = ElementType(t);
			if (e != null) return allowCollection && (!t.IsArray || t.GetArrayRank() == 1) && IsSerializable(e, false);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsUnityStruct(t) || IsCustom(t);
		}

		internal static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] r;
			if (fields.TryGetValue(type, out r)) return r;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				list.InsertRange(0, t.GetFields(DeclaredMembers).Where(f => !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
					&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType)));
			return fields[type] = list.ToArray();
		}

		static object New(Type t)
		{
			return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		// Unity's defaults after (de)serialization: null strings "", null arrays and lists empty, null custom classes new.
		internal static void ApplyDefaults(object obj, int depth = 0)
		{
			// Stops after eight nested levels (depth 0 to 7), while Unity's serializer goes down
			// to ten.
			if (depth > 7) return;
			foreach (var f in SerializedFields(obj.GetType()))
			{
				var v = f.GetValue(obj);
				var ft = f.FieldType;
				var et = ElementType(ft);
				if (v == null)
				{
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray) v = Array.CreateInstance(et, 0);
					else if (et != null) v = Activator.CreateInstance(ft);
					else if (IsCustom(ft)) v = New(ft);
					else continue;
				}
				if (IsCustom(ft)) ApplyDefaults(v, depth + 1);
				else if (et != null && IsCustom(et))
				{
					var l = (IList)v;
					for (int i = 0; i < l.Count; i++) { var x = l[i] ?? New(et); ApplyDefaults(x, depth + 1); l[i] = x; }
				}
				f.SetValue(obj, v);
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			var o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			var t = v.GetType();
			// Beyond depth 7 the value is passed on as the same reference instead of a copy, so
			// the clone shares it with the original. Unity instead does not serialize data nested
			// deeper than its limit of ten.
			if (t.IsPrimitive || t.IsEnum || v is string || IsUnityStruct(t) || depth > 7) return v;
			if (t.IsArray)
			{
				var a = (Array)v;
				var r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return r;
			}
			if (IsList(t))
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (var x in (IList)v) r.Add(CopyValue(x, map, depth + 1));
				return r;
			}
			var n = New(t);
			CopyFields(v, n, map, depth + 1);
			return n;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, selfActive = src.selfActive };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.lp = src.transform.lp; go.transform.lr = src.transform.lr; go.transform.ls = src.transform.ls;
			if (parent != null) go.transform.Link(parent);
			foreach (var c in src.comps)
				if (!(c is Transform) && !c.destroyed) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (var ch in src.transform.children) CloneTree(ch.go, go.transform, map);
			return go;
		}

		// Object.Instantiate: clones the hierarchy, remaps references inside it, then wakes the clone.
		internal static Object Clone(Object original, Action<GameObject> place)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.go;
			if (srcGo == null)
			{
				var copy = original is ScriptableObject ? (Object)New(original.GetType())
					: (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				if (copy is ScriptableObject) { CopyFields(original, copy, new Dictionary<Object, Object>(), 0); ApplyDefaults(copy); }
				copy.destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var clone = CloneTree(srcGo, null, map);
			foreach (var p in map.ToList())
				if (p.Key is Component && !(p.Key is Transform)) { CopyFields(p.Key, p.Value, map, 0); ApplyDefaults(p.Value); }
			clone.name = srcGo.name + "(Clone)";
			clone.transform.lp = srcGo.transform.position;
			clone.transform.lr = srcGo.transform.rotation;
			if (place != null) place(clone);
			EngineHost.sceneRoots.Add(clone);
			EngineHost.Refresh(clone);
			return map[original];
		}

		// Reads a JSON value into an object of type t (serialized fields by name).
		internal static object FromJson(JsonElement e, Type t)
		{
			if (e.ValueKind == JsonValueKind.Null || e.ValueKind == JsonValueKind.Undefined) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0)
				|| (e.ValueKind == JsonValueKind.String && e.GetString().ToLowerInvariant() == "true");
			var raw = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t.IsEnum)
			{
				long n;
				return long.TryParse(raw, out n) ? Enum.ToObject(t, n) : Enum.Parse(t, raw, true);
			}
			if (t.IsPrimitive) return Convert.ChangeType(decimal.Parse(raw, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(t)) return e.ValueKind == JsonValueKind.String ? Resources.Load(e.GetString(), t) : null;
			var et = ElementType(t);
			if (et != null)
			{
				var items = e.EnumerateArray().Select(x => FromJson(x, et)).ToList();
				if (!t.IsArray) { var l = (IList)Activator.CreateInstance(t); foreach (var x in items) l.Add(x); return l; }
				var a = Array.CreateInstance(et, items.Count);
				for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
				return a;
			}
			var obj = t == typeof(object) ? null : New(t);
			if (obj != null) SetFields(obj, e);
			return obj;
		}

		internal static void SetFields(object obj, JsonElement e)
		{
			var fs = SerializedFields(obj.GetType());
			foreach (var p in e.EnumerateObject())
			{
				var f = fs.FirstOrDefault(x => x.Name == p.Name);
				if (f != null) f.SetValue(obj, FromJson(p.Value, f.FieldType));
			}
		}
	}
}
