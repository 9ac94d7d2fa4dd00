/*
 * Shuffles the array in place by swapping each position from the end with a random earlier index.
 */
using System;
using UnityEngine;

static class RandomExtensions {
    public static void Shuffle<T>(this System.Random rng, T[] array) {
        int n = array.Length;
        while (n > 1) {
            int k = rng.Next(n--);
            T temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
    }


}
