/*
 * Row for one customer's sales volume, keyed by customer info id: Prepare fills the text from the
 * data item, and a click writes the id and CDN code into a filter and opens the sales screen.
 */
using System;
using EvbeNex.Core.ViewModels.SalesVolumes;
using EvbeNex.Shared;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models.SalesVolumes;

namespace EvbeNex.Core.ViewModels.Items.SalesVolumes
{
    public class CustomerInfoSalesVolumeItemViewModel : BaseSalesVolumeItemViewModel<CustomerInfoSalesVolume>
    {
        private Guid _customerInfoId;
        private SalesVolumeFilter _salesVolumeFilter;

        public CustomerInfoSalesVolumeItemViewModel(CustomerInfoSalesVolume item, SalesVolumeFilter salesVolumeFilter) : base(item)
        {
            _salesVolumeFilter = salesVolumeFilter.Clone();
        }

        public override void Prepare(CustomerInfoSalesVolume item)
        {
            _customerInfoId = item.CustomerInfoId;
            // Same quantity scaling and formatting as the other sales-volume rows.
            var quantity = item.Quantity * ConstVariables.KgToTonRate;
            Quantity = string.Format(Strings[StringKey.SalesVolumesQuantity], quantity.ConvertDoubleToStringWithCommaFormat(), quantity.GetPostFixForPluralIfNeeded(Strings[StringKey.PostfixForPlural]));
            Name = item.CustomerCDNCode;
        }

        protected override void OnItemClick()
        {
            _salesVolumeFilter.CustomerInfoId = _customerInfoId;
            _salesVolumeFilter.CustomerCDNCode = Name;
            // Unlike the customer-code row, the target screen is the same for every user role.
            NavigationService.Navigate<SalesVolumeForSalesViewModel, SalesVolumeFilter>(_salesVolumeFilter);
        }
    }
}
