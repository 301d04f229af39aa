/*
 * Finds components by interface type on an object or its children, for both Component and
 * GameObject callers. Single lookups pass the interface Type to GetComponent variants and cast
 * with as, giving null when nothing matches. Array lookups fetch every component and filter them
 * through FindInterfaces.
 */
using System;
using UnityEngine;

namespace UnityUtility
{
	public static class GetInterfaceExtensions
	{
		public static Ti GetInterface<Ti>(this Component cmp) where Ti : class
		{
			// GetComponent(Type) accepts interface types, whereas the generic GetComponent<T>
			// would require T to be a Component.
			return cmp.GetComponent(typeof(Ti)) as Ti;
		}

		public static Ti[] GetInterfaces<Ti>(this Component cmp) where Ti : class
		{
			Component[] components = cmp.GetComponents<Component>();
			return FindInterfaces<Ti>(components);
		}

		public static Ti GetInterfaceInChildren<Ti>(this Component cmp) where Ti : class
		{
			return cmp.GetComponentInChildren(typeof(Ti)) as Ti;
		}

		public static Ti[] GetInterfacesInChildren<Ti>(this Component cmp) where Ti : class
		{
			// GetComponentsInChildren includes the object itself and, by default, only active
			// children.
			Component[] components = cmp.GetComponentsInChildren<Component>();
			return FindInterfaces<Ti>(components);
		}

		public static Ti GetInterface<Ti>(this GameObject go) where Ti : class
		{
			return go.GetComponent(typeof(Ti)) as Ti;
		}

		public static Ti[] GetInterfaces<Ti> (this GameObject go) where Ti : class
		{
			Component[] components = go.GetComponents<Component>();
			return FindInterfaces<Ti>(components);
		}

		public static Ti GetInterfaceInChildren<Ti>(this GameObject go) where Ti : class
		{
			return go.GetComponentInChildren(typeof(Ti)) as Ti;
		}

		public static Ti[] GetInterfacesInChildren<Ti>(this GameObject go) where Ti : class
		{
			Component[] components = go.GetComponentsInChildren<Component>();
			return FindInterfaces<Ti>(components);
		}

		static Ti[] FindInterfaces<Ti>(Component[] components) where Ti : class
		{
			// Keeps the components' order, then copies them into a typed array. For example, three
			// components with one matching give an array of length 1, and no match gives an empty
			// array.
			Component[] comps = Array.FindAll(components, component => component is Ti);
			var requestedInterfaces = new Ti[comps.Length];
			for(int i = 0; i < comps.Length; i++)
				requestedInterfaces[i] = comps[i] as Ti;

			return requestedInterfaces;
		}
	}
}
