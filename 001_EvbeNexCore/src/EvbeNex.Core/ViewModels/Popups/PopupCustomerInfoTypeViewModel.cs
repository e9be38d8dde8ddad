/*
 * Offers three fixed choices and returns the chosen CustomerInfoType: All, Yes for updated info
 * and No for info not updated. The value passed to Prepare is stored and marks the starting item.
 * OK with no selection and Cancel both return that stored value. Each item's Clicked handler
 * unselects the others, and UnRegisterEvent detaches these handlers.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Popup to choose whether the customer info is updated (all, yes, no) in the my-customer filter
    /// </summary>
    public class PopupCustomerInfoTypeViewModel : PopupViewModel<CustomerInfoType, CustomerInfoType>
    {
        private CustomerInfoType _originalSelectedCustomerInfoType;
        private List<CustomerInfoTypeItemViewModel> _customerInfoTypeItemViewModels;

        public string PopupTitle => Strings["ChooseCustomerInfoType"].ToUpper();

        public List<CustomerInfoTypeItemViewModel> CustomerInfoTypeItemViewModels
        {
            get => _customerInfoTypeItemViewModels;
            set => SetProperty(ref _customerInfoTypeItemViewModels, value);
        }

        public override void Prepare(CustomerInfoType customerInfoType)
        {
            _originalSelectedCustomerInfoType = customerInfoType;
            // The list order here is the order shown. A passed value that is none of the three
            // leaves every item unselected, and OK then returns that same value unchanged.
            CustomerInfoTypeItemViewModels = new List<CustomerInfoTypeItemViewModel>
            {
                new CustomerInfoTypeItemViewModel(Strings["All"], CustomerInfoType.All, customerInfoType == CustomerInfoType.All),
                new CustomerInfoTypeItemViewModel(Strings["Yes"], CustomerInfoType.UpdatedInfo, customerInfoType == CustomerInfoType.UpdatedInfo),
                new CustomerInfoTypeItemViewModel(Strings["No"], CustomerInfoType.NotUpdatedInfo, customerInfoType == CustomerInfoType.NotUpdatedInfo)
            };

            foreach (var itemViewModel in CustomerInfoTypeItemViewModels)
            {
                itemViewModel.Clicked += OnCustomerInfoTypeItemClicked;
            }
        }

        /// <summary>
        /// Only the other selected items are changed. The state of the clicked item (sender) is not
        /// touched here.
        /// </summary>
        private void OnCustomerInfoTypeItemClicked(object sender, bool e)
        {
            foreach (var itemViewModel in CustomerInfoTypeItemViewModels.Where(i => i.IsSelected && i != sender))
            {
                itemViewModel.IsSelected = false;
            }
        }

        protected override void OnOkClickHandler()
        {
            var selectedItem = CustomerInfoTypeItemViewModels?.FirstOrDefault(i => i.IsSelected);
            SetResult(selectedItem?.Value ?? _originalSelectedCustomerInfoType);
            base.OnOkClickHandler();
        }

        /// <summary>
        /// Skips the base cancel handling. The original value is set as the result before Close is
        /// called.
        /// </summary>
        protected override void OnCancelClickHandler()
        {
            SetResult(_originalSelectedCustomerInfoType);
            Close();
        }

        protected override void UnRegisterEvent()
        {
            foreach (var itemViewModel in CustomerInfoTypeItemViewModels)
            {
                itemViewModel.Clicked -= OnCustomerInfoTypeItemClicked;
            }
        }
    }
}
