/*
 * Forms a key from CacheManager's directory for the given path followed by the path's file name.
 */
using System.IO;
using UnityEngine;

namespace FenvaZo
{
    internal static class PlayerPrefsUtils
    {
        public static string GetKey(string filePath) => CacheManager.GetCurrentDirectory(filePath) + Path.GetFileName(filePath);
    }
}
