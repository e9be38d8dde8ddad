/*
 * Shows one customer code's discount totals: the code formatted as "- <code>:" and the month,
 * quarter and year discounts formatted as prices for the current user's country.
 */
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class CustomerCodeDiscountDetailsItemViewModel : BaseItemViewModel
    {
        private string _customerCode;
        private string _monthValue;
        private string _quarterValue;
        private string _yearValue;
        public string CustomerCode
        {
            get => _customerCode;
            set => SetProperty(ref _customerCode, value);
        }
        public string MonthValue
        {
            get => _monthValue;
            set => SetProperty(ref _monthValue, value);
        }
        public string QuarterValue
        {
            get => _quarterValue;
            set => SetProperty(ref _quarterValue, value);
        }
        public string YearValue
        {
            get => _yearValue;
            set => SetProperty(ref _yearValue, value);
        }

        public CustomerCodeDiscountDetailsItemViewModel(CustomerCodeDiscountDetailsDto discountDetails)
        {
            // The interpolated string gets the code between angle brackets; for example, code ABC
            // gives "- <ABC>:".
            CustomerCode = string.Format($"- {'<'}{discountDetails.CustomerCode}{'>'}:");
            // All three values are computed once here from the DTO and are not recalculated after
            // a language or country change.
            MonthValue = CurrencyHelper.GetPriceStringWithSuffix(discountDetails.MonthDiscount, DataModel.CurrentUser.Country);
            QuarterValue = CurrencyHelper.GetPriceStringWithSuffix(discountDetails.QuarterDiscount, DataModel.CurrentUser.Country);
            YearValue = CurrencyHelper.GetPriceStringWithSuffix(discountDetails.YearDiscount, DataModel.CurrentUser.Country);
        }

        protected override void OnItemClick() { }
    }
}
