namespace EvbeNex.Core.Models
{
    /// <summary>
    /// This class for build dynamic wording for both place and edit order
    /// </summary>
    public class OrderValidationMessage
    {
        public string ErrorMessage { get; set; }

        public string ErrorMessageSuggestion { get; set; }

        public OrderValidationMessage(string errorMessage, string errorMessageSuggestion)
        {
            ErrorMessage = errorMessage;
            ErrorMessageSuggestion = errorMessageSuggestion;
        }
    }
}
