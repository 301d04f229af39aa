/*
 * Shortcuts for adding or getting components through any Component, and a bounds search that
 * merges the world bounds of enabled colliders and, with the Renderer flag, enabled renderers on
 * child objects.
 */
using System;
using UnityEngine;

namespace UnityUtility
{
	public static class ComponentExtensions
	{
		public static T AddComponent<T>(this Component component) where T : Component
		{
			return component.gameObject.AddComponent<T>();
		}

		public static T GetOrAddComponent<T>(this Component component) where T : Component
		{
			return component.gameObject.GetOrAddComponent<T>();
		}

		public static Bounds GetBoundsOfChildrenInLocalSpace(this Component component, BoundsSearchFlags flags = BoundsSearchFlags.Renderer)
		{
			var bounds = component.GetBoundsOfChildrenInWorldSpace(flags);
			// The Vector3 converts to a Vector4 with w 0, so the matrix applies rotation and scale
			// but no translation; subtracting the position first supplies the offset.
			bounds.center = component.transform.worldToLocalMatrix * (bounds.center - component.transform.position);
			bounds.size = component.transform.worldToLocalMatrix * bounds.size;
			return bounds;
		}

		public static Bounds GetBoundsOfChildrenInWorldSpace(this Component component, BoundsSearchFlags flags = BoundsSearchFlags.Renderer)
		{
			// Stays null until the first box is found, so the result is not stretched to include
			// an empty box at the origin.
			Bounds? bounds = null;

			// Find colliders
			var parentCollider = component.GetComponent<Collider>();
			// Colliders are gathered whatever the flags are. GetComponentsInChildren also returns
			// the root's own component, which the check below skips.
			foreach (var childCollider in component.GetComponentsInChildren<Collider>())
			{
				// Ignore root
				if (childCollider == parentCollider || !childCollider.enabled)
					continue;

				bounds = Encapsulate(bounds, childCollider.bounds);
			}

			// Find renderers
			var parentRenderer = component.GetComponent<Renderer>();
			// Renderers are added only when the Renderer bit is set, which includes All.
			if ((flags & BoundsSearchFlags.Renderer) == BoundsSearchFlags.Renderer)
				foreach (var childRenderer in component.GetComponentsInChildren<Renderer>())
				{
					// Ignore root
					if (childRenderer == parentRenderer || !childRenderer.enabled)
						continue;

					bounds = Encapsulate(bounds, childRenderer.bounds);
				}

			// If nothing was found, return empty bounds
			bounds = bounds ?? new Bounds();
			return bounds.Value;
		}

		/// <summary>
		/// Bounds is a struct, so the grown copy is what gets returned.
		/// </summary>
		static Bounds Encapsulate(Bounds? bounds, Bounds boundsToAdd)
		{
			if (bounds.HasValue)
			{
				var value = bounds.Value;
				value.Encapsulate(boundsToAdd);
				bounds = value;
			}
			else
				bounds = boundsToAdd;

			return bounds.Value;
		}

		[Flags]
		public enum BoundsSearchFlags
		{
			/// <summary>
			/// Collider is zero and cannot be tested as a bit, and All has the same value as
			/// Renderer.
			/// </summary>
			Collider = 0,
			Renderer = 1 << 0,

			All = Renderer | 0
		}
	}
}
