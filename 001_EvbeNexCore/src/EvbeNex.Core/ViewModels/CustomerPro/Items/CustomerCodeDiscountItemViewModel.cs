/*
 * Dashboard card that shows this month's customer code discount and its update time, formatted
 * once in the constructor from the notification categories DTO and the current user's country; a
 * click loads the month, quarter and year discounts per customer code and opens them in a popup.
 */
using System.Collections.Generic;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.CustomerPro.Items
{
    /// <summary>
    /// Card with the discount of the month; a click shows the month, quarter and year discounts per customer code
    /// </summary>
    public class CustomerCodeDiscountItemViewModel : BaseProCustomerItemViewModel
    {
        private readonly IProCustomerService _proCustomerService;
        private string _monthDiscountValue;
        private string _updatedTime;

        public string Title => Strings["CustomerCodeDiscount"];

        public string MonthDiscountValue
        {
            get => _monthDiscountValue;
            set => SetProperty(ref _monthDiscountValue, value);
        }

        public string UpdatedTime
        {
            get => _updatedTime;
            set => SetProperty(ref _updatedTime, value);
        }

        public CustomerCodeDiscountItemViewModel(IProCustomerService proCustomerService,
            ProCustomerNotificationCategoriesDto proCustomerNotificationCategories)
        {
            _proCustomerService = proCustomerService;
            // A null month value is shown as 0 through GetValueOrDefault; DataModel.CurrentUser
            // must be set, since its Country is read without a null check.
            MonthDiscountValue = Shared.Helpers.CurrencyHelper.GetPriceStringWithSuffix(
                proCustomerNotificationCategories.CustomerCodeDiscountMonthValue.GetValueOrDefault(), DataModel.CurrentUser.Country);
            // The update time comes from the month fields of the DTO, so it matches the value
            // shown above.
            UpdatedTime = StringHelper.CreateUpdatedTimeText(proCustomerNotificationCategories.CustomerCodeDiscountMonthUpdatedTime);
        }

        protected override async void OnItemClick()
        {
            // The details are fetched again on every click and passed to the popup as the service
            // returned them.
            var discountDetails = await _proCustomerService.GetCustomerCodeDiscountDetails();
            await NavigationService.Navigate<PopupCustomerCodeDiscountDetailsViewModel, List<CustomerCodeDiscountDetailsDto>>(discountDetails);
        }
    }
}
