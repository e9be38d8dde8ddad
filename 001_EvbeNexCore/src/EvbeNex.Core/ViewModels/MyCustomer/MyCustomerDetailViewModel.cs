/*
 * Drives a customer detail screen. Prepare stores the customer id, and each activation reloads
 * that customer's record and its latest sales volume for the current year, then copies the fields
 * into bindable properties. The loaded record is kept in _myCustomerInfo, which the edit and share
 * commands read; the stored id feeds loading, deletion and the sales volume filter. The remaining
 * commands delete the customer through a confirmation popup, collapse or expand three sections,
 * and open the sales volume screen for this customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Resources;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Models;
using EvbeNex.Shared.Models.SalesVolumes;
using MvvmCross.Commands;
using Plugin.Share;
using Plugin.Share.Abstractions;
using EvbeNex.Shared.Helpers;
using EvbeNex.Core.ViewModels.SalesVolumes;

namespace EvbeNex.Core.ViewModels.MyCustomer
{
    /// <summary>
    /// Detail page for one customer, keyed by a Guid parameter passed in through Prepare.
    /// </summary>
    public class MyCustomerDetailViewModel : ChildDetailViewModel<Guid>
    {
        #region Properties

        #region Command

        private ICommand _editMyCusCommand;
        /// <summary>
        /// Each command is created on first access and cached, so later reads of the property
        /// return the same instance.
        /// </summary>
        public ICommand EditMyCusCommand
            => _editMyCusCommand ?? (_editMyCusCommand = new MvxLockedButtonCommand(OnEditMyCusCommand));

        private ICommand _shareMyCusCommand;
        public ICommand ShareMyCusCommand
            => _shareMyCusCommand ?? (_shareMyCusCommand = new MvxLockedButtonCommand(OnShareMyCusCommand));

        private ICommand _deleteMyCusCommand;
        public ICommand DeleteMyCusCommand
            => _deleteMyCusCommand ?? (_deleteMyCusCommand = new MvxLockedButtonCommand(OnDeleteMyCusCommand));

        private ICommand _toggleCustomerInfoCommand;
        public ICommand ToggleCustomerInfoCommand
            => _toggleCustomerInfoCommand ?? (_toggleCustomerInfoCommand = new MvxLockedButtonCommand(OnToggleCustomerInfoCommand));

        private ICommand _toggleInvoiceInfoCommand;
        public ICommand ToggleInvoiceInfoCommand
            => _toggleInvoiceInfoCommand ?? (_toggleInvoiceInfoCommand = new MvxLockedButtonCommand(OnToggleInvoiceInfoCommand));

        private ICommand _toggleFarmDealerInfoCommand;
        public ICommand ToggleCusKindInfoCommand
            => _toggleFarmDealerInfoCommand ?? (_toggleFarmDealerInfoCommand = new MvxLockedButtonCommand(OnToggleCusKindInfoCommand));

        private ICommand _gotoSalesVolumeCommand;
        /// <summary>
        /// Built as a plain MvxCommand, unlike the other commands here, which use
        /// MvxLockedButtonCommand.
        /// </summary>
        public ICommand GotoSalesVolumeCommand
            => _gotoSalesVolumeCommand ?? (_gotoSalesVolumeCommand = new MvxCommand(OnGotoSalesVolumeCommand));

        #endregion

        #region Texts

        /// <summary>
        /// Section headers are upper-cased localized strings; InvoiceInfo reads the "BillInfo" key.
        /// </summary>
        public string CustomerInfo => Strings["CustomerInfo"].ToUpper();
        public string FarmDealerInfo => Strings["FarmDealerInfo"].ToUpper();
        public string InvoiceInfo => Strings["BillInfo"].ToUpper();

        #endregion

        #region Diễn giải

        private string _totalSalesVolumesQuantity;
        public string TotalSalesVolumesQuantity
        {
            get => _totalSalesVolumesQuantity;
            set => SetProperty(ref _totalSalesVolumesQuantity, value);
        }

        public string _updatedTime;
        public string UpdatedTime
        {
            get => _updatedTime;
            set => SetProperty(ref _updatedTime, value);
        }

        private List<FarmDealerItemViewModel> _farmDealerItemViewModel;
        /// <summary>
        /// Cards for the customer's codes, built from CustomerCodes in GetDetailInfo.
        /// </summary>
        public List<FarmDealerItemViewModel> KindOfCustomerItemViewModels
        {
            get => _farmDealerItemViewModel;
            // Setting the list also recomputes IsCustomerKindHasData, so a null or empty list
            // hides the section without a separate update.
            set
            {
                SetProperty(ref _farmDealerItemViewModel, value);
                IsCustomerKindHasData = value != null && value.Any();
            }
        }

        private bool _isCustomerKindHasData;
        public bool IsCustomerKindHasData
        {
            get => _isCustomerKindHasData;
            set
            {
                SetProperty(ref _isCustomerKindHasData, value);
            }
        }
        
        private bool _isShownDelete;
        public bool IsShownDelete
        {
            get => _isShownDelete;
            set
            {
                SetProperty(ref _isShownDelete, value);
            }
        }

        private bool _isProCustomer;
        public bool IsProCustomer
        {
            get => _isProCustomer;
            set
            {
                SetProperty(ref _isProCustomer, value);
            }
        }

        private bool _isCustomerInfoShown;
        public bool IsCustomerInfoShown
        {
            get => _isCustomerInfoShown;
            set => SetProperty(ref _isCustomerInfoShown, value);
        }

        private bool _isInvoiceInfoShown;
        public bool IsInvoiceInfoShown
        {
            get => _isInvoiceInfoShown;
            set => SetProperty(ref _isInvoiceInfoShown, value);
        }


        private bool _isKindOfCusInfoShown;
        public bool IsKindOfCusInfoShown
        {
            get => _isKindOfCusInfoShown;
            set => SetProperty(ref _isKindOfCusInfoShown, value);
        }


        private string _potentialCode;
        public string PotentialCode
        {
            get => _potentialCode;
            set => SetProperty(ref _potentialCode, value);
        }

        
        private string _customerName;
        public string CustomerName
        {
            get => _customerName;
            set => SetProperty(ref _customerName, value);
        }


        private string _cmnd;
        public string CMND
        {
            get => _cmnd;
            set => SetProperty(ref _cmnd, value);
        }


        private string _phoneNumber;
        public string PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty(ref _phoneNumber, value);
        }


        private string _address;
        public string Address
        {
            get => _address;
            set => SetProperty(ref _address, value);
        }


        private string _brandName;
        public string BrandName
        {
            get => _brandName;
            set => SetProperty(ref _brandName, value);
        }


        private string _competitor;
        public string Competitor
        {
            get => _competitor;
            set => SetProperty(ref _competitor, value);
        }

        public string TagsTitle
            => "Tags";

        /// <summary>
        /// Joins the tags with ", ", so tags "a", "b" and "c" give "a, b, c". The empty check comes
        /// first because Aggregate without a seed throws on an empty sequence.
        /// </summary>
        public string TagsList
        {
            get
            {
                if (_tags == null || !_tags.Any())
                {
                    return string.Empty;
                }

                return _tags.Aggregate((i, j) => i + ", " + j);
            }
        }

        private IEnumerable<string> _tags;
        public IEnumerable<string> Tags
        {
            get
            {
                return _tags;
            }
            // Doesn't go through SetProperty: it stores the value and raises a change only for
            // TagsList, which is the property the view reads.
            set
            {
                _tags = value;
                RaisePropertyChanged(nameof(TagsList));
            }
        }

        
        private string _invoiceCusName;
        public string InvoiceCusName
        {
            get => _invoiceCusName;
            set => SetProperty(ref _invoiceCusName, value);
        }


        private string _invoiceCusCode;
        public string InvoiceCusCode
        {
            get => _invoiceCusCode;
            set => SetProperty(ref _invoiceCusCode, value);
        }


        private string _invoicePhone;
        public string InvoicePhone
        {
            get => _invoicePhone;
            set => SetProperty(ref _invoicePhone, value);
        }

        
        private string _invoiceCusKind;
        public string InvoiceCusKind
        {
            get => _invoiceCusKind;
            set => SetProperty(ref _invoiceCusKind, value);
        }

        #endregion

        #endregion

        private readonly IMyCustomerService _myCustomerService;
        private readonly ISalesVolumesService _salesVolumeService;
        /// <summary>
        /// Null until GetDetailInfo finishes loading a record, and replaced on every reload.
        /// </summary>
        private CustomerInfoDto _myCustomerInfo;
        private Guid _myCustomerId;

        /// <summary>
        /// All three sections start expanded.
        /// </summary>
        public MyCustomerDetailViewModel(IMyCustomerService myCustomerService, ISalesVolumesService salesVolumesService)
        {
            _myCustomerService = myCustomerService;
            _salesVolumeService = salesVolumesService;
            IsInvoiceInfoShown = true;
            IsKindOfCusInfoShown = true;
            IsCustomerInfoShown = true;
        }

        /// <summary>
        /// The record is reloaded on every activation, so edits made on another screen show up when
        /// the user returns. GetDetailInfo is async void and isn't awaited, so the title and icon
        /// flags are set before the data arrives.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();

            GetDetailInfo(_myCustomerId);

            ChildMasterViewModel.Title = Strings["CustomerInfo"];
            ChildMasterViewModel.IsAddCustomerIconShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;
        }

        /// <summary>
        /// Only stores the id; loading waits until OnActive.
        /// </summary>
        public override void Prepare(Guid parameter) => _myCustomerId = parameter;

        protected override void UnRegisterEvent()
        {
        }

        private void OnEditMyCusCommand()
            => NavigationService.Navigate<CreateMyCustomerViewModel, CustomerInfoDto>(_myCustomerInfo);

        /// <summary>
        /// Shows the busy indicator, awaits the customer record and then the sales volume one after
        /// the other, and hides the indicator before checking results. If no record comes back, it
        /// returns early and leaves every bound property at its previous value.
        /// </summary>
        private async void GetDetailInfo(Guid id)
        {
            ChildMasterViewModel.ShowIndicator();

            _myCustomerInfo = await _myCustomerService.GetCustomerInfo(id);

            var salesVolumes = await _salesVolumeService.GetCustomerInfoLatestSalesVolumeOfCurrentYear(id);

            ChildMasterViewModel.HideIndicator();

            if (_myCustomerInfo == null)
            {
                return;
            }

            // A null sales volume leaves TotalSalesVolumesQuantity and UpdatedTime unchanged.
            // Otherwise the quantity is scaled by KgToTonRate and formatted with a plural postfix
            // when the count calls for it.
            if (salesVolumes != null)
            {
                var quantityInTons = salesVolumes.Quantity * ConstVariables.KgToTonRate;
                TotalSalesVolumesQuantity = string.Format(Strings["SalesVolumesQuantity"], quantityInTons.ConvertDoubleToStringWithCommaFormat(), quantityInTons.GetPostFixForPluralIfNeeded(Strings["PostfixForPlural"]));
                UpdatedTime = StringHelper.CreateUpdatedTimeText(salesVolumes.UpdatedTime);
            }
            PotentialCode = _myCustomerInfo.PotentialCode;
            CustomerName = _myCustomerInfo.Name;
            CMND = _myCustomerInfo.Identify;
            PhoneNumber = _myCustomerInfo.Phone;
            Address = _myCustomerInfo.Address;
            BrandName = _myCustomerInfo.Brand?.Name;
            Competitor = _myCustomerInfo.Competitors;
            Tags = _myCustomerInfo.Tags;
            InvoiceCusName = _myCustomerInfo.BillName;
            InvoicePhone = _myCustomerInfo.BillPhone;
            InvoiceCusCode = _myCustomerInfo.CustomerCode;
            // A customer code marks the customer as a pro customer. Only such customers show a
            // kind label, and only customers without a code can be deleted, so IsShownDelete and
            // IsProCustomer are always opposites.
            InvoiceCusKind = string.IsNullOrEmpty(_myCustomerInfo.CustomerCode) ? "" : Strings[_myCustomerInfo.CustomerType.GetDisplayValue()];
            IsShownDelete = string.IsNullOrEmpty(_myCustomerInfo.CustomerCode);
            IsProCustomer = !string.IsNullOrEmpty(_myCustomerInfo.CustomerCode);
            // When CustomerCodes is null, the null-conditional chain yields null, which the setter
            // turns into IsCustomerKindHasData = false.
            KindOfCustomerItemViewModels = _myCustomerInfo.CustomerCodes?.Select(x => new FarmDealerItemViewModel(x))?.ToList();
        }

        /// <summary>
        /// Does nothing until a record has loaded. Otherwise it shares five labeled lines as plain
        /// text; any null field concatenates as an empty string.
        /// </summary>
        private void OnShareMyCusCommand()
        {
            if (_myCustomerInfo == null)
            {
                return;
            }

            var message = new ShareMessage
            {
                Title = Strings["CustomerInfo"],
                Text = Strings["PotentialCode"] + ": " + _myCustomerInfo.PotentialCode + Environment.NewLine +

                Strings["CustomerName"] + ": " + _myCustomerInfo.Name + Environment.NewLine +

                Strings["PhoneNumber"] + ": " + _myCustomerInfo.Phone + Environment.NewLine +

                Strings["Address"] + ": " + _myCustomerInfo.Address + Environment.NewLine +

                Strings["CustomerCodeLabel"] + ": " + _myCustomerInfo.CustomerCode
            };
            CrossShare.Current.Share(message);
        }

        /// <summary>
        /// The popup receives the customer id and returns whether it deleted the customer; the page
        /// closes only on true, so cancelling keeps the user here.
        /// </summary>
        private async void OnDeleteMyCusCommand()
        {
            var isDeleted = await NavigationService.Navigate<PopupDeletePotentialCustomerViewModel, Guid, bool>(_myCustomerId);
            if (isDeleted)
            {
                Close();
            }
        }

        /// <summary>
        /// The three toggle handlers flip the visibility flag of their section.
        /// </summary>
        private void OnToggleInvoiceInfoCommand()
            => IsInvoiceInfoShown = !IsInvoiceInfoShown;

        private void OnToggleCusKindInfoCommand()
            => IsKindOfCusInfoShown = !IsKindOfCusInfoShown;

        private void OnToggleCustomerInfoCommand()
            => IsCustomerInfoShown = !IsCustomerInfoShown;

        /// <summary>
        /// Opens the sales volume screen showing this customer's current calendar year, 1 January
        /// to 31 December, month by month. The customer code is looked up by id in
        /// DataModel.MyCustomers and is null when the customer isn't in that list.
        /// </summary>
        private async void OnGotoSalesVolumeCommand()
        {
            var filter = new SalesVolumeFilter
            {
                Year = DateTime.Today.Year,
                DisplayType = Shared.Enums.SalesVolumes.SalesVolumesDisplayType.ByMonth,
                BeginPeriod = new DateTime(DateTime.Now.Year, 1, 1),
                EndPeriod = new DateTime(DateTime.Now.Year, 12, 31),
                CustomerInfoId = _myCustomerId,
                CustomerCDNCode = DataModel.MyCustomers.FirstOrDefault(c => c.Id == _myCustomerId)?.CustomerCode
            };
            await NavigationService.Navigate<SalesVolumeForSalesViewModel, SalesVolumeFilter>(filter);
        }
    }
}
