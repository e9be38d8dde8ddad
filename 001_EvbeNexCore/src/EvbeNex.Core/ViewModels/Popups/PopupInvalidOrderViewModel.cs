/*
 * Carries an OrderValidationMessage into a popup. Prepare copies its error text and suggestion
 * into bindable properties that raise change notifications. The title is the localized
 * InvalidOrderTitle in upper case.
 */
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Base;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupInvalidOrderViewModel : PopupViewModel<OrderValidationMessage>
    {
        private string _errorMessage;

        private string _errorMessageSuggestion;
        public string Title => Strings["InvalidOrderTitle"].ToUpper();
        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }
        public string ErrorMessageSuggestion
        {
            get => _errorMessageSuggestion;
            set => SetProperty(ref _errorMessageSuggestion, value);
        }

        /// <summary>
        /// Expects a non-null message; no reference to it is kept after its two strings are copied.
        /// </summary>
        public override void Prepare(OrderValidationMessage validationOrderMessage)
        {
            ErrorMessage = validationOrderMessage.ErrorMessage;
            ErrorMessageSuggestion = validationOrderMessage.ErrorMessageSuggestion;
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
