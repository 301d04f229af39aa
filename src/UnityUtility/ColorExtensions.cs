/*
 * Returns a copy of a Color with one channel replaced and the others kept. Color is a struct, so
 * the original is unchanged; for example, Color.red.WithA(0.5f) gives (1, 0, 0, 0.5).
 */
using UnityEngine;

namespace UnityUtility {
	public static class ColorExtensions
	{
		public static Color WithA(this Color color, float a)
		{
			return new Color(color.r, color.g, color.b, a);
		}

		public static Color WithR(this Color color, float r)
		{
			return new Color(r, color.g, color.b, color.a);
		}

		public static Color WithG(this Color color, float g)
		{
			return new Color(color.r, g, color.b, color.a);
		}

		public static Color WithB(this Color color, float b)
		{
			return new Color(color.r, color.g, b, color.a);
		}
	}
}
