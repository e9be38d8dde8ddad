/*
 * Copies the filter's customer code onto the inherited CustomerCode before the shared sales-volume
 * load runs, so the view shows the code it was loaded for.
 */
using System.Threading.Tasks;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models.SalesVolumes;

namespace EvbeNex.Core.ViewModels.SalesVolumes
{
    public class SalesVolumeForCustomerViewModel : SalesVolumeBaseViewModel
    {
        public SalesVolumeForCustomerViewModel(ISalesVolumesService salesVolumesService) : base(salesVolumesService)
        {
        }

        protected override Task LoadData(SalesVolumeFilter salesVolumesFilter)
        {
            CustomerCode = salesVolumesFilter.CustomerCode;
            return base.LoadData(salesVolumesFilter);
        }
    }
}
