/*
 * Row for one customer code's sales volume: Prepare fills the text from the data item, and a click
 * writes this code into a filter and opens the sales-volume screen that matches the user's role.
 */
using System;
using EvbeNex.Core.ViewModels.SalesVolumes;
using EvbeNex.Shared;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models.SalesVolumes;

namespace EvbeNex.Core.ViewModels.Items.SalesVolumes
{
    public class CustomerCodeSalesVolumeItemViewModel : BaseSalesVolumeItemViewModel<CustomerCodeSalesVolume>
    {
        private Guid _customerCodeId;
        private readonly SalesVolumeFilter _salesVolumeFilter;

        public CustomerCodeSalesVolumeItemViewModel(CustomerCodeSalesVolume item, SalesVolumeFilter salesVolumeFilter) : base(item)
        {
            // Runs after Prepare has filled the row; the click handler later writes into the
            // object returned by Clone, not into the filter that was passed in.
            _salesVolumeFilter = salesVolumeFilter.Clone();
        }

        public override void Prepare(CustomerCodeSalesVolume item)
        {
            _customerCodeId = item.CustomerCodeId;
            // The raw quantity is multiplied by ConstVariables.KgToTonRate, then shown through the
            // localized SalesVolumesQuantity template with a comma-formatted number and a plural
            // postfix.
            var quantity = item.Quantity * ConstVariables.KgToTonRate;
            Quantity = string.Format(Strings[StringKey.SalesVolumesQuantity], quantity.ConvertDoubleToStringWithCommaFormat(), quantity.GetPostFixForPluralIfNeeded(Strings[StringKey.PostfixForPlural]));
            Name = item.ErpCustomerCode;
        }

        protected override void OnItemClick()
        {
            _salesVolumeFilter.CustomerCodeId = _customerCodeId;
            _salesVolumeFilter.CustomerCode = Name;
            // Customer and Sales roles open different screens; for any other role the filter is
            // updated but nothing opens.
            switch (DataModel.CurrentUser.Role)
            {
                case UserRole.Customer:
                    NavigationService.Navigate<SalesVolumeForCustomerViewModel, SalesVolumeFilter>(_salesVolumeFilter);
                    break;
                case UserRole.Sales:
                    NavigationService.Navigate<SalesVolumeForSalesViewModel, SalesVolumeFilter>(_salesVolumeFilter);
                    break;
            }
        }
    }
}
