/*
 * Names more locale text keys as constants, each value equal to its name. The keys ending in Error
 * name validation messages for the matching profile field (address, email, full name, phone), and
 * the rest name labels and results of the settings and user update screens. Being const, the
 * values are copied into callers when they compile.
 */
namespace EvbeNex.Core.Constants
{
    /// <summary>
    /// Keys of the locale texts
    /// </summary>
    public static class LocalizeKey
    {
        /// <summary>
        /// A field's label key and its error keys share a stem. Address goes with
        /// AddressLengthError, and Email goes with EmailInvalidError and EmailLengthError.
        /// </summary>
        public const string Address = "Address";
        public const string AddressLengthError = "AddressLengthError";
        public const string ChangeInfor = "ChangeInfor";
        public const string Choose = "Choose";
        public const string Email = "Email";
        public const string EmailInvalidError = "EmailInvalidError";
        public const string EmailLengthError = "EmailLengthError";
        public const string FullName = "FullName";
        public const string FullNameBlankError = "FullNameBlankError";
        public const string FullNameLengthError = "FullNameLengthError";
        public const string MoreInfor = "MoreInfor";
        public const string NewNews = "NewNews";
        public const string NewProduct = "NewProduct";
        public const string NotificationSetting = "NotificationSetting";
        public const string Phone = "Phone";
        public const string PhoneNumberInValidError = "PhoneNumberInValidError";
        public const string Province = "Province";
        public const string SelectDisplayType = "SelectDisplayType";
        public const string SettingUpdateFailed = "SettingUpdateFailed";
        public const string Settings = "Settings";
        public const string TutorialsByTag = "TutorialsByTag";
        /// <summary>
        /// This key and the next one are a pair, for a failed and a successful user update.
        /// </summary>
        public const string UpdateUserFail = "UpdateUserFail";
        public const string UpdateUserSuccessfully = "UpdateUserSuccessfully";
        public const string Warning = "Warning";
        public const string WeightUnitSettingLabel = "WeightUnitSettingLabel";
    }
}
