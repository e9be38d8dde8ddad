/*
 * A row in the user's customer list that formats its code, address and sales volume once, at
 * construction. When tapped, it opens the customer's detail screen keyed by Id. The code shown,
 * and the color it is drawn in, both depend on whether a customer code exists.
 */
using System;
using System.Drawing;
using MvvmCross.Commands;
using EvbeNex.Core.Helpers;
using EvbeNex.Shared.Models;
using EvbeNex.Core.ViewModels.MyCustomer;
using static EvbeNex.Shared.Helpers.NumberHelper;

namespace EvbeNex.Core.ViewModels.Items
{
    public class MyCustomerItemViewModel : BaseItemViewModel
    {
        #region Properties

        private Guid _id;
        private string _codeName;
        private string _address;
        private string _customerCode;
        private string _customerType;
        private string _totalSalesVolumesQuantity;

        #endregion Properties

        #region Functions

        public Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        protected override void OnItemClick() => NavigationService.Navigate<MyCustomerDetailViewModel, Guid>(Id);

        /// <summary>
        /// The customer code wins when present, and otherwise the potential code is used. For
        /// example, an empty customer code, potential code "P1" and name "Shop" give "P1 - Shop".
        /// </summary>
        public MyCustomerItemViewModel(Guid id, string potentialCode, string customerCode, string name, string address, string customerType, double salesVolumeTotalQuantity)
        {
            Id = id;
            CustomerType = customerType;

            if (string.IsNullOrEmpty(customerCode))
            {
                CodeName = potentialCode + " - " + name;
            }
            else if (!string.IsNullOrEmpty(customerCode))
            {
                CodeName = customerCode + " - " + name;
            }

            // An empty or null address gives "". A non-empty address gets a " - " prefix only when
            // CustomerType is non-empty, which is why CustomerType must be assigned before this
            // line.
            Address = string.IsNullOrEmpty(address) ? "" : string.IsNullOrEmpty(CustomerType) ? address : " - " + address;
            CustomerCode = customerCode;

            // The quantity is multiplied by KgToTonRate before formatting. The comma-formatted
            // number and the plural suffix from GetPostFixForPluralIfNeeded then fill the
            // SalesVolumesQuantity format, and the result gets a leading space.
            var salesVolumeTotalQuantityInTons = salesVolumeTotalQuantity * ConstVariables.KgToTonRate;
            TotalSalesVolumesQuantity = " " + string.Format(Strings["SalesVolumesQuantity"],
                salesVolumeTotalQuantityInTons.ConvertDoubleToStringWithCommaFormat(),
                salesVolumeTotalQuantityInTons.GetPostFixForPluralIfNeeded(Strings["PostfixForPlural"]));
        }

        public string CodeName
        {
            get => _codeName;
            set => SetProperty(ref _codeName, value);
        }

        public string Address
        {
            get => _address;
            set => SetProperty(ref _address, value);
        }

        public string CustomerCode
        {
            get => _customerCode;
            set => SetProperty(ref _customerCode, value);
        }

        public string CustomerType
        {
            get => _customerType;
            set => SetProperty(ref _customerType, value);
        }

        /// <summary>
        /// LightBlue for customers with a code and Green otherwise. It is computed on each read and
        /// has no change notification of its own.
        /// </summary>
        public Color CodeNameColor
        {
            get
            {
                if (!string.IsNullOrEmpty(CustomerCode))
                {
                    return ColorHelper.LightBlue;
                }

                return ColorHelper.Green;
            }
        }

        public string TotalSalesVolumesQuantity
        {
            get => _totalSalesVolumesQuantity;
            set => SetProperty(ref _totalSalesVolumesQuantity, value);
        }

        #endregion Functions
    }
}
