/*
 * Shows every value of ManagedCustomerCodeType as a selectable item, with the value passed to
 * Prepare already selected, and hands the choice to SetResult. Prepare builds the item list and
 * subscribes to each item's Clicked event. A click clears the previous selection. OK passes the
 * first selected item's value to SetResult, while Cancel passes the value originally given.
 * UnRegisterEvent detaches the click handlers that InitData attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupManagedCustomerCodeTypeViewModel : PopupViewModel<ManagedCustomerCodeType, ManagedCustomerCodeType>
    {
        public string PopupTitle => Strings["ChooseCustomerType"].ToUpper();

        private ManagedCustomerCodeType _currentSelectedCustomerType;
        private ManagedCustomerCodeType _originalSelectedCustomerType;
        private List<ManagedCustomerCodeTypeItemViewModel> _customerCodeTypeItemViewModel;

        public List<ManagedCustomerCodeTypeItemViewModel> CustomerCodeTypeItemViewModels { get => _customerCodeTypeItemViewModel;
            set => SetProperty(ref _customerCodeTypeItemViewModel, value);
        }

        public override void Prepare(ManagedCustomerCodeType customerType)
        {
            InitData(customerType);
        }

        private void InitData(ManagedCustomerCodeType selectedCustomerType)
        {
            // Both fields start at the incoming value. The original copy is what Cancel hands
            // back, and nothing after Prepare assigns it again.
            _originalSelectedCustomerType = _currentSelectedCustomerType = selectedCustomerType;
            CustomerCodeTypeItemViewModels = new List<ManagedCustomerCodeTypeItemViewModel>();

            // Items follow Enum.GetValues order, one per value. Each label is the localized string
            // whose key is the value's display name from EnumHelper.
            foreach (ManagedCustomerCodeType managedCustomerCodeType in Enum.GetValues(typeof(ManagedCustomerCodeType)))
            {
                var viewModel = new ManagedCustomerCodeTypeItemViewModel(
                    Strings[EnumHelper.GetDisplayValue(managedCustomerCodeType)],
                    managedCustomerCodeType, managedCustomerCodeType == selectedCustomerType);
                viewModel.Clicked += OnCustomerTypeItemClicked;
                CustomerCodeTypeItemViewModels.Add(viewModel);
            }
        }

        private void OnCustomerTypeItemClicked(object sender, bool e)
        {
            var newSelectedItem = (ManagedCustomerCodeTypeItemViewModel)sender;

            if (newSelectedItem == null)
            {
                return;
            }

            // The clicked item is excluded by reference, so only another item still marked
            // selected is cleared. The bool argument is not used.
            var selectedLocation =
                CustomerCodeTypeItemViewModels.FirstOrDefault(i => i.IsSelected && i != newSelectedItem);

            if (selectedLocation == null)
            {
                return;
            }

            selectedLocation.IsSelected = false;
        }

        protected override void OnOkClickHandler()
        {
            var result = CustomerCodeTypeItemViewModels?.FirstOrDefault(i => i.IsSelected);
            _currentSelectedCustomerType = result.Value;
            SetResult(_currentSelectedCustomerType);

            base.OnOkClickHandler();
        }

        protected override void OnCancelClickHandler()
        {
            // Cancel returns the value given to Prepare, ignoring any clicks, and closes directly
            // rather than through the base cancel handler.
            SetResult(_originalSelectedCustomerType);
            Close();
        }

        protected override void UnRegisterEvent()
        {
            foreach (var itemViewModel in CustomerCodeTypeItemViewModels)
            {
                itemViewModel.Clicked -= OnCustomerTypeItemClicked;
            }
        }
    }
}
