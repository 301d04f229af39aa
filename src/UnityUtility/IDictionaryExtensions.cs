/*
 * Returns true if every value satisfies match, stopping at the first one that fails; an empty
 * dictionary gives true.
 */
using System;
using System.Collections.Generic;

namespace UnityUtility
{
	public static class IDictionaryExtensions
	{
		public static bool TrueForAll<TKey, TValue>(this IDictionary<TKey, TValue> dic, Predicate<TValue> match)
		{
			foreach (var pair in dic)
				if (!match(pair.Value))
					return false;
			return true;
		}
	}
}
