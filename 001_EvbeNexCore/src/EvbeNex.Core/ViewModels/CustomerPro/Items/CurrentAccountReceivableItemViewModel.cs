/*
 * Dashboard card that shows the account receivable value and its update time, both formatted once
 * in the constructor from the notification categories DTO and the current user's country; a click
 * loads the receivable details per customer code and opens them in a popup.
 */
using System.Collections.Generic;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.CustomerPro.Items
{
    /// <summary>
    /// Card with the current account receivable; a click shows its details per customer code
    /// </summary>
    public class CurrentAccountReceivableItemViewModel : BaseProCustomerItemViewModel
    {
        private readonly IAccountReceivableService _accountReceivableService;
        private string _accountReceivableValue;
        private string _updatedTime;

        public string Title => Strings["AccountReceivableText"];

        public string AccountReceivableValue
        {
            get => _accountReceivableValue;
            set => SetProperty(ref _accountReceivableValue, value);
        }

        public string UpdatedTime
        {
            get => _updatedTime;
            set => SetProperty(ref _updatedTime, value);
        }

        public CurrentAccountReceivableItemViewModel(IAccountReceivableService accountReceivableService,
            ProCustomerNotificationCategoriesDto proCustomerNotificationCategories)
        {
            _accountReceivableService = accountReceivableService;
            // A null value is shown as 0 through GetValueOrDefault; DataModel.CurrentUser must be
            // set, since its Country is read without a null check.
            AccountReceivableValue = Shared.Helpers.CurrencyHelper.GetPriceStringWithSuffix(
                proCustomerNotificationCategories.AccountReceivableValue.GetValueOrDefault(), DataModel.CurrentUser.Country);
            // The update time text comes from the same DTO that the value does, so the two always
            // describe the same snapshot.
            UpdatedTime = StringHelper.CreateUpdatedTimeText(proCustomerNotificationCategories.AccountReceivableUpdatedTime);
        }

        protected override async void OnItemClick()
        {
            // The details are fetched again on every click rather than cached, and the result is
            // handed to the popup as the service returned it.
            var accountReceivableDetails = await _accountReceivableService.GetAccountReceivableDetails();
            await NavigationService.Navigate<PopupAccountReceivableDetailsViewModel, List<AccountReceivableDetails>>(accountReceivableDetails);
        }
    }
}
