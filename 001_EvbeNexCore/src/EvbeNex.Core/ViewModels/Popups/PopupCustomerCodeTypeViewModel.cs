/*
 * Lists every CustomerCodeType value as a selectable item and returns the chosen one. Prepare
 * remembers the value passed in and marks the item that equals it. OK with nothing selected and
 * Cancel both return that remembered value, so neither gives the caller an empty result. Clicking
 * an item unselects the others, and UnRegisterEvent detaches the click handlers.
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
    /// <summary>
    /// Popup to choose the customer-code type (all, current, potential) of the my-customer filter
    /// </summary>
    public class PopupCustomerCodeTypeViewModel : PopupViewModel<CustomerCodeType, CustomerCodeType>
    {
        private CustomerCodeType _originalSelectedCustomerType;
        private List<CustomerCodeTypeItemViewModel> _customerCodeTypeItemViewModels;

        public string PopupTitle => Strings["ChooseCustomerType"].ToUpper();

        public List<CustomerCodeTypeItemViewModel> CustomerCodeTypeItemViewModels
        {
            get => _customerCodeTypeItemViewModels;
            set => SetProperty(ref _customerCodeTypeItemViewModels, value);
        }

        public override void Prepare(CustomerCodeType customerType)
        {
            _originalSelectedCustomerType = customerType;
            CustomerCodeTypeItemViewModels = new List<CustomerCodeTypeItemViewModel>();

            // Items follow the order Enum.GetValues returns. All gets the shared "All" text, and
            // the other values use their display value as the key into Strings.
            foreach (CustomerCodeType customerCodeType in Enum.GetValues(typeof(CustomerCodeType)))
            {
                var name = customerCodeType == CustomerCodeType.All ? Strings["All"] : Strings[EnumHelper.GetDisplayValue(customerCodeType)];
                var viewModel = new CustomerCodeTypeItemViewModel(name, customerCodeType, customerCodeType == customerType);
                viewModel.Clicked += OnCustomerTypeItemClicked;
                CustomerCodeTypeItemViewModels.Add(viewModel);
            }
        }

        private void OnCustomerTypeItemClicked(object sender, bool e)
        {
            foreach (var itemViewModel in CustomerCodeTypeItemViewModels.Where(i => i.IsSelected && i != sender))
            {
                itemViewModel.IsSelected = false;
            }
        }

        protected override void OnOkClickHandler()
        {
            var selectedItem = CustomerCodeTypeItemViewModels?.FirstOrDefault(i => i.IsSelected);
            // selectedItem?.Value is nullable, so ?? falls back to the value passed to Prepare
            // when nothing is selected.
            SetResult(selectedItem?.Value ?? _originalSelectedCustomerType);
            base.OnOkClickHandler();
        }

        /// <summary>
        /// Replaces the base cancel handling: it sets the original value as the result and calls
        /// Close directly.
        /// </summary>
        protected override void OnCancelClickHandler()
        {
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
