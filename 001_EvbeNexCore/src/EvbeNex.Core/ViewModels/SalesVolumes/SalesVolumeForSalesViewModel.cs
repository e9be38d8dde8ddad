/*
 * Sales-volume screen that adds a per-customer-info breakdown loaded on demand. LoadData copies
 * the filter's codes, then marks the breakdown as not loaded and collapsed before the shared load.
 * The first CustomerInfoClickCommand after that fetches the breakdown for the inherited
 * _salesVolumesFilter and expands it. Later clicks only toggle expansion until the next LoadData.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Items.SalesVolumes;
using EvbeNex.Shared.Models.SalesVolumes;

namespace EvbeNex.Core.ViewModels.SalesVolumes
{
    public class SalesVolumeForSalesViewModel : SalesVolumeBaseViewModel
    {
        /// <summary>
        /// True once the breakdown for the current filter has been fetched; LoadData and a failed
        /// fetch both clear it.
        /// </summary>
        private bool _isCustomerInfoListLoaded;
        private string _customerCDNCode;
        private ObservableCollection<CustomerInfoSalesVolumeItemViewModel> _customerInfoItemViewModels;
        private int _customerInfoListCount;
        private bool _isExpandCustomerInfoList;
        private ICommand _customerInfoClickCommand;

        public string CustomerInfoStatistic => Strings["CustomerStatistic"].ToUpper();
        public string CustomerCDNCode
        {
            get => _customerCDNCode;
            set => SetProperty(ref _customerCDNCode, value);
        }
        public ObservableCollection<CustomerInfoSalesVolumeItemViewModel> CustomerInfoItemViewModels
        {
            get => _customerInfoItemViewModels;
            set
            {
                SetProperty(ref _customerInfoItemViewModels, value);
                // The count is taken when a collection is assigned, and changes made later to that
                // same collection don't update it.
                CustomerInfoListCount = CustomerInfoItemViewModels.Count;
            }
        }
        public int CustomerInfoListCount
        {
            get => _customerInfoListCount;
            set => SetProperty(ref _customerInfoListCount, value);
        }
        public bool IsExpandCustomerInfoList
        {
            get => _isExpandCustomerInfoList;
            set => SetProperty(ref _isExpandCustomerInfoList, value);
        }

        public ICommand CustomerInfoClickCommand =>
            _customerInfoClickCommand ?? (_customerInfoClickCommand = new MvxLockedButtonCommand(OnCustomerInfoClickCommand));

        public SalesVolumeForSalesViewModel(ISalesVolumesService salesVolumesService) : base(salesVolumesService)
        {
        }

        protected override Task LoadData(SalesVolumeFilter salesVolumesFilter)
        {
            CustomerCDNCode = salesVolumesFilter.CustomerCDNCode;
            // Resetting here makes the next click fetch the breakdown again for the new filter
            // instead of toggling a stale list.
            _isCustomerInfoListLoaded = false;
            IsExpandCustomerInfoList = false;
            CustomerCode = salesVolumesFilter.CustomerCode;
            return base.LoadData(salesVolumesFilter);
        }

        private async void OnCustomerInfoClickCommand()
        {
            if (_isCustomerInfoListLoaded)
            {
                IsExpandCustomerInfoList = !IsExpandCustomerInfoList;
            }
            else
            {
                ChildMasterViewModel.ShowIndicator();
                try
                {
                    await LoadCustomerInfoSalesVolume(_salesVolumesFilter);
                    _isCustomerInfoListLoaded = true;
                    IsExpandCustomerInfoList = true;
                }
                catch (Exception)
                {
                    // The error is swallowed and the flag stays false, so the next click retries
                    // the fetch; finally hides the indicator in every case.
                    _isCustomerInfoListLoaded = false;
                }
                finally
                {
                    ChildMasterViewModel.HideIndicator();
                }
            }
        }

        private async Task LoadCustomerInfoSalesVolume(SalesVolumeFilter salesVolumesFilter)
        {
            var customerInfoSalesVolume =
                await _salesVolumesService.GetCustomerInfoSalesVolumeByFilter(salesVolumesFilter);

            // A null or empty result becomes an empty collection, so the count is 0 and the click
            // still marks the list as loaded.
            if (customerInfoSalesVolume != null && customerInfoSalesVolume.Any())
            {
                // Each item view model receives the same filter the list was fetched with.
                CustomerInfoItemViewModels = new ObservableCollection<CustomerInfoSalesVolumeItemViewModel>(customerInfoSalesVolume
                    .Select(m => new CustomerInfoSalesVolumeItemViewModel(m, salesVolumesFilter)));
            }
            else
            {
                CustomerInfoItemViewModels = new ObservableCollection<CustomerInfoSalesVolumeItemViewModel>();
            }
        }
    }
}
