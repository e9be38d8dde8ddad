/*
 * Shows a farm dealer's customer code as a list row. Tapping the row opens the dealer detail
 * screen, with the same customer code record passed in.
 */
using EvbeNex.Core.ViewModels.MyCustomer;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Plugin.Messenger;

namespace EvbeNex.Core.ViewModels.Items
{
    public class FarmDealerItemViewModel : BaseItemViewModel
    {
        private string _name;
        private CustomerCodeDto _farmDealerInfo;

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public CustomerCodeDto FarmDealerInfo
        {
            get { return _farmDealerInfo; }
            set { SetProperty(ref _farmDealerInfo, value); }
        }

        public FarmDealerItemViewModel(CustomerCodeDto customerCode)
        {
            FarmDealerInfo = customerCode;
            // The ERP code is shown as a prefix only when present. For example, code "C01" with
            // name "Dealer" gives "C01 - Dealer", while an empty code gives just "Dealer".
            Name = string.IsNullOrEmpty(customerCode.ERPCustomerCode) ? customerCode.Name : customerCode.ERPCustomerCode + " - " + customerCode.Name;
        }

        protected override void OnItemClick()
        {
            NavigationService.Navigate<FarmDealerDetailViewModel, CustomerCodeDto>(FarmDealerInfo);
        }
    }
}
