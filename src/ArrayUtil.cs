/*
 * Shuffles a list in place: going from the end, each slot swaps with a random slot at or before
 * it.
 */
using System.Collections.Generic;

public static class ArrayUtil
{
	/// <summary>Shuffles in place.</summary>
	public static void shuffleList<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T t = list[i];
			list[i] = list[j];
			list[j] = t;
		}
	}
}
