using System.IO;
using UnityEngine;

namespace FenvaZo
{
    /// <summary>
    /// Where the cross promotion's downloaded files are kept.
    /// </summary>
    internal static class CacheManager
    {
        /// <summary>
        /// The cache folder of the file's own folder, ending with a separator.
        /// </summary>
        public static string GetCurrentDirectory(string filePath)
        {
            return Path.Combine(Application.persistentDataPath, "cache", Path.GetDirectoryName(filePath) ?? "") + Path.DirectorySeparatorChar;
        }
    }
}
