/*
 * Returns new Vector3 values with one axis replaced, or with every axis floored, ceiled or
 * rounded; the source is a struct copy and is left unchanged.
 */
using UnityEngine;
namespace UnityUtility
{
	public static class Vector3Extensions
	{
		public static Vector3 WithX(this Vector3 source, float x)
		{
			return new Vector3(x, source.y, source.z);
		}

		public static Vector3 WithY(this Vector3 source, float y)
		{
			return new Vector3(source.x, y, source.z);
		}

		public static Vector3 WithZ(this Vector3 source, float z)
		{
			return new Vector3(source.x, source.y, z);
		}

		/// <summary>
		/// Floors toward negative infinity, so -0.5 becomes -1.
		/// </summary>
		public static Vector3 Floored(this Vector3 source)
		{
			return new Vector3(Mathf.Floor(source.x), Mathf.Floor(source.y), Mathf.Floor(source.z));
		}

		/// <summary>
		/// Rounds up, so 1.2 becomes 2 and -1.8 becomes -1.
		/// </summary>
		public static Vector3 Ceiled(this Vector3 source)
		{
			return new Vector3(Mathf.Ceil(source.x), Mathf.Ceil(source.y), Mathf.Ceil(source.z));
		}

		/// <summary>
		/// Mathf.Round sends halves to the even neighbour: (0.5, 1.5, 2.5) becomes (0, 2, 2).
		/// </summary>
		public static Vector3 Rounded(this Vector3 source)
		{
			return new Vector3(Mathf.Round(source.x), Mathf.Round(source.y), Mathf.Round(source.z));
		}
	}
}
