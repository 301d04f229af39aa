using System;

namespace UnityUtility
{
	public static class EventExtensions
	{
		/// <summary>
		/// Invokes the delegate only when it is non-null, so a null action is a no-op.
		/// </summary>
		public static void SafeInvoke(this Action action)
		{
			Action handler = action;
			if (handler != null)
				handler();
		}

		public static void SafeInvoke<T>(this Action<T> action, T arg)
		{
			Action<T> handler = action;
			if (handler != null)
				handler(arg);
		}
	}
}
