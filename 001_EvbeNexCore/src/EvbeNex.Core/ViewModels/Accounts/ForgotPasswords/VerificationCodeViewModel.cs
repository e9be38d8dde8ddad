/*
 * Second step of the password reset. It checks the emailed code with the account service and then
 * opens UpdatePasswordViewModel. When that screen returns true, this one closes with true, passing
 * the result back to ForgotPasswordViewModel. A countdown keeps RequestNewCodeCommand off for
 * ConstVariables.VerificationCodeTimerInSeconds seconds, updating its text each second. The
 * countdown starts in Prepare and again after each new code is sent. _timerCancellation is shared
 * by the countdown, CloseWithResult and UnRegisterEvent, and only the newest countdown may run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels.Accounts.ForgotPasswords
{
    /// <summary>
    /// Step 2 of the password reset: the 6-digit code sent by email; returns true once the password is updated
    /// </summary>
    public class VerificationCodeViewModel : BaseAccountViewModel, IMvxViewModel<ForgotPasswordInfo, bool>
    {
        #region variables

        private readonly IAccountService _accountService;
        private ForgotPasswordInfo _forgotPasswordInfo;
        /// <summary>
        /// Belongs to the newest countdown; it is replaced each time one starts and cancelled when
        /// the screen closes.
        /// </summary>
        private CancellationTokenSource _timerCancellation;
        private string _verificationCode;
        private bool _isRequestNewCodeEnabled;
        private string _requestNewCodeWithTimer;
        private ICommand _continueCommand;
        private ICommand _requestNewCodeCommand;

        #endregion

        #region properties

        /// <summary>
        /// Set by the navigation service; the bool put into it completes the Navigate call awaited
        /// in ForgotPasswordViewModel.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public string Title => Strings["VerificationCode"].ToUpper();
        public string VerificationCodeLabel => Strings["VerificationCode"];
        public string EnterVerificationCodeMessage => Strings["EnterVerificationCodeMessage"];
        public string VerificationCodeIsNotReceived => Strings["VerificationCodeIsNotReceived"];
        public string RequestNewCode => Strings["RequestNewCode"];
        public string ContinueLabel => Strings["Continue"];

        public string VerificationCode
        {
            get => _verificationCode;
            set => SetProperty(ref _verificationCode, value);
        }

        /// <summary>
        /// A new code can be requested once the timer has run out
        /// </summary>
        public bool IsRequestNewCodeEnabled
        {
            get => _isRequestNewCodeEnabled;
            set => SetProperty(ref _isRequestNewCodeEnabled, value);
        }

        /// <summary>
        /// "Request a verification code via email in mm:ss"
        /// </summary>
        public string RequestNewCodeWithTimer
        {
            get => _requestNewCodeWithTimer;
            set => SetProperty(ref _requestNewCodeWithTimer, value);
        }

        public ICommand ContinueCommand => _continueCommand ?? (_continueCommand = new MvxLockedButtonCommand(OnContinueCommand));

        public ICommand RequestNewCodeCommand => _requestNewCodeCommand ?? (_requestNewCodeCommand = new MvxLockedButtonCommand(OnRequestNewCodeCommand));

        #endregion

        #region constructor

        public VerificationCodeViewModel(IAccountService accountService)
        {
            _accountService = accountService;
        }

        #endregion

        #region methods

        /// <summary>
        /// The previous step has just sent a code, so the countdown starts at once and the button
        /// stays off until it ends.
        /// </summary>
        public void Prepare(ForgotPasswordInfo parameter)
        {
            _forgotPasswordInfo = parameter;
            StartRequestNewCodeTimer();
        }

        private async void OnContinueCommand()
        {
            VerificationCode = VerificationCode?.Trim();
            if (!ValidationHelper.ValidateByRegex(VerificationCode, ConstVariables.VerificationCodeRegex))
            {
                ShowMessage(Strings["InvalidVerificationCode"]);
                return;
            }

            ShowIndicator();
            // The code is checked together with the username and email from the first step.
            var status = await _accountService.CheckValidForgotPasswordVerificationCode(_forgotPasswordInfo.Username, _forgotPasswordInfo.Email, VerificationCode);
            HideIndicator();

            switch (status)
            {
                case AccountStatus.Success:
                    // Only a true result, meaning the password was set, closes this screen; going
                    // back from the next screen keeps the user here.
                    if (await NavigationService.Navigate<UpdatePasswordViewModel, ForgotPasswordInfo, bool>(_forgotPasswordInfo))
                    {
                        CloseWithResult(true);
                    }
                    break;

                case AccountStatus.NotFound:
                // Both statuses mean the code was not accepted, so the user is asked to type it
                // again.
                case AccountStatus.Unauthorized:
                    ShowMessage(Strings["WrongVerificationCode"]);
                    break;

                default:
                    ShowMessage(Strings["ErrorOccurred"]);
                    break;
            }
        }

        private async void OnRequestNewCodeCommand()
        {
            // The command can still fire while the button is off, so it checks the flag itself.
            if (!IsRequestNewCodeEnabled)
            {
                return;
            }

            ShowIndicator();
            var status = await _accountService.RequestForgotPasswordOTP(_forgotPasswordInfo.Username, _forgotPasswordInfo.Email);
            HideIndicator();

            if (status == AccountStatus.Success)
            {
                ShowMessage(Strings["EnterVerificationCodeMessage"]);
                // Only a successful send restarts the countdown; after a failure the flag stays
                // true, so the user can retry at once.
                StartRequestNewCodeTimer();
            }
            else
            {
                ShowMessage(Strings["ErrorOccurred"]);
            }
        }

        /// <summary>
        /// Count down the seconds before a new code can be requested
        /// </summary>
        private async void StartRequestNewCodeTimer()
        {
            // The earlier countdown is cancelled so that two loops never write the text or the
            // flag at the same time. The local copy keeps this loop watching its own token after
            // the field is replaced.
            _timerCancellation?.Cancel();
            var cancellation = _timerCancellation = new CancellationTokenSource();
            IsRequestNewCodeEnabled = false;

            // The text is set before each one-second wait, counting down to 1. With a value of 3,
            // it shows 3, 2 and then 1 second before the button turns on.
            for (var seconds = ConstVariables.VerificationCodeTimerInSeconds; seconds > 0; seconds--)
            {
                RequestNewCodeWithTimer = string.Format(Strings["RequestNewCodeWithTimer"], TimeSpan.FromSeconds(seconds).ToString(ConstVariables.MinuteFormat));
                try
                {
                    await Task.Delay(1000, cancellation.Token);
                }
                catch (TaskCanceledException)
                {
                    // A cancelled countdown returns without turning the button on; a newer
                    // countdown or the closing screen takes over.
                    return;
                }
            }

            // This is reached only when the whole countdown ran without being cancelled.
            IsRequestNewCodeEnabled = true;
        }

        private void CloseWithResult(bool result)
        {
            // The countdown is stopped before closing, so it no longer updates a closed screen.
            _timerCancellation?.Cancel();
            CloseCompletionSource?.TrySetResult(result);
            NavigationService.Close(this);
        }

        protected override void OnBackCommand()
        {
            CloseIndicator();
            // Going back returns false, so the first step stays open.
            CloseWithResult(false);
        }

        protected override void UnRegisterEvent()
        {
            // Stops any running countdown; CloseWithResult does the same, and cancelling twice
            // does no harm.
            _timerCancellation?.Cancel();
        }

        #endregion
    }
}
