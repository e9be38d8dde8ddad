/*
 * Names the locale text keys as constants. Each value equals its constant's name, so a key can be
 * looked up by writing the constant in place of a bare string.
 */
namespace EvbeNex.Core.Constants
{
    /// <summary>
    /// Keys of the locale texts
    /// </summary>
    public static class LanguageKeys
    {
        /// <summary>
        /// Being const, these values are copied into calling assemblies when they compile. Changing
        /// a value only reaches a caller once that caller is rebuilt.
        /// </summary>
        public const string AddedToFavorite = "AddedToFavorite";
        public const string All = "All";
        public const string ErrorOccurred = "ErrorOccurred";
        public const string FilterAnswered = "FilterAnswered";
        public const string FilterReceived = "FilterReceived";
        public const string LoginRequired = "LoginRequired";
        public const string New = "New";
        public const string NoData = "NoData";
        public const string None = "None";
        public const string Product = "Product";
        public const string ProductFavorite = "ProductFavorite";
        public const string RemovedFromFavorite = "RemovedFromFavorite";
        public const string Sent = "Sent";
    }
}
