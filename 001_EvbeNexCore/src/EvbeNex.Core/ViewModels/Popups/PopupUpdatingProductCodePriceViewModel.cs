/*
 * Builds the text of a popup listing product codes, each wrapped in angle brackets, and returns
 * true when its OK button is pressed.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.ViewModels.Base;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Tells that the prices of the given product codes are being updated (shown as "?" until then)
    /// </summary>
    public class PopupUpdatingProductCodePriceViewModel : PopupViewModel<IEnumerable<string>, bool>
    {
        private string _content;

        public string Title => Strings["UpdatingProductCodePriceTitle"].ToUpper();

        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        public string CloseButtonTitle => Strings["Close"];

        public override void Prepare(IEnumerable<string> productCodes)
        {
            // A null sequence is read as empty and gives an empty list; codes A1 and B2 give
            // "<A1>, <B2>", which fills the format string's placeholder.
            var productCodeNames = string.Join(", ", (productCodes ?? Enumerable.Empty<string>()).Select(p => $"<{p}>"));
            Content = string.Format(Strings["UpdatingProductCodePriceContent"], productCodeNames);
        }

        protected override void OnOkClickHandler()
        {
            // True is set before the base OK handling runs, and no path in this class ever sets
            // false.
            SetResult(true);
            base.OnOkClickHandler();
        }

        /// <summary>
        /// Nothing is subscribed here, so there is nothing to undo.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }
    }
}
