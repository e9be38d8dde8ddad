/*
 * Lets the user pick a customer code type and a customer info type in popups, then returns that
 * pair to the view model that opened this one. Prepare sets both selections and their display
 * texts from the incoming filter, or to All when it is null. Each choose command opens a popup
 * with the current value and updates the selection only when a different value comes back. Apply
 * copies both selections into a held response object, hands it back through SetResult and closes;
 * Reset does the same with All for both.
 */
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Resources;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.MyCustomer
{
    public class MyCustomerFilterViewModel
        : ChildDetailViewModel<MyCustomerFilterResponse, MyCustomerFilterResponse>
    {
        /// <summary>
        /// Working selections that the popups change; they reach the held response only on Apply,
        /// so closing another way returns nothing new.
        /// </summary>
        private CustomerCodeType _selectedCustomerType;
        private CustomerInfoType _selectedCustomerInfoType;
        private MyCustomerFilterResponse _myCustomerFilterResponse;

        public string FilterReset => Strings["FilterReset"];
        public string FilterTitle => Strings["Filter"].ToUpper();

        #region Loại khách hàng

        private string _customerCodeTypeDisplay;
        public string CustomerCodeTypeDisplay
        {
            get => _customerCodeTypeDisplay;
            set => SetProperty(ref _customerCodeTypeDisplay, value);
        }

        #endregion

        #region Hiển thị

        private string _customerInfoTypeDisplay;
        public string CustomerInfoTypeDisplay
        {
            get => _customerInfoTypeDisplay;
            set => SetProperty(ref _customerInfoTypeDisplay, value);
        }

        #endregion

        #region Command

        private ICommand _chooseCustomerCodeTypeCommand;

        /// <summary>
        /// Each command is created on first access and cached, so later reads return the same
        /// instance.
        /// </summary>
        public ICommand ChooseCustomerCodeTypeCommand =>
            _chooseCustomerCodeTypeCommand ?? (_chooseCustomerCodeTypeCommand =
                new MvxLockedButtonCommand(OnChooseCustomerCodeTypeCommand));

        private ICommand _chooseCustomerInfoTypeCommand;

        public ICommand ChooseCustomerInfoTypeCommand =>
            _chooseCustomerInfoTypeCommand ?? (_chooseCustomerInfoTypeCommand =
                new MvxLockedButtonCommand(OnChooseCustomerInfoTypeCommand));

        private ICommand _applyFilterCommand;

        public ICommand ApplyFilterCommand =>
            _applyFilterCommand ?? (_applyFilterCommand =
                new MvxLockedButtonCommand(OnApplyFilterCommand));

        private ICommand _resetFilterCommand;

        public ICommand ResetFilterCommand =>
            _resetFilterCommand ?? (_resetFilterCommand =
                new MvxLockedButtonCommand(OnResetFilterCommand));

        #endregion

        public MyCustomerFilterViewModel()
        {
            // Hides the parent's add-customer and add-visit icons while this filter view is shown.
            ChildMasterViewModel.IsAddCustomerIconShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;
        }

        public override void Prepare(MyCustomerFilterResponse filterResponse)
        {
            // The held response is created only if none exists yet, and the incoming
            // filterResponse is never stored, so Apply and Reset write into a separate object
            // rather than the caller's instance.
            _myCustomerFilterResponse =
                _myCustomerFilterResponse ?? new MyCustomerFilterResponse();

            SetCustomerType(filterResponse);
            SetCustomerInfoType(filterResponse);
        }


        #region CustomerType

        private void SetCustomerType(MyCustomerFilterResponse filterResponse)
        {
            // With no incoming filter both selections default to All, so a first open shows "All"
            // for each field.
            if (filterResponse == null)
            {
                _selectedCustomerType = CustomerCodeType.All;
                CustomerCodeTypeDisplay = GetCustomerTypeDisplay(_selectedCustomerType);
                return;
            }

            _selectedCustomerType = filterResponse.CustomerCodeType;
            CustomerCodeTypeDisplay = GetCustomerTypeDisplay(filterResponse.CustomerCodeType);
        }

        #endregion

        #region CustomerInfoType

        private void SetCustomerInfoType(MyCustomerFilterResponse filterResponse)
        {
            if (filterResponse == null)
            {
                _selectedCustomerInfoType = CustomerInfoType.All;
                CustomerInfoTypeDisplay = GetCustomerInfoTypeDisplay(_selectedCustomerInfoType);
                return;
            }

            _selectedCustomerInfoType = filterResponse.CustomerInfoType;
            CustomerInfoTypeDisplay = GetCustomerInfoTypeDisplay(filterResponse.CustomerInfoType);
        }


        #endregion

        private string GetCustomerTypeDisplay(CustomerCodeType customerType)
        {
            // All uses the "All" resource; every other value uses its display value as the
            // resource key, so each code type needs a matching entry in Strings.
            return customerType == CustomerCodeType.All ? Strings["All"] : Strings[customerType.GetDisplayValue()];
        }

        private string GetCustomerInfoTypeDisplay(CustomerInfoType customerInfoType)
        {
            switch (customerInfoType)
            {
                case CustomerInfoType.All:
                    return Strings["All"];
                case CustomerInfoType.UpdatedInfo:
                    return Strings["Yes"];
                case CustomerInfoType.NotUpdatedInfo:
                    return Strings["No"];
                // Values outside the three known cases fall back to the "All" text, so the field
                // never shows an empty label.
                default:
                    return Strings["All"];
            }
        }

        private async void OnChooseCustomerCodeTypeCommand()
        {
            // The popup receives the current selection as its parameter, and the method resumes
            // only after the popup closes with its chosen value.
            var customerType =
                await NavigationService
                    .Navigate<PopupCustomerCodeTypeViewModel, CustomerCodeType, CustomerCodeType>(_selectedCustomerType);
            // The selection and display text change only when the popup returns a different value;
            // choosing the same type leaves both as they are.
            if (customerType != _selectedCustomerType)
            {
                _selectedCustomerType = customerType;
                CustomerCodeTypeDisplay = GetCustomerTypeDisplay(_selectedCustomerType);
            }
        }

        private async void OnChooseCustomerInfoTypeCommand()
        {
            var customerInfoType =
                await NavigationService
                    .Navigate<PopupCustomerInfoTypeViewModel, CustomerInfoType, CustomerInfoType>(_selectedCustomerInfoType);

            if (customerInfoType != _selectedCustomerInfoType)
            {
                _selectedCustomerInfoType = customerInfoType;
                CustomerInfoTypeDisplay = GetCustomerInfoTypeDisplay(_selectedCustomerInfoType);
            }
        }

        private void OnApplyFilterCommand()
        {
            // The selections are written into the response only here, so browsing the popups alone
            // never alters the returned filter.
            _myCustomerFilterResponse.CustomerCodeType = _selectedCustomerType;
            _myCustomerFilterResponse.CustomerInfoType = _selectedCustomerInfoType;

            // The result is set before Close, so it is already in place when the view closes.
            SetResult(_myCustomerFilterResponse);
            
            Close();
        }

        private void OnResetFilterCommand()
        {
            // Reset ignores the current selections and returns All for both fields, closing at
            // once without a separate Apply.
            _myCustomerFilterResponse.CustomerCodeType = CustomerCodeType.All;
            _myCustomerFilterResponse.CustomerInfoType = CustomerInfoType.All;

            SetResult(_myCustomerFilterResponse);
            
            Close();
        }

        protected override void UnRegisterEvent()
        {
        }
        
    }
}
