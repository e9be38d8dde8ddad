/*
 * Holds named constants used as keys into the locale texts, so callers look texts up through a
 * checked name rather than a literal string.
 */
namespace EvbeNex.Core.Models.Localization
{
    /// <summary>
    /// Keys of the locale texts
    /// </summary>
    public static class LocalizedTextKey
    {
        /// <summary>
        /// Each value equals its constant's name and must equal the resource key. Renaming a
        /// constant while leaving its value unchanged keeps lookups working.
        /// </summary>
        public const string Account = "Account";
        public const string AccountInfo = "AccountInfo";
        public const string Address = "Address";
        public const string Change = "Change";
        public const string DeleteAccountFailed = "DeleteAccountFailed";
        public const string Email = "Email";
        public const string FullName = "FullName";
        public const string Logout = "Logout";
        public const string LogoutConfirmQuestion = "LogoutConfirmQuestion";
        public const string Phone = "Phone";
        public const string Province = "Province";
        public const string RequestAccountDeletion = "RequestAccountDeletion";
        public const string RequestAccountDeletionMessage = "RequestAccountDeletionMessage";
        public const string SelectDisplayType = "SelectDisplayType";
    }
}
