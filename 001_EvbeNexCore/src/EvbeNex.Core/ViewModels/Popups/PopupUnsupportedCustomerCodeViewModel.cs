/*
 * Message popup listing the product codes the chosen customer code cannot order, formatted into
 * one localized sentence.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.ViewModels.Base;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Tells that the selected customer code cannot order the given product codes
    /// </summary>
    public class PopupUnsupportedCustomerCodeViewModel : PopupViewModel<IEnumerable<string>>
    {
        private string _content;

        public string Title => Strings["CannotProceedOrderring"].ToUpper();

        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        public string CloseButtonTitle => Strings["Close"];

        public override void Prepare(IEnumerable<string> productCodes)
        {
            // Each code is wrapped in angle brackets and joined with commas: ["A1","B2"] gives
            // "<A1>, <B2>". A null list gives an empty string.
            var productCodeNames = string.Join(", ", (productCodes ?? Enumerable.Empty<string>()).Select(p => $"<{p}>"));
            Content = string.Format(Strings["UnsupportedProductCodesOfCustomerCode"], productCodeNames);
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
