/*
 * Wraps each discount details entry passed in into an item view model for display. A null list
 * becomes an empty one. Nothing is returned as a result, and there are no item events to detach.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Month, quarter and year discounts of each customer code
    /// </summary>
    public class PopupCustomerCodeDiscountDetailsViewModel : PopupViewModel<List<CustomerCodeDiscountDetailsDto>>
    {
        private List<CustomerCodeDiscountDetailsItemViewModel> _customerCodeDiscountDetailsItemViewModels;

        public string Title => Strings["CustomerCodeDiscount"].ToUpper();

        public List<CustomerCodeDiscountDetailsItemViewModel> CustomerCodeDiscountDetailsItemViewModels
        {
            get => _customerCodeDiscountDetailsItemViewModels;
            set => SetProperty(ref _customerCodeDiscountDetailsItemViewModels, value);
        }

        public override void Prepare(List<CustomerCodeDiscountDetailsDto> parameter)
        {
            // Keeps the order of the passed list. Every entry is wrapped and none is filtered out.
            CustomerCodeDiscountDetailsItemViewModels = parameter?
                .Select(d => new CustomerCodeDiscountDetailsItemViewModel(d))
                .ToList() ?? new List<CustomerCodeDiscountDetailsItemViewModel>();
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
