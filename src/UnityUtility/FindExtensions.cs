/*
 * Generic wrappers over Unity's type-based FindObjectOfType and FindObjectsOfType that cast the
 * result to T.
 */
using System;
using UnityEngine;

namespace UnityUtility
{
	public static class FindExtensions
	{
		public static T FindObjectOfType<T>() where T : UnityEngine.Object
		{
			return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
		}

		public static T[] FindObjectsOfType<T>() where T : UnityEngine.Object
		{
			return (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));
		}
	}
}
