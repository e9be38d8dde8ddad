/*
 * Shows the customer codes supplied in a CustomerCodePopupModel as selectable rows and returns the
 * chosen code on OK. Each row is subscribed to a click handler that clears any other selected row,
 * which keeps the choice to a single row. UnRegisterEvent detaches those handlers again. InitData
 * is virtual and the fields are protected, so subclasses can change how the list and the initial
 * selection are fed in.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupSelectCustomerCodeViewModel : PopupViewModel<CustomerCodePopupModel, BaseCustomerCodeDto>
    {
        private List<CustomerCodeItemViewModel> _customerCodeItemViewModel;
        protected BaseCustomerCodeDto _selectedCustomerCode;
        protected IEnumerable<BaseCustomerCodeDto> _customerCodes;

        public string PopupTitle => Strings["SelectCustomerCode"].ToUpper();

        public List<CustomerCodeItemViewModel> CustomerCodeItemViewModels
        {
            get => _customerCodeItemViewModel;
            set => SetProperty(ref _customerCodeItemViewModel, value);
        }

        public override void Prepare(CustomerCodePopupModel customerCodePopupModel)
        {
            InitData(customerCodePopupModel);
        }

        protected virtual void InitData(CustomerCodePopupModel customerCodePopupModel)
        {
            // Both fields must be set before GetCustomerCodes runs, because it iterates
            // _customerCodes and compares Ids against _selectedCustomerCode.
            _selectedCustomerCode = customerCodePopupModel.SelectedCustomerCode;
            _customerCodes = customerCodePopupModel.CustomerCodes;
            GetCustomerCodes();
        }

        private void GetCustomerCodes()
        {
            CustomerCodeItemViewModels = new List<CustomerCodeItemViewModel>();
            foreach (var customerCode in _customerCodes)
            {
                // The row text is the ERP customer code. A row starts selected only when its Id
                // equals the preselected code's Id.
                var customerCodeItem = new CustomerCodeItemViewModel(customerCode.ERPCustomerCode, customerCode,
                    _selectedCustomerCode != null && customerCode.Id == _selectedCustomerCode.Id);
                // Every subscription made here is removed in UnRegisterEvent.
                customerCodeItem.Clicked += OnCustomerCodeItemClicked;
                CustomerCodeItemViewModels.Add(customerCodeItem);
            }
        }

        /// <summary>
        /// For example, if row A is selected and the user clicks row B, A is found as selected with
        /// a different Id and is deselected, leaving only B.
        /// </summary>
        protected void OnCustomerCodeItemClicked(object sender, bool e)
        {
            if (!(sender is CustomerCodeItemViewModel newSelectedItem))
            {
                return;
            }

            // Rows are compared by Value.Id, not by reference. Only the first other selected row
            // found is cleared.
            var previousSelectedItem = CustomerCodeItemViewModels.FirstOrDefault(i => i.IsSelected && i.Value.Id != newSelectedItem.Value.Id);
            if (previousSelectedItem == null)
            {
                return;
            }

            previousSelectedItem.IsSelected = false;
        }

        protected override void UnRegisterEvent()
        {
            foreach (var item in CustomerCodeItemViewModels)
            {
                item.Clicked -= OnCustomerCodeItemClicked;
            }
        }

        protected override void OnOkClickHandler()
        {
            // The first selected row's code becomes the result, or null if nothing is selected.
            var newSelectedItem = CustomerCodeItemViewModels?.FirstOrDefault(m => m.IsSelected);
            _selectedCustomerCode = newSelectedItem?.Value;
            SetResult(_selectedCustomerCode);
            base.OnOkClickHandler();
        }
    }
}
