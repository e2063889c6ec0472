/*
 * Shuffles a list or array in place: from the last slot down, each slot swaps with a random slot
 * at or below it (Fisher–Yates).
 */
using System.Collections.Generic;

/// <summary>
/// Small helpers. Shuffles draw from UnityEngine.Random, so a seeded run repeats.
/// </summary>
public static class FFTools
{
    public static void ShuffleList<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            // The int Range excludes its max, so i + 1 lets j equal i.
            int j = UnityEngine.Random.Range(0, i + 1);
            T swap = list[i];
            list[i] = list[j];
            list[j] = swap;
        }
    }

    public static void ShuffleArray<T>(T[] array)
    {
        for (int i = array.Length - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T swap = array[i];
            array[i] = array[j];
            array[j] = swap;
        }
    }
}
