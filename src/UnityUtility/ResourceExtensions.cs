/*
 * Loads an asset of type T from a Resources path and casts it; a missing asset yields null.
 */
using System;
using UnityEngine;
namespace UnityUtility
{
	public static class ResourceExtensions
	{
		public static T ResourcesLoad<T>(string path) where T : UnityEngine.Object
		{
			return (T)Resources.Load(path, typeof(T));
		}
	}
}
