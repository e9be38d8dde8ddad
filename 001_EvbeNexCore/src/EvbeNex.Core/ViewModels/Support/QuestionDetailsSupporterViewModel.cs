/*
 * Extends the question detail screen for the staff member handling a request, adding sender
 * contact details and a two-step pick-then-answer flow. Visibility of the answer button and sender
 * info is the inverse of IsShowAnswer, set through the CheckShowAnswer override whenever the base
 * maps a status. The pick command moves a request from New to Received after a confirmation popup,
 * and from Received to Answered once an answer popup returns text, raising change notifications
 * for the status-derived properties after each step.
 */
namespace EvbeNex.Core.ViewModels.Support
{
    using MvvmCross.Commands;

    using Shared.Enums;
    using Shared.Models;

    using Customs;
    using Popups;
    using Services.Inteface;

    public class QuestionDetailsSupporterViewModel : QuestionDetailsBaseModel
    {
        private bool _isShowSenderInfoUser;
        private bool _isShowAnswerButton;
        private string _answerPopupContentText;
        private bool _isAnswerContentEmpty;

        public QuestionDetailsSupporterViewModel(ISupportService supportService) : base(supportService)
        {

        }

        #region Normal Properties

        public string SenderInfo => Strings["SenderInfo"].ToUpper();
        public string FullName => Strings["FullName"];
        public string Support => Strings["Support"];
        public string Phone => Strings["Phone"];
        public string Email => Strings["Email"];
        public string Address => Strings["Address"];
        public string Region => Strings["Region"];
        /// <summary>
        /// Button label: New offers to receive the question, later statuses offer to answer it.
        /// </summary>
        public string Answered => SupportRequest.Status == SupportStatus.New
                    ? Strings["ReceiveQuestion"]
                    : Strings["AnswerQuestion"];

        /// <summary>
        /// Controls stay enabled until the request is Answered.
        /// </summary>
        public bool Enabled => SupportRequest.Status != SupportStatus.Answered;
        public string FullNameValue => SupportRequest.FullName;
        public string PhoneValue => SupportRequest.PhoneNumber;
        public string EmailValue => SupportRequest.Email;
        public string AddressValue => SupportRequest.Address;
        /// <summary>
        /// Null when the request has no location.
        /// </summary>
        public string RegionValue => SupportRequest.Location?.Name;

        public bool IsShowSenderInfoUser
        {
            get => _isShowSenderInfoUser;
            set
            {
                _isShowSenderInfoUser = value;
                RaisePropertyChanged("IsShowSenderInfoUser");
            }
        }

        public bool IsShowAnswerButton
        {
            get => _isShowAnswerButton;
            set
            {
                _isShowAnswerButton = value;
                RaisePropertyChanged(() => IsShowAnswerButton);
            }
        }
        #endregion

        /// <summary>
        /// Both command properties build a new command object on every read.
        /// </summary>
        public MvxCommand AnswerContentCommand => new MvxLockedButtonCommand(OnAnswerContentCommand);
        public MvxCommand PickQuestionCommand => new MvxLockedButtonCommand(OnPickQuestionCommandAsync);

        public override void OnActive()
        {
            base.OnActive();
            // Refreshes the button label on activation, since it depends on the request status.
            RaisePropertyChanged(() => Answered);
        }

        protected override void CheckShowAnswer(bool shouldShowAnswer)
        {
            base.CheckShowAnswer(shouldShowAnswer);
            // While the answer is hidden the supporter can still act, so the answer button and
            // sender info show; once answered, both hide.
            IsShowAnswerButton = !shouldShowAnswer;
            IsShowSenderInfoUser = !shouldShowAnswer;
        }

        /// <summary>
        /// Being async void, the command returns at the first await and the rest runs when the
        /// popup returns its result.
        /// </summary>
        private async void OnPickQuestionCommandAsync()
        {
            RaisePropertyChanged(() => PopupPickQuesionMessage);
            if (SupportRequest.Status == SupportStatus.New)
            {
                // The pick popup returns true to confirm; only then is the local status advanced
                // to Received and the dependent properties re-read by bindings.
                var result = await NavigationService.Navigate<PopupPickQuestionViewModel, SupportRequest, bool>(SupportRequest);
                if (result)
                {
                    SupportRequest.Status = SupportStatus.Received;
                    RaisePropertyChanged(() => ReceivedTimeValue);
                    RaisePropertyChanged(() => Status);
                    RaisePropertyChanged(() => StatusText);
                    RaisePropertyChanged(() => Answered);
                }
            }
            else if (SupportRequest.Status == SupportStatus.Received)
            {
                // A null or empty string from the answer popup leaves everything unchanged;
                // otherwise the text is shown and the request is marked Answered locally.
                var answerContent = await NavigationService.Navigate<PopupAnswerUserViewModel, SupportRequest, string>(SupportRequest);
                if (!string.IsNullOrEmpty(answerContent))
                {
                    AnswerContent = answerContent;
                    // Set directly rather than through CheckShowAnswer, so IsShowSenderInfoUser
                    // keeps its current value here.
                    IsShowAnswerButton = false;
                    IsShowAnswer = true;
                    SupportRequest.Status = SupportStatus.Answered;
                    RaisePropertyChanged(() => Enabled);
                    RaisePropertyChanged(() => AnsweredTimeValue);
                    RaisePropertyChanged(() => Status);
                    RaisePropertyChanged(() => StatusText);
                    RaisePropertyChanged(() => Answered);
                    RaisePropertyChanged(() => IsShowAnswerButton);
                    RaisePropertyChanged(() => IsShowAnswer);
                }
            }
        }

        #region Normal Properties
        public string AnswerContentHint => Strings["NewAnswerContentHint"];
        public string PopupPickQuesionMessage => Strings["PopupPickQuesion"];

        public string AnswerPopupContentText
        {
            get => _answerPopupContentText;
            set
            {
                _answerPopupContentText = value;
                RaisePropertyChanged(() => AnswerPopupContentText);
            }
        }

        public bool IsAnswerContentEmpty
        {
            get => _isAnswerContentEmpty;
            set
            {
                _isAnswerContentEmpty = value;
                RaisePropertyChanged(() => IsAnswerContentEmpty);
            }
        }
        #endregion

        /// <summary>
        /// Only clears the empty-answer flag; the typed text is not read here.
        /// </summary>
        private void OnAnswerContentCommand()
        {
            IsAnswerContentEmpty = false;
        }
    }
}
