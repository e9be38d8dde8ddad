/*
 * Drives a form that either creates a new potential customer or edits an existing one, depending
 * on whether Prepare receives a null CustomerInfoDto. Prepare sets the button and master titles,
 * copies an existing customer into the bound fields, then starts GetMoreData without awaiting it.
 * GetMoreData fills the shared DataModel with brands and tags and decides whether the brand picker
 * is shown. The brand and tag commands open popups and store what they return. The save command
 * validates the fields, copies them into a new or the passed DTO, calls SaveMyCustomer and shows a
 * message for the returned status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Plugin.Messenger;

namespace EvbeNex.Core.ViewModels.MyCustomer
{
    public class CreateMyCustomerViewModel : ChildDetailViewModel<CustomerInfoDto>
    {
        private IMyCustomerService _myCustomerService;
        private CustomerInfoDto _myCustomerInfo;

        private ICommand _createMyCusCommand;
        /// <summary>
        /// Each command is created on first access and the same instance is reused after that.
        /// </summary>
        public ICommand CreateMyCusCommand => _createMyCusCommand ?? (_createMyCusCommand = new MvxLockedButtonCommand(OnCreateMyCusCommand));

        private ICommand _selectBrandCommand;
        public ICommand SelectBrandCommand => _selectBrandCommand ?? (_selectBrandCommand = new MvxLockedButtonCommand(OpenSelectBrandHandler));

        private ICommand _selectTagCommand;
        public ICommand SelectTagCommand => _selectTagCommand ?? (_selectTagCommand = new MvxLockedButtonCommand(OpenSelectTagHandler));

        private string _buttonTitle;
        public string ButtonTitle 
        { 
            get => _buttonTitle; 
            set => SetProperty(ref _buttonTitle, value);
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

        private string _competitor;
        public string Competitor
        {
            get => _competitor;
            set => SetProperty(ref _competitor, value);
        }

        public string TagsTitle => "Tags";

        /// <summary>
        /// Computed from Tags, so it has no backing field and relies on the Tags setter to announce
        /// its changes. The empty check is needed because Aggregate without a seed throws on an
        /// empty sequence. For example, ["A", "B", "C"] gives "A, B, C".
        /// </summary>
        public string TagsList
        {
            get
            {
                if (!Tags.Any()) return string.Empty;
                return Tags.Aggregate((i, j) => $"{i}, {j}");
            }
        }

        private IEnumerable<string> _tags = new List<string>();
        /// <summary>
        /// The setter assigns the field directly instead of calling SetProperty, and raises a
        /// change only for TagsList, which is the value the view binds to.
        /// </summary>
        private IEnumerable<string> Tags
        {
            get => _tags;
            set
            {
                _tags = value;
                RaisePropertyChanged(nameof(TagsList));
            }
        }

        private Brand _brand;
        public Brand Brand
        {
            get => _brand;
            set => SetProperty(ref _brand, value);
        }

        private bool _isMultipleBrand;
        public bool IsMultipleBrand
        {
            get => _isMultipleBrand;
            set => SetProperty(ref _isMultipleBrand, value);
        }

        private bool _isOnlyOneBrand;
        public bool IsOnlyOneBrand
        {
            get => _isOnlyOneBrand;
            set => SetProperty(ref _isOnlyOneBrand, value);
        }

        /// <summary>
        /// Looks up the localized label and returns it in upper case.
        /// </summary>
        public string Customerinfo => Strings["CustomerInfo"].ToUpper();

        // nếu thông tin tạo mới thì create, truyền qua parameter thì là update
        bool _isCreating = true;

        public CreateMyCustomerViewModel(IMyCustomerService myCustomerService)
        {
            _myCustomerService = myCustomerService;
        }

        /// <summary>
        /// A null parameter means create mode. In update mode the passed object is kept in
        /// _myCustomerInfo and is later changed in place by the save command.
        /// </summary>
        public override void Prepare(CustomerInfoDto parameter)
        {
            _myCustomerInfo = parameter;
            _isCreating = parameter is null;

            ChildMasterViewModel.IsAddCustomerIconShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;

            if (_isCreating)
            {
                ButtonTitle = Strings["CreateCustomerTitle"];
                ChildMasterViewModel.Title = Strings["CreateMyCustomer"].ToUpper();
            }
            else
            {
                ButtonTitle = Strings["UpdateCustomerTitle"];
                ChildMasterViewModel.Title = Strings["UpdateCustomerTitle"].ToUpper();

                CustomerName = _myCustomerInfo.Name;
                CMND = _myCustomerInfo.Identify;
                PhoneNumber = _myCustomerInfo.Phone;
                Address = _myCustomerInfo.Address;
                Competitor = _myCustomerInfo.Competitors;
                Brand = _myCustomerInfo.Brand;
                Tags = _myCustomerInfo.Tags;

            }

            // Async void and not awaited, so Prepare returns before the brands and tags have
            // loaded.
            GetMoreData();
        }

        /// <summary>
        /// Brands are fetched only when DataModel.MyBrands is null or empty, so a loaded list is
        /// reused across screens. Tags are fetched again on every call. The brand flags are set
        /// only after both awaits finish.
        /// </summary>
        private async void GetMoreData()
        {
            ChildMasterViewModel.ShowIndicator();

            // get my brand
            if (DataModel.MyBrands is null || !DataModel.MyBrands.Any())
            {
                DataModel.MyBrands = await _myCustomerService.GetBrandsOfSaleStaff();
            }

            // get all tags
            DataModel.AllTags = await _myCustomerService.GetAllAvailableTags();

            ChildMasterViewModel.HideIndicator();

            // set multiple brand or only one brand
            if (DataModel.MyBrands is null || DataModel.MyBrands.Count() == 0)
            {
                // With no brands, both flags stay false, so ValidateData does not require a brand.
                IsMultipleBrand = false;
                IsOnlyOneBrand = false;
            }
            else if (DataModel.MyBrands.Count() == 1)
            {
                IsMultipleBrand = false;
                // With exactly one brand it is selected automatically. In update mode this
                // replaces the brand copied from the parameter in Prepare.
                IsOnlyOneBrand = true;
                Brand = DataModel.MyBrands.First();
            }
            else if (DataModel.MyBrands.Count() > 1)
            {
                // Only in this case does ValidateData insist that a brand has been picked.
                IsMultipleBrand = true;
                IsOnlyOneBrand = false;
            }
        }

        /// <summary>
        /// Overrides the base hook with an empty body.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }

        /// <summary>
        /// Loads brands first if the shared cache is empty. The popup then receives the current
        /// Brand as its parameter.
        /// </summary>
        private async void OpenSelectBrandHandler()
        {
            if (DataModel.MyBrands is null || !DataModel.MyBrands.Any())
            {
                ChildMasterViewModel.ShowIndicator();

                var brands = await _myCustomerService.GetBrandsOfSaleStaff();

                ChildMasterViewModel.HideIndicator();

                DataModel.MyBrands = brands;
            }

            var result = await NavigationService.Navigate<PopupSelectBrandViewModel, Brand, Brand>(Brand);

            // A null result leaves the current brand unchanged.
            if (result is null) return;

            Brand = result;
        }

        /// <summary>
        /// Loads tags into DataModel only if none are cached. The popup then receives one item per
        /// available tag.
        /// </summary>
        private async void OpenSelectTagHandler()
        {
            if (DataModel.AllTags is null || !DataModel.AllTags.Any())
            {
                ChildMasterViewModel.ShowIndicator();

                var tags = await _myCustomerService.GetAllAvailableTags();

                ChildMasterViewModel.HideIndicator();

                DataModel.AllTags = tags;
            }

            // Each item is marked selected when its name already appears in Tags, using ordinary
            // string equality.
            var selectedTags = DataModel.AllTags.Select(t => new TagSelectPopupItemViewModel
            {
                Name = t,
                IsSelected = Tags.Contains(t)
            });

            var result = await NavigationService.Navigate<TagSelectPopupViewModel, IEnumerable<TagSelectPopupItemViewModel>, IEnumerable<TagSelectPopupItemViewModel>>(selectedTags);

            if (result is null) return;

            // Stores a deferred Select over the popup result, so Count, Contains and ToList run
            // the projection again each time they enumerate it.
            Tags = result.Select(i => i.Name);
        }

        /// <summary>
        /// Stops at the first validation failure. It then builds or reuses the DTO, saves it with
        /// the loading indicator shown, and reacts to the status.
        /// </summary>
        private async void OnCreateMyCusCommand()
        {
            if (!ValidateData()) return;

            CustomerInfoDto info;

            // create
            if (_isCreating)
            {
                // A new customer gets a fresh Guid, a random eight-digit potential code and the
                // Potential type before the form fields are copied in.
                info = new CustomerInfoDto
                {
                    Id = Guid.NewGuid(),
                    PotentialCode = GeneratePotentialCode(),
                    CustomerType = CustomerCodeType.Potential
                };
            }
            // update
            else
            {
                // The same object that was passed to Prepare is edited directly. Its fields
                // therefore change even if the save later reports a failure.
                info = _myCustomerInfo;
            }

            info.Name = CustomerName;
            info.Phone = PhoneNumber;
            info.Address = Address;
            info.Identify = CMND;
            info.Brand = Brand;
            info.Competitors = Competitor;
            // ToList copies the possibly deferred Tags sequence into a concrete list on the DTO.
            info.Tags = Tags.ToList();

            ChildMasterViewModel.ShowIndicator();

            var result = await _myCustomerService.SaveMyCustomer(info);

            ChildMasterViewModel.HideIndicator();

            switch (result)
            {
                case SaveMyCustomerStatus.Success:
                    // The message key depends on the mode. The screen then closes.
                    ChildMasterViewModel.ShowMessage(Strings[_isCreating ? "CreateCustomerSuccess" : "UpdateCustomerSuccess"]);

                    Close();

                    if (_isCreating)
                    {
                        // Only after a creation is the bottom menu shown again and the left icon
                        // set to the hamburger.
                        MasterViewModel.Instance.IsBottomMenuShown = true;
                        ChildMasterViewModel.LeftIconType = MenuIcon.Hamburger;
                    }
                    break;
                case SaveMyCustomerStatus.IdDuplicated:
                    ChildMasterViewModel.ShowMessage(Strings["IdDuplicated"]);
                    break;
                case SaveMyCustomerStatus.PhoneNumberDuplicated:
                    ChildMasterViewModel.ShowMessage(Strings["PhoneNumberExists"]);
                    break;
                // No other status values have a case, so they produce no message.
                case SaveMyCustomerStatus.Failed:
                    ChildMasterViewModel.ShowMessage(Strings[_isCreating ? "CreateCustomerFail" : "UpdateCustomerFail"]);
                    break;
            }
        }

        private string GeneratePotentialCode()
        {
            // Random.Next excludes the upper bound, so the result is between 10000000 and 99999998
            // and always has eight digits. A new Random is created on each call.
            return new Random().Next(10000000, 99999999).ToString();
        }

        /// <summary>
        /// The checks run in a fixed order: name, ID, phone, address, competitor, brand, tags. The
        /// first failure shows its message and returns false, so only one error is reported at a
        /// time.
        /// </summary>
        private bool ValidateData()
        {
            // name
            var validateFullNameResult = ValidationHelper.ValidateFullName(CustomerName);
            // Only the Blank and Length results block saving. Any other result is treated as valid
            // here.
            switch (validateFullNameResult)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings["CustomerNameRequire"]);
                    return false;
                case ValidationError.Length:
                    MasterViewModel.Instance.ShowMessage(Strings["FullNameLengthError"]);
                    return false;
            }

            // id
            var validateCityzenIdResult = ValidationHelper.ValidateCityzenId(CMND);
            // Only Length and Character results reject the ID. Whatever else ValidateCityzenId
            // returns lets validation continue.
            switch (validateCityzenIdResult)
            {
                case ValidationError.Length:
                    MasterViewModel.Instance.ShowMessage(Strings["IdLength"]);
                    return false;
                case ValidationError.Character:
                    MasterViewModel.Instance.ShowMessage(Strings["CityzenIdCharacterError"]);
                    return false;
            }

            // phone number
            var validatePhoneNumberResult = ValidationHelper.ValidatePhoneNumber(PhoneNumber);
            // Only NotMatchRegex rejects the phone number. This message goes through
            // ChildMasterViewModel, while the other checks use MasterViewModel.Instance.
            if (validatePhoneNumberResult == ValidationError.NotMatchRegex)
            {
                ChildMasterViewModel.ShowMessage(Strings["PhoneNumberInValidError"]);
                return false;
            }

            // address
            if (!string.IsNullOrEmpty(Address) && Address.Length > 200)
            {
                // An empty or null address is allowed. A 201-character address is rejected, and
                // 200 characters pass.
                MasterViewModel.Instance.ShowMessage(Strings["AddressLengthError"]);
                return false;
            }

            // competitor
            if (!string.IsNullOrEmpty(Competitor) && Competitor.Length > 200)
            {
                // Uses the same 200-character limit as the address. Null or empty is allowed.
                MasterViewModel.Instance.ShowMessage(Strings["CompetitorLengthError"]);
                return false;
            }

            // brand
            if (IsMultipleBrand && Brand is null)
            {
                // A brand is required only when several brands exist. With one brand, GetMoreData
                // has already set it.
                MasterViewModel.Instance.ShowMessage(Strings["BrandRequire"]);
                return false;
            }

            // tags
            if (Tags.Count() > 5)
            {
                // Up to five tags are accepted, and six or more are rejected. Count enumerates
                // Tags, which re-runs a deferred projection if the tags came from the popup.
                MasterViewModel.Instance.ShowMessage(Strings["TooMuchTag"]);
                return false;
            }

            return true;
        }
    }
}
