/*
 * Account operations: logout, user update, device registration, token check, notification
 * settings, pro status, language and order permissions, then phone OTP login and registration,
 * username registration, password recovery and change, user info and deletion. Logout, UpdateUser,
 * RegisterDeviceIfNeeded, UnregisterDevice and IsTokenValid are synchronous; the rest return
 * tasks.
 */
using System.Threading.Tasks;
using EvbeNex.Core.Enums;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IAccountService
    {
        void Logout(string token);
        ApiStatus UpdateUser(UserDto user);
        void RegisterDeviceIfNeeded();
        void UnregisterDevice();
        bool IsTokenValid();
        Task<bool> UpdateNotificationSetting(bool newNewsValue, bool newProductValue, bool warningValue);
        Task<ProRequestStatus> GetUserAppProStatus();
        Task<bool> ChangeLanguage();
        Task<bool> GetAllowOrder();
        Task<bool> GetSalesManageOrdersPermission();

        Task<ResponseMessage> RequestSendingOTP(string phoneNumber);
        Task<AccountStatus> LoginByGuestPhoneNumber(string phoneNumber, string confirmedCode);
        Task<AccountStatus> LoginByUsername(string phoneNumber, string confirmedCode);
        /// <summary>
        /// Unlike the other two login calls, which yield an AccountStatus, this one returns a plain
        /// Task with no result.
        /// </summary>
        Task LoginByUserPhoneNumber(string phoneNumber, string confirmedCode);

        Task<ResponseMessage> RegisterByPhoneNumber(string phoneNumber);
        Task<ResponseMessage> RegisterByUsername(string phoneNumber, string username, string email, string password, string fullName);
        /// <summary>
        /// The forgot-password members all take the username, with email also taken by the first
        /// two; the verification check adds the code.
        /// </summary>
        Task<AccountStatus> RequestForgotPasswordOTP(string username, string email);
        Task<AccountStatus> CheckValidForgotPasswordVerificationCode(string username, string email, string verificationCode);
        Task<AccountStatus> CreatePassword(string username, string password);
        Task<ResponseMessage> ChangePassword(string currentPassword, string newPassword);

        Task<UserDto> GetUserInfo();
        Task<ResponseMessage> DeleteAccount();
    }
}
