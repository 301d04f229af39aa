/*
 * Sets a Transform's world position, local position or local scale, either whole or one axis at a
 * time, and can reset or floor these values. The per-axis setters read the current vector, replace
 * one axis with the Vector3Extensions With methods and assign the whole vector back.
 */
using UnityEngine;

namespace UnityUtility
{
	public static class TransformExtensions
	{
		/// <summary>
		/// Leaves the transform at its parent's origin with no rotation and a scale of 1.
		/// </summary>
		public static void Reset(this Transform t)
		{
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}

		#region Position
		public static void SetPosition(this Transform t, float x, float y, float z)
		{
			t.position = new Vector3(x, y, z);
		}
		/// <summary>
		/// Transform.position returns a copy, so changing one axis of it would not stick, and the
		/// whole vector is assigned instead. With a position of (1.5, 2, 3), SetPositionX(4) gives
		/// (4, 2, 3).
		/// </summary>
		public static void SetPositionX(this Transform t, float x)
		{
			t.position = t.position.WithX(x);
		}
		public static void SetPositionY(this Transform t, float y)
		{
			t.position = t.position.WithY(y);
		}
		public static void SetPositionZ(this Transform t, float z)
		{
			t.position = t.position.WithZ(z);
		}
		#endregion

		#region Local Position
		public static void SetLocalPosition(this Transform t, float x, float y, float z)
		{
			t.localPosition = new Vector3(x, y, z);
		}
		public static void SetLocalPositionX(this Transform t, float x)
		{
			t.localPosition = t.localPosition.WithX(x);
		}
		public static void SetLocalPositionY(this Transform t, float y)
		{
			t.localPosition = t.localPosition.WithY(y);
		}
		public static void SetLocalPositionZ(this Transform t, float z)
		{
			t.localPosition = t.localPosition.WithZ(z);
		}
		/// <summary>
		/// Floors each axis: (1.7, -0.2, 3) becomes (1, -1, 3).
		/// </summary>
		public static void FloorLocalPosition(this Transform t)
		{
			t.localPosition = t.localPosition.Floored();
		}
		#endregion

		#region Local Scale
		public static void SetLocalScale(this Transform t, float x, float y, float z)
		{
			t.localScale = new Vector3(x, y, z);
		}
		public static void SetLocalScaleX(this Transform t, float x)
		{
			t.localScale = t.localScale.WithX(x);
		}
		public static void SetLocalScaleY(this Transform t, float y)
		{
			t.localScale = t.localScale.WithY(y);
		}
		public static void SetLocalScaleZ(this Transform t, float z)
		{
			t.localScale = t.localScale.WithZ(z);
		}
		/// <summary>
		/// A scale axis between 0 and 1, such as 0.5, floors to 0.
		/// </summary>
		public static void FloorLocalScale(this Transform t)
		{
			t.localScale = t.localScale.Floored();
		}
		#endregion
	}
}
