namespace EvbeNex.Droid.Helpers
{
    /// <summary>
    /// MaxImageSizeBytes works out to 10 * 1024 * 1024 = 10,485,760 bytes.
    /// </summary>
    public static class AppConstants
    {
        /// <summary>The largest file a user may attach to a question or a visit report (10 MB).</summary>
        public const long MaxImageSizeBytes = 10 * 1024 * 1024;
    }
}
