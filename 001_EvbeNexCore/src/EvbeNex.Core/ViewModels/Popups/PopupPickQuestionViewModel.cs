/*
 * Confirms that a support question has been received. On OK it asks ISupportService to mark the
 * request from Prepare as Received, then reports success through SetResult and a message. The
 * other properties supply localized texts and hold answer-entry state for binding.
 */
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using System;
using System.Threading.Tasks;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupPickQuestionViewModel : PopupViewModel<SupportRequest, bool>
    {
        private string _answerPopupContentText;
        private bool _isAnswerContentEmpty;
        private readonly ISupportService _supportService;
        /// <summary>
        /// Only Prepare sets this, and OK dereferences it, so Prepare must run before OK is
        /// pressed.
        /// </summary>
        private SupportRequest supportRequest;

        public string AnswerContentHint => Strings["NewAnswerContentHint"];

        public string PopupPickQuesionMessage => Strings["PopupPickQuesion"];

        /// <summary>
        /// Raises a change notification on every assignment, even when the value is unchanged.
        /// </summary>
        public string AnswerPopupContentText
        {
            get => _answerPopupContentText;
            set
            {
                _answerPopupContentText = value;
                RaisePropertyChanged(() => AnswerPopupContentText);
            }
        }

        /// <summary>
        /// Like AnswerPopupContentText, notifies on every assignment.
        /// </summary>
        public bool IsAnswerContentEmpty
        {
            get => _isAnswerContentEmpty;
            set
            {
                _isAnswerContentEmpty = value;
                RaisePropertyChanged(() => IsAnswerContentEmpty);
            }
        }

        public string Title => Strings["PopupPickQuesionTitle"].ToUpper();

        private void OnAnswerContentCommand()
        {
            IsAnswerContentEmpty = false;
        }

        /// <summary>
        /// On success, the stored request's Status and ReceivedTime are updated locally, with
        /// ReceivedTime taken from the local clock. On failure, no result is set and no message is
        /// shown.
        /// </summary>
        private async Task OnConfirmPopupCommandAsync()
        {
            var isSucceed = await _supportService.UpdateQuestionStatus(supportRequest.Id, SupportStatus.Received, null);

            if (isSucceed)
            {
                supportRequest.Status = SupportStatus.Received;
                supportRequest.ReceivedTime = DateTime.Now;
                SetResult(true);
                UtilityViewModel.Instance.ShowMessage(Strings["PopupChangeReceievedSuccess"]);
            }
        }

        public PopupPickQuestionViewModel(ISupportService supportService)
        {
            _supportService = supportService;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
        }

        protected override void UnRegisterEvent()
        {
        }

        /// <summary>
        /// The base OK handling runs only after the service call finishes, whether or not it
        /// succeeded.
        /// </summary>
        protected override async void OnOkClickHandler()
        {
            await OnConfirmPopupCommandAsync();
            base.OnOkClickHandler();
        }

        public override void Prepare(SupportRequest parameter)
        {
            supportRequest = parameter;
        }
    }
}
