/*
 * Lets a supporter type an answer to a support request and send it. Prepare stores the request.
 * The OK handler trims the text, raises IsAnswerContentEmpty when nothing is left, and otherwise
 * sends the answer with the Answered status. On success it writes the answer and the current time
 * onto the stored request and sets the trimmed text as the result. AnswerContentCommand lowers the
 * empty flag again.
 */
using System;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Popup where the supporter writes the answer of a received question; returns the answer once it is sent
    /// </summary>
    public class PopupAnswerUserViewModel : PopupViewModel<SupportRequest, string>
    {
        private readonly ISupportService _supportService;
        /// <summary>
        /// Set by Prepare. The OK handler reads its Id for the request, and only after a successful
        /// send does it change its AnswerContent and AnsweredTime.
        /// </summary>
        private SupportRequest _supportRequest;
        private string _answerPopupContentText;
        private bool _isAnswerContentEmpty;

        public string Title => Strings["AnswerQuestion"].ToUpper();

        public string AnswerContentHint => Strings["NewAnswerContentHint"];

        public string AnswerPopupContentText
        {
            get => _answerPopupContentText;
            set => SetProperty(ref _answerPopupContentText, value);
        }

        /// <summary>
        /// Raised by the OK handler when the trimmed answer is null or empty, and cleared by
        /// AnswerContentCommand.
        /// </summary>
        public bool IsAnswerContentEmpty
        {
            get => _isAnswerContentEmpty;
            set => SetProperty(ref _isAnswerContentEmpty, value);
        }

        /// <summary>
        /// The expression body builds a new command object on every read of this property.
        /// </summary>
        public MvxCommand AnswerContentCommand => new MvxLockedButtonCommand(OnAnswerContentCommand);

        public PopupAnswerUserViewModel(ISupportService supportService)
        {
            _supportService = supportService;
        }

        public override void Prepare(SupportRequest parameter)
        {
            _supportRequest = parameter;
        }

        private void OnAnswerContentCommand()
        {
            IsAnswerContentEmpty = false;
        }

        protected override async void OnOkClickHandler()
        {
            // Because of the trim, an answer of only spaces counts as empty: "   " becomes "" and
            // stops at the check below.
            var answerContent = AnswerPopupContentText?.Trim();
            if (string.IsNullOrEmpty(answerContent))
            {
                IsAnswerContentEmpty = true;
                return;
            }

            ChildMasterViewModel.ShowIndicator();
            var isSucceed = await _supportService.UpdateQuestionStatus(_supportRequest.Id, SupportStatus.Answered, answerContent);
            ChildMasterViewModel.HideIndicator();

            if (!isSucceed)
            {
                ChildMasterViewModel.ShowMessage(Strings["ServerFailed"]);
                return;
            }

            // The request is only changed once the server has confirmed. A failed send leaves it
            // as it was.
            _supportRequest.AnswerContent = answerContent;
            _supportRequest.AnsweredTime = DateTime.Now;
            SetResult(answerContent);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
