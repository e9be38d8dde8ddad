// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvbeNex.Api
{
    /// <summary>
    /// AccountApiConfig: log-in (username, phone with an SMS code, guest), token check, user info, logout, devices; the CMS's Pro approval
    /// </summary>
    public static class AccountRoutes
    {
        private const int CodesPerDay = 5;
        private const string PhoneRegex = @"^([+]?)\d{9,15}$";
        private static readonly UserRole[] StaffRoles = { UserRole.Sales, UserRole.Rep, UserRole.SalesAccountant };
        private static readonly TimeSpan CodeLifetime = TimeSpan.FromMinutes(5);

        public static void Map(WebApplication app, Store store)
        {
            var config = new AccountApiConfig();

            app.MapApi("POST", config.LoginByUsername, false, store, request => LoginByUsername(store, request.Args[0], request.Args[1]));
            app.MapApi("POST", config.RequestSendingOTP, false, store, request => RequestSendingOtp(store, request.Args[0]));
            app.MapApi("POST", config.LoginByPhone, false, store, request => LoginByPhone(store, request.Args[0], request.Args[1]));
            app.MapApi("GET", config.IsTokenValid, false, store, request => ApiRoute.Json(request.User != null && !request.User.Locked));
            app.MapApi("GET", config.GetUserInfo, true, store, request => ApiRoute.Json(request.User.User));
            app.MapApi("GET", config.Logout, false, store, request => Logout(store, request.Args[0]));
            app.MapApi("POST", config.RegisterDevice, true, store, request => RegisterDevice(store, request.User, request.Body<DeviceInfoDto>()));
            app.MapApi("POST", config.UnregisterDevice, false, store, request => UnregisterDevice(store, request.Body<DeviceInfoDto>()));

            var provinces = Store.LoadSeed<Dictionary<Country, List<Location>>>("Provinces");
            ProvinceRoutes.Map(app, store, provinces);
            var resets = new Dictionary<string, PasswordReset>(StringComparer.OrdinalIgnoreCase);
            app.MapApi("POST", config.RegisterByPhoneNumber, false, store, request => RegisterByPhoneNumber(store, request.Args[0]));
            app.MapApi("POST", config.RegisterByUsername, false, store, request => RegisterByUsername(store, request.Args));
            app.MapApi("POST", config.RequestForgotPasswordOTP, false, store, request => RequestForgotPasswordOtp(store, resets, request.Args[0], request.Args[1]));
            app.MapApi("POST", config.CheckValidForgotPasswordVerificationCode, false, store, request => CheckForgotPasswordCode(store, resets, request.Args[0], request.Args[1], request.Args[2]));
            app.MapApi("POST", config.CreatePassword, false, store, request => CreatePassword(store, resets, request.Args[0], request.Args[1]));
            app.MapApi("POST", config.ChangePassword, true, store, request => ChangePassword(store, request.User, request.Body<ChangePasswordDto>()));
            app.MapApi("PUT", config.Update, true, store, request => Update(store, provinces, request.User, request.Body<CustomerAppUserDto>()));
            app.MapApi("GET", config.DeleteAccount, true, store, request => DeleteAccount(store, request.User));
            app.MapApi("GET", config.GetUserAppProStatus, true, store, request => ApiRoute.Json((int)request.User.User.ProRequestStatus));
            app.MapApi("GET", config.GetAllowOrder, true, store, request => ApiRoute.Json(request.User.User.AllowOrder));
            app.MapApi("GET", config.GetSalesManageOrdersPermission, true, store, request => ApiRoute.Json(StaffRoles.Contains(request.User.User.Role)));
            app.MapApi("POST", config.UpdateNotificationSetting, true, store, request => UpdateNotificationSetting(store, request.User, request.Body<NotificationSetting>()));
            app.MapApi("POST", config.ChangLanguage, true, store, request => ApiRoute.Json(true));

            // the company's CMS, where staff approve a pending Pro request (no app URL does it): POST /cms/prorequests/<username>/approve
            app.MapPost("/cms/prorequests/{username}/approve", (string username) =>
            {
                lock (store.Lock)
                {
                    var account = store.Users.FirstOrDefault(x => x.User.Username == username && x.User.ProRequestStatus == ProRequestStatus.Pending);
                    if (account == null)
                    {
                        return Results.NotFound();
                    }

                    account.User.ProRequestStatus = ProRequestStatus.Approved;
                    return Results.Ok();
                }
            });
        }

        #region log-in

        /// <summary>
        /// 200 with the LoginResult; 404 for an unknown username or a wrong password; 403 when the account is locked
        /// </summary>
        private static IResult LoginByUsername(Store store, string username, string passwordHash)
        {
            lock (store.Lock)
            {
                var account = store.Users.FirstOrDefault(x => string.Equals(x.User.Username, username, StringComparison.OrdinalIgnoreCase));
                if (account == null || !string.Equals(account.PasswordHash, passwordHash, StringComparison.OrdinalIgnoreCase))
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                return LoginResultOf(store, account);
            }
        }

        /// <summary>
        /// Sends a 6-digit code to a known phone (printed on the console: the SMS gateway), at most 5 a day;
        /// the answer is a ResponseMessage whose Data is the VerifyUserAppAccountStatus
        /// </summary>
        private static IResult RequestSendingOtp(Store store, string phoneNumber)
        {
            lock (store.Lock)
            {
                if (string.IsNullOrWhiteSpace(phoneNumber))
                {
                    return Status(HttpStatusCode.BadRequest, VerifyUserAppAccountStatus.NullOrEmpty);
                }

                var account = store.Users.FirstOrDefault(x => x.User.PhoneNumber == phoneNumber);
                if (account == null)
                {
                    return Status(HttpStatusCode.NotFound, VerifyUserAppAccountStatus.NotFound);
                }

                if (account.Locked)
                {
                    return Status(HttpStatusCode.Forbidden, VerifyUserAppAccountStatus.AccountLocked);
                }

                if (!store.SentCodes.TryGetValue(phoneNumber, out var sent))
                {
                    sent = new SentCode();
                    store.SentCodes[phoneNumber] = sent;
                }

                sent.SentTimes.RemoveAll(x => x.Date != DateTime.Now.Date);
                if (sent.SentTimes.Count >= CodesPerDay)
                {
                    return Status(HttpStatusCode.TooManyRequests, VerifyUserAppAccountStatus.Limit);
                }

                sent.Code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
                sent.ExpiresAt = DateTime.Now + CodeLifetime;
                sent.SentTimes.Add(DateTime.Now);
                Console.WriteLine($"[SMS to {phoneNumber}] Your EvbeNex code is {sent.Code}");
                return Status(HttpStatusCode.OK, VerifyUserAppAccountStatus.Success);
            }
        }

        /// <summary>
        /// 200 with the LoginResult for the last code sent to the phone (used once) or the account's standing code;
        /// 404 for an unknown phone, 401 for a wrong or expired code, 403 when locked
        /// </summary>
        private static IResult LoginByPhone(Store store, string phoneNumber, string code)
        {
            lock (store.Lock)
            {
                var account = store.Users.FirstOrDefault(x => x.User.PhoneNumber == phoneNumber);
                if (account == null)
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                var isStandingCode = account.StandingCode != null && account.StandingCode == code;
                if (!isStandingCode)
                {
                    if (!store.SentCodes.TryGetValue(phoneNumber, out var sent) || sent.Code == null || sent.Code != code || sent.ExpiresAt < DateTime.Now)
                    {
                        return Results.StatusCode(StatusCodes.Status401Unauthorized);
                    }

                    sent.Code = null;
                }

                return LoginResultOf(store, account);
            }
        }

        private static IResult LoginResultOf(Store store, Account account)
        {
            if (account.Locked)
            {
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            }

            return ApiRoute.Json(new LoginResult { User = account.User, AccessToken = store.IssueToken(account) });
        }

        private static IResult Status(HttpStatusCode statusCode, VerifyUserAppAccountStatus status)
            => ApiRoute.Json(new ResponseMessage(statusCode, statusCode == HttpStatusCode.OK ? null : status.ToString(), (int)status));

        #endregion

        #region session and devices

        /// <summary>
        /// Ends the session of the token given in the url
        /// </summary>
        private static IResult Logout(Store store, string token)
        {
            lock (store.Lock)
            {
                return ApiRoute.Json(token != null && store.Tokens.Remove(token));
            }
        }

        /// <summary>
        /// Keeps the device (push token, OS, app version, language) under the user; a device re-registered replaces its old entry
        /// </summary>
        private static IResult RegisterDevice(Store store, Account account, DeviceInfoDto device)
        {
            if (string.IsNullOrEmpty(device?.DeviceId))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                store.Users.ForEach(x => x.Devices.RemoveAll(d => d.DeviceId == device.DeviceId));
                account.Devices.Add(device);
                return ApiRoute.Json(true);
            }
        }

        /// <summary>
        /// Forgets the device, whoever it was registered under (the app sends it while logging out)
        /// </summary>
        private static IResult UnregisterDevice(Store store, DeviceInfoDto device)
        {
            lock (store.Lock)
            {
                var removed = device?.DeviceId != null && store.Users.Sum(x => x.Devices.RemoveAll(d => d.DeviceId == device.DeviceId)) > 0;
                return ApiRoute.Json(removed);
            }
        }

        #endregion

        #region registration and password

        /// <summary>
        /// A new end user (Vietnam) with this phone, then a code sent to it as for a log-in; Data is the VerifyUserAppAccountStatus
        /// </summary>
        private static IResult RegisterByPhoneNumber(Store store, string phoneNumber)
        {
            lock (store.Lock)
            {
                if (string.IsNullOrWhiteSpace(phoneNumber))
                {
                    return Status(HttpStatusCode.BadRequest, VerifyUserAppAccountStatus.NullOrEmpty);
                }

                if (!Regex.IsMatch(phoneNumber, PhoneRegex))
                {
                    return Status(HttpStatusCode.BadRequest, VerifyUserAppAccountStatus.InValidPhone);
                }

                if (store.Users.Any(x => x.User.PhoneNumber == phoneNumber))
                {
                    return Status(HttpStatusCode.Conflict, VerifyUserAppAccountStatus.Exists);
                }

                store.Users.Add(NewAccount(phoneNumber, null, null, null, null, Country.VN));
                Console.WriteLine($"[registered] {phoneNumber}");
                return RequestSendingOtp(store, phoneNumber);
            }
        }

        /// <summary>
        /// A new end user (Cambodia) with username, email and password hash: 201 UserNotLogin; 409 UserConflict when the
        /// username or the email is taken, Conflict when the phone is
        /// </summary>
        private static IResult RegisterByUsername(Store store, string[] args)
        {
            var (phoneNumber, username, email, passwordHash, fullName) = (args[0], args[1], args[2], args[3], args[4]);
            lock (store.Lock)
            {
                if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(email) || string.IsNullOrWhiteSpace(passwordHash))
                {
                    return Status(HttpStatusCode.BadRequest, VerifyUserAppAccountStatus.NullOrEmpty);
                }

                if (store.Users.Any(x => string.Equals(x.User.Username, username, StringComparison.OrdinalIgnoreCase)
                                         || string.Equals(x.User.Email, email, StringComparison.OrdinalIgnoreCase)))
                {
                    return Status(HttpStatusCode.Conflict, VerifyUserAppAccountStatus.UserConflict);
                }

                phoneNumber = string.IsNullOrWhiteSpace(phoneNumber) ? null : phoneNumber.Trim();
                if (phoneNumber != null && store.Users.Any(x => x.User.PhoneNumber == phoneNumber))
                {
                    return Status(HttpStatusCode.Conflict, VerifyUserAppAccountStatus.Conflict);
                }

                store.Users.Add(NewAccount(phoneNumber, username, email, fullName, passwordHash, Country.CAM));
                Console.WriteLine($"[registered] {username} <{email}>");
                return ApiRoute.Json(new ResponseMessage(HttpStatusCode.Created, null, (int)VerifyUserAppAccountStatus.UserNotLogin), StatusCodes.Status201Created);
            }
        }

        private static Account NewAccount(string phoneNumber, string username, string email, string fullName, string passwordHash, Country country)
        {
            return new Account
            {
                PasswordHash = passwordHash,
                User = new CustomerAppUserDto
                {
                    Id = Guid.NewGuid(),
                    Username = username,
                    Email = email,
                    FullName = string.IsNullOrWhiteSpace(fullName) ? null : fullName,
                    PhoneNumber = phoneNumber,
                    Role = UserRole.EndUser,
                    Country = country,
                    WarningNotificationEnabled = true,
                    ProductNotificationEnabled = true,
                    NewsNotificationEnabled = true
                }
            };
        }

        /// <summary>
        /// Mails a 6-digit code (printed on the console: the mail server) to the account of this username and email
        /// </summary>
        private static IResult RequestForgotPasswordOtp(Store store, Dictionary<string, PasswordReset> resets, string username, string email)
        {
            lock (store.Lock)
            {
                var account = AccountOf(store, username, email);
                if (account == null)
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                if (account.Locked)
                {
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                }

                var sent = resets[username] = new PasswordReset
                {
                    Code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6"),
                    ExpiresAt = DateTime.Now + CodeLifetime
                };
                Console.WriteLine($"[mail to {account.User.Email}] Your EvbeNex verification code is {sent.Code}");
                return Results.StatusCode(StatusCodes.Status200OK);
            }
        }

        /// <summary>
        /// 200 when the code is the last one mailed and still valid (the password may then be created once); 404 unknown account, 401 wrong code
        /// </summary>
        private static IResult CheckForgotPasswordCode(Store store, Dictionary<string, PasswordReset> resets, string username, string email, string code)
        {
            lock (store.Lock)
            {
                if (AccountOf(store, username, email) == null)
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                if (!resets.TryGetValue(username, out var sent) || sent.Code != code || sent.ExpiresAt < DateTime.Now)
                {
                    return Results.StatusCode(StatusCodes.Status401Unauthorized);
                }

                sent.IsChecked = true;
                return Results.StatusCode(StatusCodes.Status200OK);
            }
        }

        /// <summary>
        /// The new password hash, only right after a checked code (401 otherwise)
        /// </summary>
        private static IResult CreatePassword(Store store, Dictionary<string, PasswordReset> resets, string username, string passwordHash)
        {
            lock (store.Lock)
            {
                var account = store.Users.FirstOrDefault(x => string.Equals(x.User.Username, username, StringComparison.OrdinalIgnoreCase));
                if (account == null || string.IsNullOrEmpty(passwordHash) || !resets.TryGetValue(username, out var sent)
                    || !sent.IsChecked || sent.ExpiresAt < DateTime.Now)
                {
                    return Results.StatusCode(account == null ? StatusCodes.Status404NotFound : StatusCodes.Status401Unauthorized);
                }

                resets.Remove(username);
                account.PasswordHash = passwordHash;
                return Results.StatusCode(StatusCodes.Status200OK);
            }
        }

        private static Account AccountOf(Store store, string username, string email)
            => store.Users.FirstOrDefault(x => string.Equals(x.User.Username, username, StringComparison.OrdinalIgnoreCase)
                                               && string.Equals(x.User.Email, email, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Both values are MD5 hashes; a wrong current password is a 400 (a 401 would end the session)
        /// </summary>
        private static IResult ChangePassword(Store store, Account account, ChangePasswordDto change)
        {
            lock (store.Lock)
            {
                if (string.IsNullOrEmpty(change?.NewPassword) || !string.Equals(account.PasswordHash, change.CurrentPassword, StringComparison.OrdinalIgnoreCase))
                {
                    return ApiRoute.Json(new ResponseMessage(HttpStatusCode.BadRequest, "Wrong current password"), StatusCodes.Status400BadRequest);
                }

                account.PasswordHash = change.NewPassword;
                return ApiRoute.Json(new ResponseMessage(HttpStatusCode.OK));
            }
        }

        #endregion

        #region account info and settings

        /// <summary>
        /// Takes the editable fields (name, email, address, province, phone) and answers the user as now stored
        /// </summary>
        private static IResult Update(Store store, Dictionary<Country, List<Location>> provinces, Account account, CustomerAppUserDto changed)
        {
            lock (store.Lock)
            {
                if (changed == null || string.IsNullOrWhiteSpace(changed.FullName))
                {
                    return Results.StatusCode(StatusCodes.Status400BadRequest);
                }

                var location = changed.LocationId.HasValue ? ProvinceRoutes.Find(provinces, changed.LocationId.Value) : null;
                var phoneNumber = string.IsNullOrWhiteSpace(changed.PhoneNumber) ? null : changed.PhoneNumber.Replace(" ", string.Empty);
                if ((changed.LocationId.HasValue && location == null)
                    || (phoneNumber != null && store.Users.Any(x => x != account && x.User.PhoneNumber == phoneNumber)))
                {
                    return Results.StatusCode(StatusCodes.Status409Conflict);
                }

                var user = account.User;
                user.FullName = changed.FullName.Trim();
                user.Email = changed.Email;
                user.Address = changed.Address;
                user.LocationId = location?.Id;
                user.Location = location;
                user.PhoneNumber = phoneNumber ?? user.PhoneNumber;
                return ApiRoute.Json(user);
            }
        }

        /// <summary>
        /// The account asked for its deletion: it is removed with its sessions
        /// </summary>
        private static IResult DeleteAccount(Store store, Account account)
        {
            lock (store.Lock)
            {
                store.Users.Remove(account);
                foreach (var token in store.Tokens.Where(x => x.Value == account.User.Id).Select(x => x.Key).ToList())
                {
                    store.Tokens.Remove(token);
                }

                Console.WriteLine($"[deleted] {account.User.Username ?? account.User.PhoneNumber}");
                return ApiRoute.Json(new ResponseMessage(HttpStatusCode.OK));
            }
        }

        private static IResult UpdateNotificationSetting(Store store, Account account, NotificationSetting setting)
        {
            if (setting == null)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                account.User.NewsNotificationEnabled = setting.NewsNotificationEnabled;
                account.User.ProductNotificationEnabled = setting.ProductNotificationEnabled;
                account.User.WarningNotificationEnabled = setting.WarningNotificationEnabled;
                return ApiRoute.Json(true);
            }
        }

        #endregion
    }

    /// <summary>
    /// A code mailed for a password reset; once checked, the password may be created
    /// </summary>
    public class PasswordReset
    {
        public string Code { get; set; }

        public DateTime ExpiresAt { get; set; }

        public bool IsChecked { get; set; }
    }
}
