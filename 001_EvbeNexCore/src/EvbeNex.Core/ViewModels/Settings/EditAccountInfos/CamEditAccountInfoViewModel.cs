/*
 * Adds a phone number field to the base account editor, loading it, writing it back with the base
 * fields, and checking it before the base validations run.
 */
using EvbeNex.Core.Constants;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Settings.EditAccountInfos
{
    public class CamEditAccountInfoViewModel : BaseEditAccountInfoViewModel
    {
        private string _phoneNumberValue;

        #region Properties
        public string Phone => Strings[LocalizeKey.Phone];

        public string PhoneNumberValue
        {
            get => _phoneNumberValue;
            set => SetProperty(ref _phoneNumberValue, value);
        }
        #endregion

        public CamEditAccountInfoViewModel(IAccountService accountService) : base(accountService)
        {
        }

        protected override void InitData(UserDto currentUser)
        {
            base.InitData(currentUser);
            PhoneNumberValue = currentUser?.PhoneNumber;
        }

        protected override void UpdateCurrentUserWithInputInfo()
        {
            base.UpdateCurrentUserWithInputInfo();
            CurrentUser.PhoneNumber = PhoneNumberValue;
        }

        protected override bool IsDataValid()
        {
            // Spaces are removed and the text trimmed only for this check, so PhoneNumberValue and
            // the saved PhoneNumber keep the text as typed; for example, "012 345" is checked as
            // "012345" but saved as "012 345".
            var validationError = ValidationHelper.ValidatePhoneNumber(StringHelper.RemoveWhitespace(PhoneNumberValue)?.Trim());
            if (validationError == ValidationError.NotMatchRegex)
            {
                MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.PhoneNumberInValidError]);
                return false;
            }

            // The phone is checked first, so a bad phone number hides any name, email or address
            // error until it is corrected.
            return base.IsDataValid();
        }
    }
}
