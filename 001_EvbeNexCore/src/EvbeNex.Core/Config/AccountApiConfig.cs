/*
 * Holds the relative urls of the account endpoints, each made by putting a route after one shared
 * prefix. Every property builds its string again on each read and the class holds no state, so any
 * instance gives the same urls. The {0}, {1}… items are composite format slots that a caller fills
 * in order with the values the query string names; routes without slots take no query values here.
 */
namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for the account: log-in, registration, password, device and user settings
    /// </summary>
    public class AccountApiConfig
    {
        /// <summary>
        /// Prefix of every url below, ending in a slash so a route can follow it directly: Base +
        /// "logout?token={0}" gives "api/account/logout?token={0}".
        /// </summary>
        private const string Base = "api/account/";

        /// <summary>
        /// Two slots, filled in this order: {0} is the phone number and {1} is the confirmation
        /// code.
        /// </summary>
        public string LoginByPhone => Base + "loginbyphone?phonenumber={0}&confirmedcode={1}";
        public string LoginByUsername => Base + "loginbyusername?username={0}&password={1}";
        public string RequestSendingOTP => Base + "requestsendingotp?phonenumber={0}";
        public string RegisterByPhoneNumber => Base + "registerbyphonenumber?phonenumber={0}";
        /// <summary>
        /// Five slots in a fixed order: phone number, username, email, password, full name. The
        /// values passed must follow this order.
        /// </summary>
        public string RegisterByUsername => Base + "registerbyusername?phonenumber={0}&username={1}&email={2}&password={3}&fullname={4}";
        public string RequestForgotPasswordOTP => Base + "requestforgotpasswordotp?username={0}&email={1}";
        public string CheckValidForgotPasswordVerificationCode => Base + "checkvalidforgotpasswordverificationcode?username={0}&email={1}&verificationcode={2}";
        public string CreatePassword => Base + "createpassword?username={0}&password={1}";
        public string ChangePassword => Base + "changepassword";
        public string Logout => Base + "logout?token={0}";
        public string IsTokenValid => Base + "istokenvalid";
        public string GetUserInfo => Base + "getuserinfo";
        public string Update => Base + "update";
        public string DeleteAccount => Base + "deleteaccount";
        public string GetUserAppProStatus => Base + "getuserappprostatus";
        public string GetAllowOrder => Base + "getalloworder";
        public string GetSalesManageOrdersPermission => Base + "getsalesmanageorderspermission";
        public string UpdateNotificationSetting => Base + "updatenotificationsetting";
        public string ChangLanguage => Base + "changlanguage";
        public string RegisterDevice => Base + "registerdevice";
        public string UnregisterDevice => Base + "unregisterdevice";
    }
}
