/*
 * Lets the user edit the account details of a user passed in at navigation. Prepare stores a clone
 * of that user in CurrentUser, and InitData copies its fields into bindable properties, where
 * edits stay until OK is pressed. On OK, IsDataValid trims and checks the full name, email and
 * address, and stops at the first failure with a message. If all pass,
 * UpdateCurrentUserWithInputInfo writes the properties back into CurrentUser and the account
 * service is asked to save it. Subclasses add fields by overriding these three virtual steps and
 * calling the base versions.
 */
using MvvmCross.Commands;
using EvbeNex.Core.Constants;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Settings.EditAccountInfos
{
    public abstract class BaseEditAccountInfoViewModel : ChildDetailViewModel<UserDto>
    {
        private IAccountService _accountService;
        /// <summary>
        /// Holds the object returned by Clone in Prepare, and this is the object that is filled
        /// from the inputs and sent to UpdateUser.
        /// </summary>
        protected UserDto CurrentUser;

        private string _fullNameValue;
        private string _emailValue;
        private string _addressValue;
        private string _locationValue;
        private Location _selectedLocation;

        private MvxCommand _chooseLocationCommand;

        #region Properties
        public string PersonaInfor => Strings[LocalizeKey.MoreInfor].ToUpper();
        public string FullName => Strings[LocalizeKey.FullName];
        public string Email => Strings[LocalizeKey.Email];
        public string Address => Strings[LocalizeKey.Address];
        public string Location => Strings[LocalizeKey.Province];

        public string Choose => Strings[LocalizeKey.Choose];

        public string FullNameValue
        {
            get => _fullNameValue;
            set => SetProperty(ref _fullNameValue, value);
        }
        public string EmailValue
        {
            get => _emailValue;
            set => SetProperty(ref _emailValue, value);
        }
        public string AddressValue
        {
            get => _addressValue;
            set => SetProperty(ref _addressValue, value);
        }
        public string LocationValue
        {
            get => _locationValue;
            set => SetProperty(ref _locationValue, value);
        }
        public Location SelectedLocation
        {
            get => _selectedLocation;
            // Also updates LocationValue to the location's Name, or to null when the location is
            // null, so the displayed text always follows the chosen location.
            set
            {
                SetProperty(ref _selectedLocation, value);
                LocationValue = value?.Name;
            }
        }

        public MvxCommand ChooseLocationCommand => _chooseLocationCommand ?? (_chooseLocationCommand = new MvxLockedButtonCommand(OnChooseLocationCommand));
        #endregion

        public BaseEditAccountInfoViewModel(IAccountService accountService)
        {
            _accountService = accountService;
            MasterViewModel.Instance.Title = Strings[LocalizeKey.ChangeInfor].ToUpper();
        }

        public override void Prepare(UserDto currentUser)
        {
            CurrentUser = currentUser.Clone();
            InitData(CurrentUser);
        }

        protected virtual void InitData(UserDto currentUser)
        {
            FullNameValue = currentUser?.FullName;
            EmailValue = currentUser?.Email;
            AddressValue = currentUser?.Address;
            // Assigned through SelectedLocation so LocationValue is filled as well; a null
            // currentUser leaves every field null.
            SelectedLocation = currentUser?.Location;
        }

        protected override void OnOkClickHandler()
        {
            if (IsDataValid())
            {
                UpdateCurrentUserWithInputInfo();
                // Any result other than ResultCode.OK shows the failure message, and
                // UpdateUserInfoMessage is published only on success.
                var result = _accountService.UpdateUser(CurrentUser);
                if (result == ResultCode.OK)
                {
                    MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.UpdateUserSuccessfully]);
                    Messenger.Publish(new UpdateUserInfoMessage(this));
                }
                else
                {
                    MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.UpdateUserFail]);
                }

                // Runs after both a successful and a failed save, but is never reached when
                // validation fails.
                base.OnOkClickHandler();
            }
        }

        protected virtual void UpdateCurrentUserWithInputInfo()
        {
            CurrentUser.FullName = FullNameValue;
            CurrentUser.Email = EmailValue;
            CurrentUser.Address = AddressValue;
            // Only the location Id is written back, and CurrentUser.Location itself is left as
            // loaded.
            CurrentUser.LocationId = SelectedLocation?.Id;
        }

        private async void OnChooseLocationCommand()
        {
            // The popup receives the current selection as its parameter; a null result leaves the
            // selection unchanged.
            Location location = await NavigationService.Navigate<PopupChooseLocationViewModel, Location, Location>(SelectedLocation);

            if (location == null) return;
            SelectedLocation = location;
        }
        protected virtual bool IsDataValid()
        {
            // The trimmed text is written back to the property, so the field shows it and the same
            // value is later saved.
            FullNameValue = FullNameValue?.Trim();

            ValidationError validationError = ValidationHelper.ValidateFullName(FullNameValue);
            switch (validationError)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.FullNameBlankError]);
                    return false;
                case ValidationError.Length:
                    MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.FullNameLengthError]);
                    return false;
                default:
                    break;
            }

            EmailValue = EmailValue?.Trim();
            // Only Length and NotMatchRegex reject the email, so any other result from
            // ValidateEmail lets validation continue.
            validationError = ValidationHelper.ValidateEmail(EmailValue);
            if (validationError == ValidationError.Length)
            {
                MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.EmailLengthError]);
                return false;
            }
            else if (validationError == ValidationError.NotMatchRegex)
            {
                MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.EmailInvalidError]);
                return false;
            }

            AddressValue = AddressValue?.Trim();
            validationError = ValidationHelper.ValidateAddress(AddressValue);
            // The address is checked for Length only.
            if (validationError == ValidationError.Length)
            {
                MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.AddressLengthError]);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Left empty because this class subscribes to no events.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }
    }
}
