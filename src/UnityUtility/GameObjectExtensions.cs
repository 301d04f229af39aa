/*
 * Returns the GameObject's existing component of type T, and adds one only when none is found.
 */
using UnityEngine;

namespace UnityUtility
{
	public static class GameObjectExtensions
	{
		public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
		{
			var component = gameObject.GetComponent<T>();
			if (component == null)
				component = gameObject.AddComponent<T>();

			return component;
		}
	}
}
