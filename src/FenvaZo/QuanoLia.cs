namespace FenvaZo
{
    /// <summary>
    /// Counts the full-screen ads shown in this session.
    /// </summary>
    internal static class QuanoLia
    {
        public static int FsShown { get; private set; }
        public static int RvShown { get; private set; }

        public static void OnFsShown()
        {
            FsShown++;
        }

        public static void OnRvShown()
        {
            RvShown++;
        }
    }
}
