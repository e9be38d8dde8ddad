/*
 * Turns a SalesVolumeTotal into a card with a localized tonnes figure and an update-time text, and
 * on tap opens the sales-volume screen for the current calendar year, grouped by month. All
 * display text is built once in the constructor.
 */
using System;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.ViewModels.SalesVolumes;
using EvbeNex.Shared.Enums.SalesVolumes;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models.SalesVolumes;

namespace EvbeNex.Core.ViewModels.CustomerPro.Items
{
    public class SalesVolumeItemViewModel : BaseProCustomerItemViewModel
    {
        #region variables

        private string _totalSalesVolumesQuantity;

        public string _updatedTime;
        #endregion
		
        #region properties

        public string TotalSalesVolumesQuantity
        {
            get => _totalSalesVolumesQuantity;
            set => SetProperty(ref _totalSalesVolumesQuantity, value);
        }
        public string UpdatedTime
        {
            get => _updatedTime;
            set => SetProperty(ref _updatedTime, value);
        }

        #endregion

        #region constructors

        public SalesVolumeItemViewModel(SalesVolumeTotal salesVolumeTotal)
        {
            // The quantity is converted to tonnes by multiplying by ConstVariables.KgToTonRate,
            // and this tonnes value feeds both the number and the plural choice.
            var tonnes = salesVolumeTotal.Quantity * ConstVariables.KgToTonRate;


            // The localized format string gets the comma-formatted tonnes as its first argument
            // and, as its second, the plural postfix that NumberHelper picks from the tonnes
            // value.
            TotalSalesVolumesQuantity = string.Format(Strings["SalesVolumesQuantity"],
                NumberHelper.ConvertDoubleToStringWithCommaFormat(tonnes),
                NumberHelper.GetPostFixForPluralIfNeeded(tonnes, Strings["PostfixForPlural"]));

            UpdatedTime = StringHelper.CreateUpdatedTimeText(salesVolumeTotal.UpdatedTime);
        }
        #endregion

        #region methods

        protected override async void OnItemClick()
        {
            // A new filter is built on every tap, so its year always follows the current date. It
            // spans 1 January to 31 December of that year.
            var salesVolumeFilters = new SalesVolumeFilter()
            {
                Year = DateTime.Today.Year,
                DisplayType = SalesVolumesDisplayType.ByMonth,

                BeginPeriod = new DateTime(DateTime.Now.Year, 1, 1),
                EndPeriod = new DateTime(DateTime.Now.Year, 12, 31),
            };
            await NavigationService.Navigate<SalesVolumeForCustomerViewModel, SalesVolumeFilter>(salesVolumeFilters);
        }

        #endregion
    }
}
