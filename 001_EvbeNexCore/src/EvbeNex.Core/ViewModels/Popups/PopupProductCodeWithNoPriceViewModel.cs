/*
 * Builds the message explaining that an order cannot go ahead because some product codes have no
 * price.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupProductCodeWithNoPriceViewModel : PopupViewModel<ProductCodeWithNoPrice>
    {
        public string Title => Strings["CannotProceedOrderring"].ToUpper();

        private string _content;

        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        public string CloseButtonTitle => Strings["Close"];

        protected override void UnRegisterEvent()
        {
            
        }

        public override void Prepare(ProductCodeWithNoPrice productCodeWithNoPrice)
        {
            var productCodeNames = new List<string>();

            // Each code is wrapped in angle brackets and the codes are joined with ", ", so A1 and
            // B2 become "<A1>, <B2>". An empty list gives an empty string in the template.
            foreach (var productCode in productCodeWithNoPrice.ProductCodes)
            {
                productCodeNames.Add($"{'<'}{productCode}{'>'}");
            }

            var productCodes = string.Join(", ", productCodeNames);

            // The pricing strategy picks which localized template receives the list. Any strategy
            // other than Location or Customer leaves Content empty.
            switch (productCodeWithNoPrice.PricingStrategy)
            {
                case PricingStrategy.Location:
                    Content = string.Format(Strings["LocationBasedProductCodeWithNoPrice"], productCodes);
                    break;
                case PricingStrategy.Customer:
                    Content = string.Format(Strings["CustomerBasedProductCodeWithNoPrice"], productCodes);
                    break;
                default:
                    Content = string.Empty;
                    break;
            }
        }
    }
}
