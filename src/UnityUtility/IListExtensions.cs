/*
 * Picks an element at random via GlobalRandom; on an empty list, Next(0) yields 0 and indexing
 * throws.
 */
using System.Collections.Generic;

namespace UnityUtility
{
	public static class IListExtensions
	{
		public static T GetRandomItem<T>(this IList<T> list)
		{
			return list[GlobalRandom.Next(list.Count)];
		}
	}
}
