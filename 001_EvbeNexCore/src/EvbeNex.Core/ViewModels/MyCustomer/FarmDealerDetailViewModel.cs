/*
 * Shows one farm dealer's details on a child screen. Prepare copies a CustomerCodeDto into
 * display-ready string properties, and each setter raises change notification through SetProperty.
 * OnActive sets the shared screen title and hides the add-customer icon every time the screen
 * becomes active.
 */
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.MyCustomer
{
    public class FarmDealerDetailViewModel : ChildDetailViewModel<CustomerCodeDto>
    {
        private bool _isFarmDealerInfoShown;
        private string _farmDealerName;
        private string _farmDealerCode;
        private string _farmDealerAddress;
        private string _farmDealerCity;
        private string _farmDealerAcreage;
        private string _farmDealerScale;
        private string _farmDealerCattle;
        private string _farmDealerCreatedDate;

        /// <summary>
        /// Read from Strings and upper-cased on every get; it has no backing field or setter, so no
        /// change notification is raised for it.
        /// </summary>
        public string FarmDealerInfo => Strings["FarmDealerInfo"].ToUpper();
        public bool IsFarmDealerInfoShown
        {
            get => _isFarmDealerInfoShown;
            set => SetProperty(ref _isFarmDealerInfoShown, value);
        }
        public string FarmDealerName
        {
            get => _farmDealerName;
            set => SetProperty(ref _farmDealerName, value);
        }

        public string FarmDealerCode
        {
            get => _farmDealerCode;
            set => SetProperty(ref _farmDealerCode, value);
        }

        public string FarmDealerAddress
        {
            get => _farmDealerAddress;
            set => SetProperty(ref _farmDealerAddress, value);
        }

        public string FarmDealerCity
        {
            get => _farmDealerCity;
            set => SetProperty(ref _farmDealerCity, value);
        }

        public string FarmDealerAcreage
        {
            get => _farmDealerAcreage;
            set => SetProperty(ref _farmDealerAcreage, value);
        }

        public string FarmDealerScale
        {
            get => _farmDealerScale;
            set => SetProperty(ref _farmDealerScale, value);
        }

        public string FarmDealerCattle
        {
            get => _farmDealerCattle;
            set => SetProperty(ref _farmDealerCattle, value);
        }

        public string FarmDealerCreatedDate
        {
            get => _farmDealerCreatedDate;
            set => SetProperty(ref _farmDealerCreatedDate, value);
        }

        public FarmDealerDetailViewModel()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            ChildMasterViewModel.Title = Strings["FarmDealerDetail"].ToUpper();
            // Sets a flag on the single shared master instance; nothing in this class sets it back
            // to true.
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
        }

        public override void Prepare(CustomerCodeDto customerCode)
        {
            // customerCode must not be null, since the first member access would throw.
            FarmDealerName = customerCode.Name;
            FarmDealerCode = customerCode.ERPCustomerCode;
            FarmDealerAddress = customerCode.Address;
            FarmDealerCity = customerCode.City;
            // A Size of 0 is treated as unknown and shown as empty; otherwise, for example, 120
            // becomes "120 m²".
            FarmDealerAcreage = customerCode.Size == 0
                ? ""
                : customerCode.Size.ToString() + " m²";
            // A null or empty Large gives an empty string; otherwise, for example, "50" becomes
            // "50 con".
            FarmDealerScale = !string.IsNullOrEmpty(customerCode.Large)
                ? customerCode.Large + " con"
                : "";
            // A missing Category yields null rather than an empty string, unlike acreage and
            // scale.
            FarmDealerCattle = customerCode.Category?.Name;
            // In a custom format string, "/" is replaced by the current culture's date separator.
            FarmDealerCreatedDate = customerCode.CreatedTime.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Left empty because this class subscribes to no events, so there is nothing to release.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }
    }
}
