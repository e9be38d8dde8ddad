/*
 * Extends the sales-volume filter with a customer-info choice that scopes the customer-code
 * choice. Loading a filter, picking a customer info in its popup and applying the filter all go
 * through _selectedCustomerInfo. SetSelectedCustomerInfo fills it, the code command reads its Id
 * to fetch that customer's codes, and apply copies it back into _salesVolumeFilter. The code
 * filter is enabled only while a specific customer info is selected.
 */
using System;
using System.Linq;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Models;
using EvbeNex.Shared.Models.SalesVolumes;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels.SalesVolumes
{
    public class SalesVolumeFilterForSalesViewModel : SalesVolumeFilterBaseViewModel
    {
        private readonly IMyCustomerService _myCustomerService;
        /// <summary>
        /// Holds the chosen customer info; an Id of Guid.Empty means all customers and is shown
        /// with the localized All text.
        /// </summary>
        private BaseCustomerInfoDto _selectedCustomerInfo;
        private bool _isFilterByCustomerCodeEnable;
        private ICommand _filterByCustomerInfoCommand;

        public string FilterByCustomerInfoText => Strings["FilterByCustomerInfo"];
        
        public string SelectedCustomerCDNCode => _selectedCustomerInfo?.CustomerCode;

        public bool IsFilterByCustomerCodeEnable
        {
            get => _isFilterByCustomerCodeEnable;
            set => SetProperty(ref _isFilterByCustomerCodeEnable, value);
        }

        public ICommand FilterByCustomerInfoCommand =>
            _filterByCustomerInfoCommand ?? (_filterByCustomerInfoCommand = new MvxLockedButtonCommand(OnFilterByCustomerInfoCommand));

        public SalesVolumeFilterForSalesViewModel(IMyCustomerService myCustomerService)
        {
            _myCustomerService = myCustomerService;
        }

        protected override void SetDataForFilter(SalesVolumeFilter salesVolumeFilter)
        {
            SetSelectedCustomerInfo(salesVolumeFilter.CustomerInfoId, salesVolumeFilter.CustomerCDNCode);
            base.SetDataForFilter(salesVolumeFilter);
        }

        private void SetSelectedCustomerInfo(Guid customerInfoId, string customerCDNCode = null)
        {
            // For example, Guid.Empty with code "X" is stored as the All text and disables the
            // code filter, while a non-empty Id keeps the given code, possibly null, and enables
            // it.
            if (customerInfoId == Guid.Empty)
            {
                customerCDNCode = Strings["All"];
            }

            _selectedCustomerInfo = new BaseCustomerInfoDto
            {
                Id = customerInfoId,
                CustomerCode = customerCDNCode
            };

            IsFilterByCustomerCodeEnable = customerInfoId != Guid.Empty;
            RaisePropertyChanged(() => SelectedCustomerCDNCode);
        }

        private async void OnFilterByCustomerInfoCommand()
        {
            var customerInfo = await NavigationService.Navigate<PopupFilterByCustomerInfoViewModel, BaseCustomerInfoDto, BaseCustomerInfoDto>(_selectedCustomerInfo);

            // A null popup result leaves the current selection as it is.
            if (customerInfo == null) return;

            // Guid.Empty goes to the inherited code selection first, because the code list in
            // OnFilterByCustomerCodeCommand is built from the selected customer info.
            SetSelectedCustomerCode(Guid.Empty);
            SetSelectedCustomerInfo(customerInfo.Id, customerInfo.CustomerCode);
        }

        protected override async void OnFilterByCustomerCodeCommand()
        {
            // Codes are listed per customer info, so without one only a message is shown and the
            // popup is not opened.
            if (_selectedCustomerInfo.Id == Guid.Empty)
            {
                ChildMasterViewModel.ShowMessage(Strings["CustomerInfoRequired"]);
                return;
            }

            ChildMasterViewModel.ShowIndicator();
            var customerInfo = await _myCustomerService.GetCustomerInfo(_selectedCustomerInfo.Id);
            ChildMasterViewModel.HideIndicator();
            _customerCodePopupModel.CustomerCodes = customerInfo.CustomerCodes.Select(c => new BaseCustomerCodeDto
            {
                ERPCustomerCode = c.ERPCustomerCode,
                Id = c.Id
            });

            base.OnFilterByCustomerCodeCommand();
        }

        protected override void OnApplyFilterCommand()
        {
            _salesVolumeFilter.CustomerInfoId = _selectedCustomerInfo.Id;
            // The All display text maps back to null, so the filter carries no customer code.
            _salesVolumeFilter.CustomerCDNCode =
                _selectedCustomerInfo.CustomerCode == Strings["All"] ? null : _selectedCustomerInfo.CustomerCode;
            base.OnApplyFilterCommand();
        }
    }
}
