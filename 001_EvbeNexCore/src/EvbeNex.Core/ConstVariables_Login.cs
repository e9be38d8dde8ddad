/*
 * Adds to ConstVariables the fixed English texts for login, forgot password, email verification
 * and registration, together with the verification timer length. These members are in the same
 * partial class as the general constants, so a name used here cannot be declared again in the
 * other part. Several Enter* placeholders have exactly the same text as their matching labels.
 * Some messages describe rules that are enforced by regexes in the other part, so the wording and
 * the patterns have to be changed together.
 */
namespace EvbeNex.Core
{
    public static partial class ConstVariables
    {
        //  Strings only for this screen
        public const string Username = "Username";
        public const string Password = "Password";
        public const string ForgotPassword = "Forgot password";
        public const string Login = "Login";
        public const string LoginAsGuest = "Proceed without an account";
        public const string NoAccount = "Don’t you have an account?";
        public const string Register = "Register account";
        public const string WrongUsernameOrPassword = "Wrong username or password";
        public const string LockedAccount = "Your account has been locked. Please contact administrator.";
        public const string LoginFailed = "Login failed, please try again.";

        public const string InvalidUsernameOrEmail = "Invalid username or email.";
        public const string ErrorOccurred = "An error occurred!";

        public const string Email = "Email";
        public const string Continue = "Continue";
        public const string SendCodeViaEmailMessage = "We’ll send you a code via email to confirm this account is yours";
        public const string NewPassword = "New Password";
        public const string EnterNewPassword = "Please enter new password";
        public const string ConfirmPassword = "Confirm password";
        /// <summary>
        /// The wording restates PasswordRegex (6 to 20 characters, at least one lowercase letter,
        /// one uppercase letter and one digit), so a change to one of them needs a change to the
        /// other.
        /// </summary>
        public const string InvalidPassword = "Invalid password. Password requires 6-20 characters, including at least 1 lower-case, 1 upper-case letter, and 1 number.";
        public const string InvalidUsername = "Invalid username";
        public const string NotMatchedPassword = "The new password and confirmation password do not match";
        public const string PasswordUpdatedSuccessfully = "Your password has been updated successfully";

        public const string VerificationCode = "Verification code";
        public const string EnterVerificationCodeMessage = "A code has been sent to your email. Enter that code here";
        public const string VerificationCodeIsNotReceived = "Didn't receive it?";

        public const string RequestNewCode = "Request new code";
        /// <summary>
        /// {0} is a string.Format placeholder that receives the remaining wait time.
        /// </summary>
        public const string RequestNewCodeWithTimer = "Request a verification code via email in {0}";
        /// <summary>
        /// The 6 digits mentioned here match VerificationCodeRegex, which accepts exactly six
        /// digits.
        /// </summary>
        public const string InvalidVerificationCode = "Invalid verification code. Please enter a 6-digit code.";
        public const string WrongVerificationCode = "Wrong verification code. Please check your verification code.";

        // The verification code lasting time in seconds
        public const int VerificationCodeTimerInSeconds = 180;

        public const string EnterUsername = "Username";
        public const string EnterEmail = "Email";
        public const string PhoneNumberTitle = "Phone number";
        public const string EnterPhoneNumber = "Phone number";
        public const string EnterPassword = "Password";
        public const string EnterConfirmPassword = "Confirm Password";
        public const string FullName = "Full name";
        public const string EnterFullName = "Full name";

        #region Register

        // Error Message
        public const string UsernameEmailExists = " Username and Email already exist, please use other ones";
        public const string PhoneNumberInvalidError = "Mobile phone number is invalid. Please enter again.";
        public const string RegisterInternalServerError = "Failed to register. Please contact administrator";

        public const string PhoneNumberBlankError = "Please enter Mobile number.";

        public const string UsernameInvalidError = "Username is invalid. Please enter again.";

        public const string EmailBlankError = "Please enter Email.";
        public const string EmailLengthError = "Please enter Email with length less than 255 characters.";
        public const string EmailInvalidError = "Email is invalid. Please enter again.";

        public const string PasswordInvalidError = "Invalid password. It requires 6-20 characters, including 1 lower-case and upper-case characters.";
        public const string ConfirmPasswordInvalidError = "Invalid confirm password. It requires 6-20 characters, including 1 lower-case and upper-case characters.";
        public const string PasswordConfirmPasswordError = "Confirm password is not match with password. Please enter again.";

        public const string AgreementTitle = "I agree to ";

        public const string LicenseTitle = "Terms of Use";
        public const string RegisterButton = "Register";

        #endregion
    }
}
