/*
 * Invokes an Action or Action<T> only when it is non-null, so callers skip the null check.
 */
using System;

namespace UnityUtility
{
	public static class EventExtensions
	{
		public static void SafeInvoke(this Action action)
		{
			if (action != null)
				action();
		}

		public static void SafeInvoke<T>(this Action<T> action, T arg)
		{
			if (action != null)
				action(arg);
		}
	}
}
