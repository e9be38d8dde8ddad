/*
 * Adds an "All" entry to the top of the customer-code picker inherited from
 * PopupSelectCustomerCodeViewModel so the popup can act as a filter. The entry uses Guid.Empty as
 * its id and reuses the base click handler.
 */
using System;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupFilterByCustomerCodeViewModel : PopupSelectCustomerCodeViewModel
    {
        protected override void InitData(Models.CustomerCodePopupModel customerCodePopupModel)
        {
            // The base runs first, so the new entry goes in ahead of whatever list the base leaves
            // in CustomerCodeItemViewModels.
            base.InitData(customerCodePopupModel);

            var allCustomerCodeDto = new BaseCustomerCodeDto
            {
                Id = Guid.Empty,
                ERPCustomerCode = Strings["All"]
            };

            // This entry starts selected only when a current selection exists and its id is
            // Guid.Empty.
            var allCustomerCodeItem = new CustomerCodeItemViewModel(allCustomerCodeDto.ERPCustomerCode,
                                                                    allCustomerCodeDto, _selectedCustomerCode != null && allCustomerCodeDto.Id == _selectedCustomerCode.Id);
            allCustomerCodeItem.Clicked += OnCustomerCodeItemClicked;

            CustomerCodeItemViewModels?.Insert(0, allCustomerCodeItem);
        }
    }
}
