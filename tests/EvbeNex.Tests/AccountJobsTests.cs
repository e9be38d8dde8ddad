/*
 * Drives the app's account screens end to end through a Phone, which plays scripted steps ("set" a
 * property, "run" a command, "on MasterViewModel run" to target the root screen, "back") and
 * exposes the top screen, the presenter's stack and what the phone showed. Each test instance
 * swaps Console.Out for a StringWriter in its constructor and puts the old writer back in Dispose,
 * so the server's console lines from one test collect in that test's own buffer. CodeSentTo pulls
 * the latest six-digit code for a phone or mail address out of that buffer, and Toasted checks a
 * toast by its localized text, so both depend on the steps played before them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using EvbeNex.Core.ViewModels;
using EvbeNex.Core.ViewModels.Accounts;
using EvbeNex.Core.ViewModels.Accounts.ForgotPasswords;
using EvbeNex.Core.ViewModels.NewsCore;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.Settings;
using EvbeNex.Core.ViewModels.Settings.AccountInfos;
using EvbeNex.Core.ViewModels.Settings.EditAccountInfos;
using EvbeNex.Shared.Enums;
using I18NPortable;
using Xunit;
using Host = AndroidHost.Program;

namespace EvbeNex.Tests
{
    /// <summary>
    /// Jobs A2–A18: the shell, log-in by phone, registration, password reset, log-out, settings, account info.
    /// The server's console stands in for the SMS and mail services: the codes are read from it.
    /// </summary>
    public sealed class AccountJobsTests : IDisposable
    {
        /// <summary>
        /// The full name the root screen must show after the phone 0901000004 logs in with its SMS
        /// code.
        /// </summary>
        private const string VnSalesName = "Phạm Thị Dung";

        /// <summary>
        /// Captured when the field initializers run, before the constructor redirects output, so
        /// Dispose can restore the writer that was in place.
        /// </summary>
        private readonly TextWriter _console = Console.Out;
        /// <summary>
        /// Collects everything written to the console for the life of this instance; xUnit builds a
        /// new instance per test, so codes printed in other tests never appear here.
        /// </summary>
        private readonly StringWriter _printed = new StringWriter();

        public AccountJobsTests()
        {
            // Must run before any Phone is created, or codes printed during log-in would go to the
            // old writer and CodeSentTo would find nothing.
            Console.SetOut(_printed);
        }

        /// <summary>
        /// xUnit disposes the instance after each test, even a failed one, so the console is always
        /// restored.
        /// </summary>
        public void Dispose() => Console.SetOut(_console);

        /// <summary>
        /// The last code the server "sent" to the phone or the mail address
        /// </summary>
        private string CodeSentTo(string address)
            => Regex.Matches(_printed.ToString(), Regex.Escape(address) + @"\] Your EvbeNex (?:verification )?code is (\d{6})").Last().Groups[1].Value;

        /// <summary>
        /// True when a toast showed the app's text of this key (in the language shown now)
        /// </summary>
        private static bool Toasted(Phone phone, string key) => phone.Saw("toast: " + I18N.Current[key]);

        #region the shell

        /// <summary>
        /// Each row gives a role's credentials and its bottom-menu screens in menu order, comma
        /// separated; camfarmer and vnsupport have a single tab each.
        /// </summary>
        [Theory]
        [InlineData("vnsales", "Sales123", "MyCustomerListViewModel,VisitMainViewModel,NewsMainViewModel,ProductsMainViewModel,SettingsViewModel")]
        [InlineData("vnmanager", "Manager123", "VisitMainViewModel,NewsMainViewModel,ProductsMainViewModel,SettingsViewModel")]
        [InlineData("vncustomer", "Customer123", "ProCustomerViewModel,NewsMainViewModel,ProductsMainViewModel,SupportMainViewModel,SettingsViewModel")]
        [InlineData("camfarmer", "Farmer123", "CustomerProRequestViewModel")]
        [InlineData("vnsupport", "Support123", "QuestionsSupporterViewModel")]
        public void A2_EachBottomMenuItemOpensTheTabOfTheRole(string username, string password, string tabs)
        {
            using var phone = new Phone().LogIn(username, password);
            var expected = tabs.Split(',');
            // Index i in the split list is also the menu item index, so for vnsales
            // MenuItemViewModels[4] must open SettingsViewModel.
            for (var i = 0; i < expected.Length; i++)
            {
                phone.Play($"on MasterViewModel run MenuItemViewModels[{i}].ItemClickCommand");
                Assert.Equal(expected[i], phone.Top.GetType().Name);
                // Going back before the next item returns to MasterViewModel, so every command
                // starts from the same state.
                phone.Play("back");
            }
        }

        [Fact]
        public void A2_LeftMenuTopBarAndDeepLinksOpenTheirScreens()
        {
            using var phone = new Phone().LogIn("vnsales", "Sales123");
            // Pairs of a MasterViewModel command and the view model type name it must put on top;
            // in the last pair a link follows the handler name, and that deep link must open the
            // same list as the sales staff's first tab.
            var screens = new[]
            {
                ("MyOrderClickCommand", "SalesStaffOrderListViewModel"), ("OrderClickCommand", "OrderViewModel"),
                ("VideoClickCommand", "VideoListViewModel"), ("RatingClickCommand", "PopupRateAppViewModel"),
                ("AppInfoClickCommand", "AboutViewModel"), ("OpenCreateVisitViewCommand", "CreateVisitViewModel"),
                ("UniversalLinkClickHandler https://evbenex.example/applinks/MyCustomers", "MyCustomerListViewModel")
            };
            foreach (var (command, screen) in screens)
            {
                phone.Play("on MasterViewModel run " + command);
                Assert.Equal(screen, phone.Top.GetType().Name);
                phone.Play("back");
            }
        }

        [Fact]
        public void A2_GuestsMustLogInForTheirOrders()
        {
            // A guest session leaves the news tab on top; asking for orders from it must not
            // navigate away.
            using var phone = new Phone().Play("run GuestLoginByUsernameCommand", "on MasterViewModel run MyOrderClickCommand");
            Assert.IsType<NewsMainViewModel>(phone.Top);
            // Toasted looks the key up in I18N.Current, so the expected text follows whichever
            // language the app shows at that moment.
            Assert.True(Toasted(phone, "LoginRequired"));
        }

        [Fact]
        public void A2_LeftMenuOpensTheTerms_A16_TheFirstLogInsLanguageIsKeptAndTheButtonsSwitchIt()
        {
            using var phone = new Phone().LogIn("vnfarmer", "Farmer123");
            // The relaunch checks what the app restores: the root screen comes back with English
            // selected, as the last menu title "Settings" shows.
            phone.Relaunch();
            // Stack[0] is the root screen; this one instance is read after each language command
            // below.
            var master = (MasterViewModel)Host.Presenter.Stack[0];
            Assert.False(master.IsVietnameseClicked);
            Assert.Equal("Settings", master.MenuItemViewModels.Last().MenuTitle);
            phone.Play("on MasterViewModel run VnClickCommand");
            Assert.True(master.IsVietnameseClicked);
            // Only a difference is checked for Vietnamese, so the test does not depend on the
            // translated title.
            Assert.NotEqual("Settings", master.MenuItemViewModels.Last().MenuTitle);

            phone.Play("on MasterViewModel run EnClickCommand");
            Assert.False(master.IsVietnameseClicked);
            Assert.Equal("Settings", master.MenuItemViewModels.Last().MenuTitle);

            phone.Play("on MasterViewModel run TermOfUseClickCommand");
            // The terms are read while English is shown, yet they must be the Vietnamese terms.
            Assert.Contains("in Vietnam", ((PopupTermOfUseViewModel)phone.Top).LicenseContent);
        }

        #endregion

        #region log-in by phone and registration

        [Fact]
        public void A3_A4_LogInWithThePhoneAndTheCodeSentBySms()
        {
            // A known number moves straight to the code screen, and its first SMS code is printed
            // to the console.
            using var phone = new Phone().Play("set PhoneNumber 0901000004", "run LoginByPhoneNumberCommand");
            Assert.IsType<PhoneVerificationViewModel>(phone.Top);

            // An all-zero code stands for one that was never sent; the screen must stay put and
            // toast.
            phone.Play("set ConfirmCode 000000", "run ConfirmCommand");
            Assert.IsType<PhoneVerificationViewModel>(phone.Top);
            Assert.True(Toasted(phone, "WrongConfirmCode"));

            phone.Play("run RequestNewCodeCommand");
            Assert.True(Toasted(phone, "ConfirmCodeSent"));

            // CodeSentTo takes the last match of "<address>] Your EvbeNex code is NNNNNN" (an
            // optional "verification " is allowed) in the captured output, so after
            // RequestNewCodeCommand it returns the newer code: for "0901000004] Your EvbeNex code
            // is 482913" it yields "482913". It throws when no such line was printed.
            phone.Play($"set ConfirmCode {CodeSentTo("0901000004")}", "run ConfirmCommand");
            Assert.Equal(VnSalesName, Assert.IsType<MasterViewModel>(Host.Presenter.Stack[0]).FullName);
            // The log-in screen must have been closed, not merely covered by the root screen.
            Assert.True(phone.Saw("[closed] LoginViewModel"));
        }

        [Fact]
        public void A4_TheSixthCodeOfADayIsRefused()
        {
            using var phone = new Phone().Play("set PhoneNumber 0901000003", "run LoginByPhoneNumberCommand");
            // Five requests after the code sent by LoginByPhoneNumberCommand make six attempts in
            // all.
            phone.Play(Enumerable.Repeat("run RequestNewCodeCommand", 5).ToArray());
            // Only five lines reach the console, the first code plus four resends, so the sixth
            // attempt of the day is refused with the toast below.
            Assert.Equal(5, Regex.Matches(_printed.ToString(), "0901000003\\] Your").Count);
            Assert.True(Toasted(phone, "VerifyPhoneNumber5TimesPerDay"));
        }

        [Theory]
        [InlineData("", "PhoneNumberBlankError")]
        [InlineData("12ab", "PhoneNumberInValidError")]
        [InlineData("0901000099", "LockedAccount")]
        public void A3_BlankInvalidOrLockedPhonesGetNoCode(string number, string message)
        {
            using var phone = new Phone().Play($"set PhoneNumber {number}", "run LoginByPhoneNumberCommand");
            Assert.IsType<LoginViewModel>(phone.Top);
            Assert.True(Toasted(phone, message));
            // No SMS line may appear, proving the refusal came before any code was sent.
            Assert.DoesNotContain("Your EvbeNex code", _printed.ToString());
        }

        [Fact]
        public void A3_AnUnknownPhoneIsOfferedTheRegistration()
        {
            // An unknown number gets a popup offering registration instead of a code.
            using var phone = new Phone().Play("set PhoneNumber 0907777777", "run LoginByPhoneNumberCommand");
            Assert.IsType<PopupPhoneNotExistsViewModel>(phone.Top);

            phone.Play("run OkClickCommand");
            // Confirming the popup carries the typed number into the registration form.
            Assert.Equal("0907777777", Assert.IsType<PhoneRegistrationViewModel>(phone.Top).PhoneNumberText);
        }

        [Fact]
        public void A7_RegisterANewPhoneThenLogInWithItsCode()
        {
            using var phone = new Phone().Play("run RegisterByPhoneNumberCommand", "set PhoneNumberText 0907654321", "run RegisterCommand");
            Assert.IsType<PhoneVerificationViewModel>(phone.Top);

            // The account info after the first log-in must show the registered number, proving the
            // account was created with it.
            phone.Play($"set ConfirmCode {CodeSentTo("0907654321")}", "run ConfirmCommand", "on MasterViewModel run AccountInfoClickCommand");
            Assert.Equal("0907654321", ((VietAccountInfoViewModel)phone.Top).PhoneValue);
        }

        [Fact]
        public void A7_APhoneAlreadyRegisteredIsRefused_A10_TheTermsAreVietnams()
        {
            // 0901000001 is the number the vncustomer account shows in A17, so registration must
            // refuse it and keep the form open.
            using var phone = new Phone().Play("run RegisterByPhoneNumberCommand", "set PhoneNumberText 0901000001", "run RegisterCommand");
            Assert.IsType<PhoneRegistrationViewModel>(phone.Top);
            Assert.True(Toasted(phone, "PhoneNumberExists"));

            phone.Play("run LicenseCommand");
            // The phone registration form links to the terms that contain "Việt Nam".
            Assert.Contains("Việt Nam", ((PopupTermOfUseViewModel)phone.Top).LicenseContent);
        }

        [Fact]
        public void A8_A9_RegisterByUsernameResetThePasswordThenLogIn()
        {
            using var phone = new Phone().Play("run RegisterByUsernameCommand", "run LicenseCommand");
            // Registration by username shows exactly the text of the LicenseContentCAM key in the
            // language shown now.
            Assert.Equal(I18N.Current["LicenseContentCAM"], ((PopupTermOfUseViewModel)phone.Top).LicenseContent);

            // The "+" in the address and the "&" in the name must come back unchanged in the
            // account info checked at the end.
            phone.Play("back", "set Username sokha.chan", "set Email sok+2@mail.example",
                "set Password Sokha123", "set ConfirmPassword Sokha123", "set FullName Sok & Dara", "run RegisterCommand");
            Assert.IsType<LoginViewModel>(phone.Top);

            phone.Play("run ForgotPasswordCommand", "set Username sokha.chan", "set Email sok+2@mail.example", "run ContinueCommand");
            // The three ContinueCommand steps walk the reset: mail a code, confirm it, save the
            // new password. CodeSentTo escapes the address, so its "+" is matched literally and
            // not as a regex quantifier.
            phone.Play($"set VerificationCode {CodeSentTo("sok+2@mail.example")}", "run ContinueCommand",
                "set NewPassword Fresh456", "set ConfirmPassword Fresh456", "run ContinueCommand");
            // LogIn continues on the same Phone from the log-in screen the reset returned to.
            phone.LogIn("sokha.chan", "Fresh456").Play("on MasterViewModel run AccountInfoClickCommand");
            var info = (CamAccountInfoViewModel)phone.Top;
            Assert.Equal(("Sok & Dara", "sok+2@mail.example"), (info.FullNameValue, info.EmailValue));
        }

        /// <summary>
        /// The first two rows reuse the username and then the email of the existing camcustomer
        /// account; the third keeps both free but confirms a different password.
        /// </summary>
        [Theory]
        [InlineData("camcustomer", "new@mail.example", "Sokha123", "already exist")]
        [InlineData("sokha.chan", "camcustomer@evbenex.example", "Sokha123", "already exist")]
        [InlineData("sokha.chan", "new@mail.example", "Other123", "not match")]
        public void A8_ATakenUsernameOrEmailOrAnUnmatchedPasswordIsRefused(string username, string email, string confirmation, string message)
        {
            using var phone = new Phone().Play("run RegisterByUsernameCommand", $"set Username {username}", $"set Email {email}",
                "set Password Sokha123", $"set ConfirmPassword {confirmation}", "run RegisterCommand");
            Assert.IsType<UsernameRegistrationViewModel>(phone.Top);
            // Saw is given a plain fragment of the message, not a localized key.
            Assert.True(phone.Saw(message));
        }

        #endregion

        #region password

        [Fact]
        public void A9_ResetAForgottenPasswordWithTheMailedCode()
        {
            // Username and email must belong to the same account for a code to be mailed.
            using var phone = new Phone().Play("run ForgotPasswordCommand", "set Username camsales", "set Email camsales@evbenex.example", "run ContinueCommand");
            Assert.IsType<VerificationCodeViewModel>(phone.Top);

            // A wrong code keeps the verification screen on top and toasts.
            phone.Play("set VerificationCode 000000", "run ContinueCommand");
            Assert.IsType<VerificationCodeViewModel>(phone.Top);
            Assert.True(Toasted(phone, "WrongVerificationCode"));

            phone.Play($"set VerificationCode {CodeSentTo("camsales@evbenex.example")}", "run ContinueCommand",
                "set NewPassword Fresh456", "set ConfirmPassword Fresh456", "run ContinueCommand");
            Assert.IsType<LoginViewModel>(phone.Top);

            // The old password must now fail and leave the log-in screen on top; the next log-in
            // on the same phone uses the new one.
            phone.LogIn("camsales", "Sales123");
            Assert.IsType<LoginViewModel>(phone.Top);
            phone.LogIn("camsales", "Fresh456");
            Assert.IsType<MasterViewModel>(Host.Presenter.Stack[0]);
        }

        [Fact]
        public void A9_AnUnknownUsernameAndEmailGetsNoCode()
        {
            using var phone = new Phone().Play("run ForgotPasswordCommand", "set Username camsales", "set Email other@evbenex.example", "run ContinueCommand");
            Assert.IsType<ForgotPasswordViewModel>(phone.Top);
            Assert.True(Toasted(phone, "InvalidUsernameOrEmail"));
            // The mailed text contains "verification code is"; its absence means nothing was sent.
            Assert.DoesNotContain("verification code is", _printed.ToString());
        }

        [Fact]
        public void A12_ChangeThePasswordOfACambodianAccount()
        {
            // A wrong current password with matching new ones isolates the current-password check.
            using var phone = new Phone().LogIn("camdealer", "Dealer123").Play("on MasterViewModel run AccountInfoClickCommand", "run PasswordChangeCommand",
                "set CurrentPassword Wrong123", "set NewPassword Fresh456", "set ConfirmPassword Fresh456", "run OkClickCommand");
            Assert.IsType<PopupChangePasswordViewModel>(phone.Top);
            Assert.True(Toasted(phone, "WrongCurrentPassword"));

            phone.Play("set CurrentPassword Dealer123", "run OkClickCommand");
            Assert.IsType<CamAccountInfoViewModel>(phone.Top);
            Assert.True(Toasted(phone, "PasswordUpdatedSuccessfully"));

            // Logging out and back in proves the server stored the new password.
            phone.Play("run LogoutCommand", "run OkClickCommand").LogIn("camdealer", "Fresh456");
            Assert.IsType<MasterViewModel>(Host.Presenter.Stack[0]);
        }

        #endregion

        #region account

        [Fact]
        public void A11_LogOutReturnsToLogInAndTheSessionEnds()
        {
            // Logout first asks for confirmation; the session ends only after OkClickCommand.
            using var phone = new Phone().LogIn("vndealer", "Dealer123").Play("on MasterViewModel run AccountInfoClickCommand", "run LogoutCommand");
            Assert.IsType<PopupLogoutViewModel>(phone.Top);

            phone.Play("run OkClickCommand");
            // Assert.Single fails unless the stack holds exactly one screen, so all of the
            // session's screens were removed.
            Assert.IsType<LoginViewModel>(Assert.Single(Host.Presenter.Stack));

            // A relaunch must not restore the session.
            phone.Relaunch();
            Assert.IsType<LoginViewModel>(phone.Top);
        }

        [Fact]
        public void A13_ADeletedAccountCannotLogInAgain()
        {
            // Deletion is confirmed with the popup's OK and ends the session like a logout.
            using var phone = new Phone().LogIn("vnfarmer", "Farmer123").Play("on MasterViewModel run AccountInfoClickCommand", "run RequestAccountDeletionCommand", "run OkClickCommand");
            Assert.IsType<LoginViewModel>(Assert.Single(Host.Presenter.Stack));

            phone.LogIn("vnfarmer", "Farmer123");
            // The same credentials must now fail and leave the log-in screen on top.
            Assert.IsType<LoginViewModel>(phone.Top);
        }

        [Fact]
        public void A17_A18_EditTheAccountInfoAndSeeItReloaded()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play("on MasterViewModel run AccountInfoClickCommand");
            var info = (VietAccountInfoViewModel)phone.Top;
            Assert.Equal("0901000001", info.PhoneValue);
            Assert.Equal("TP. Hồ Chí Minh", info.LocationValue);

            // The value after the property name is blank, so the form refuses the name and stays
            // open.
            phone.Play("run ChangeInfoCommand", "set FullNameValue  ", "run OkClickCommand");
            Assert.IsType<VietEditAccountInfoViewModel>(phone.Top);
            Assert.True(Toasted(phone, "FullNameBlankError"));

            // The first OkClickCommand closes the location picker with its third item, which the
            // form shows as "Đồng Nai".
            phone.Play("set FullNameValue Nguyễn Văn Mới", "run ChooseLocationCommand", "run LocationItemViewModels[2].ItemClickCommand", "run OkClickCommand");
            Assert.Equal("Đồng Nai", ((VietEditAccountInfoViewModel)phone.Top).LocationValue);

            phone.Play("run OkClickCommand");
            // The second OK saves and returns to the same info instance, whose values were
            // reloaded in place.
            Assert.Same(info, phone.Top);
            Assert.Equal("Nguyễn Văn Mới", info.FullNameValue);
            Assert.Equal("Đồng Nai", info.LocationValue);
            Assert.True(Toasted(phone, "UpdateUserSuccessfully"));
        }

        [Theory]
        [InlineData("12ab", "PhoneNumberInValidError")]
        [InlineData("0855000004", "UpdateUserFail")]
        public void A18_ACambodianPhoneMustBeValidAndNotAnothersOne(string number, string message)
        {
            // "12ab" fails the format check; 0855000004 is well formed but refused with
            // UpdateUserFail.
            using var phone = new Phone().LogIn("camcustomer", "Customer123")
                .Play("on MasterViewModel run AccountInfoClickCommand", "run ChangeInfoCommand", $"set PhoneNumberValue {number}", "run OkClickCommand");
            Assert.True(Toasted(phone, message));
        }

        #endregion

        #region settings

        [Fact]
        public void A14_A15_NotificationAndWeightUnitSettingsAreKeptByTheServer()
        {
            // Item 4 of the sales staff's bottom menu is SettingsViewModel (see A2); the steps
            // turn the warning notification off and pick the second weight unit, which reads back
            // as Tan.
            using var phone = new Phone().LogIn("vnsales", "Sales123").Play("on MasterViewModel run MenuItemViewModels[4].ItemClickCommand",
                "run NotificationWarningCommand", "run WeightUnitCommand", "run WeightUnitItemViewModels[1].ItemClickCommand", "run OkClickCommand");
            var settings = (SettingsViewModel)phone.Top;
            Assert.False(settings.WarningValue);
            Assert.Equal(WeightUnit.Tan, settings.WeightUnit);

            // Logging out and in again builds a fresh settings screen, so equal values show the
            // server kept them; NewNewsValue, never touched, must still be on.
            phone.Play("back", "on MasterViewModel run AccountInfoClickCommand", "run LogoutCommand", "run OkClickCommand")
                .LogIn("vnsales", "Sales123").Play("on MasterViewModel run MenuItemViewModels[4].ItemClickCommand");
            settings = (SettingsViewModel)phone.Top;
            Assert.False(settings.WarningValue);
            Assert.True(settings.NewNewsValue);
            Assert.Equal(WeightUnit.Tan, settings.WeightUnit);
        }

        #endregion
    }
}
