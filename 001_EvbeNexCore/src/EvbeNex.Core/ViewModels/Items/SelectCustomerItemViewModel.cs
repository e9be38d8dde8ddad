/*
 * Shows a customer as "name - code". When clicked, it hands that customer to the callback passed
 * at construction; a null callback makes the click do nothing.
 */
using System;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    /// <summary>
    /// Item for customer/sales order
    /// </summary>
    public class SelectCustomerItemViewModel : BaseItemViewModel
    {
        private readonly ShortCustomer _customer;
        private readonly Action<ShortCustomer> _clickAction;
        public string NameCode => $"{_customer.CustomerName} - {_customer.CustomerCode}";

        public SelectCustomerItemViewModel(ShortCustomer customer, Action<ShortCustomer> clickAction)
        {
            _customer = customer;
            _clickAction = clickAction;
        }
        
        protected override void OnItemClick()
        {
           _clickAction?.Invoke(_customer);
        }
    }
}
