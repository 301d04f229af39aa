/*
 * Sends every call to one shared System.Random, created once in the static constructor with its
 * default seed, so all callers draw from a single sequence.
 */
using System;

namespace UnityUtility
{
	public class GlobalRandom
	{
	    static readonly System.Random SharedRandom;

	    static GlobalRandom()
	    {
	        SharedRandom = new Random();
	    }

	    /// <summary>
	    /// Returns a value from 0 up to maxValue minus 1, and throws if maxValue is negative.
	    /// </summary>
	    public static int Next(int maxValue)
	    {
	        return SharedRandom.Next(maxValue);
	    }

	    /// <summary>
	    /// minValue is inclusive and maxValue exclusive: Next(1, 4) yields 1, 2 or 3.
	    /// </summary>
	    public static int Next(int minValue, int maxValue)
	    {
	        return SharedRandom.Next(minValue, maxValue);
	    }

	    public static int Next()
	    {
	        return SharedRandom.Next();
	    }

	    public static void NextBytes(byte[] buffer)
	    {
	        SharedRandom.NextBytes(buffer);
	    }

	    public static double NextDouble()
	    {
	        return SharedRandom.NextDouble();
	    }
	}
}
