/*
 * Backs the settings screen: it shows the current weight unit and three notification toggles
 * (warning, new product, news) and saves each change through the account or setting service. The
 * constructor sets up the shared master view, creates the toggle commands, and seeds the toggles
 * from DataModel and the weight unit from the current user. Each toggle handler flips its value
 * first and then sends all three flags together. On success it writes the flag into
 * DataModel.CurrentUser, persists it through AppDataLoader and updates the matching DataModel
 * flag. On a false result or an exception it shows a failure message and flips the value back. The
 * weight unit is picked in a popup and saved only when the choice differs.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using EvbeNex.Core.Constants;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Settings
{
    public class SettingsViewModel : DetailViewModel
    {
        private ISettingService _settingService;
        private IAccountService _accountService;
        /// <summary>
        /// One DTO is reused for every weight unit save. Only its WeightUnit is set in this class,
        /// so its other fields are sent as they were at construction.
        /// </summary>
        private UserAppSettingDto _userAppSetting;

        private WeightUnit _weightUnit;
        private string _weightUnitSettingValue;
        private ICommand _weightUnitCommand;

        private bool _warningValue;
        private bool _newProductValue;
        private bool _newNewsValue;
        private bool _gotoStore;

        #region Properties
        public WeightUnit WeightUnit
        {
            get => _weightUnit;
            set
            {
                // Setting the unit also pushes its name into WeightUnitSettingValue, so bindings
                // on the displayed text get a change notification.
                SetProperty(ref _weightUnit, value);
                WeightUnitSettingValue = value.ToString();
            }
        }
        public string WeightUnitSettingLabel => Strings[LocalizeKey.WeightUnitSettingLabel];
        public string WeightUnitSettingValue
        {
            // The getter ignores the stored field and returns the localized text for the current
            // unit's name: a unit whose ToString is "Kg" shows Strings["Kg"]. The setter is there
            // only to raise the change event.
            get => Strings[WeightUnit.ToString()];
            set => SetProperty(ref _weightUnitSettingValue, value);
        }

        /// <summary>
        /// Created on first read and reused for every later read.
        /// </summary>
        public ICommand WeightUnitCommand => _weightUnitCommand ?? (_weightUnitCommand = new MvxLockedButtonCommand(OnWeightUnitCommand));
        #endregion

        public SettingsViewModel(IAccountService accountService, ISettingService settingService)
        {
            // These writes change the shared MasterViewModel singleton, not state owned by this
            // view model, so they set the shell's header and bottom menu for this screen.
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.LeftIconType = MenuIcon.Hamburger;
            MasterViewModel.Instance.IsBottomMenuShown = true;

            _accountService = accountService;
            _settingService = settingService;

            InitCommand();

            // The backing fields are written directly, so no change notifications fire during
            // construction.
            _warningValue = DataModel.WarningNotificationEnabled;
            _newProductValue = DataModel.ProductNotificationEnabled;
            _newNewsValue = DataModel.NewsNotificationEnabled;
            _userAppSetting = new UserAppSettingDto();

            // Assigned through the property so that WeightUnitSettingValue is set as well.
            WeightUnit = DataModel.CurrentUser.WeightUnit;
        }

        /// <summary>
        /// Runs on each activation. It resets the title and hides the add-visit, add-customer and
        /// truck-search icons, which are shared shell state.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            MasterViewModel.Instance.UpdateTitle(LocalizeKey.Settings);
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
            MasterViewModel.Instance.IsTruckIconSearchAreaShown = false;
        }

        public string NotificationSetting => Strings[LocalizeKey.NotificationSetting].ToUpper();
        public string Warning => Strings[LocalizeKey.Warning];
        public string NewProduct => Strings[LocalizeKey.NewProduct];
        public string NewNews => Strings[LocalizeKey.NewNews];

        #region Binding proterties

        public bool WarningValue
        {
            get => _warningValue;
            set
            {
                _warningValue = value;
                RaisePropertyChanged(() => WarningValue);
            }
        }

        public bool NewProductValue
        {
            get => _newProductValue;
            set
            {
                _newProductValue = value;
                RaisePropertyChanged(() => NewProductValue);
            }
        }

        public bool NewNewsValue
        {
            get => _newNewsValue;
            set
            {
                _newNewsValue = value;
                RaisePropertyChanged(() => NewNewsValue);
            }
        }

        public bool GoToStore
        {
            get => _gotoStore;
            set
            {
                _gotoStore = value;
                RaisePropertyChanged(() => GoToStore);
            }
        }

        #endregion

        #region Commands

        public MvxCommand NotificationWarningCommand { get; private set; }
        public MvxCommand NotificationNewProductCommand { get; private set; }
        public MvxCommand NotificationNewNewsCommand { get; private set; }

        #endregion

        private void InitCommand()
        {
            NotificationWarningCommand = new MvxCommand(OnNotificationWarningCommand);
            NotificationNewProductCommand = new MvxCommand(OnNotificationNewProductCommand);
            NotificationNewNewsCommand = new MvxCommand(OnNotificationNewNewsCommand);
        }

        #region Handle actions

        /// <summary>
        /// async void because it is a command handler, so exceptions must be caught here; the catch
        /// below is what reverts the toggle on a throw.
        /// </summary>
        private async void OnNotificationWarningCommand()
        {
            // The toggle is optimistic: the UI flips at once, and the request then carries the new
            // value along with the other two flags as they stand.
            WarningValue = !WarningValue;
            try
            {
                await Task.Run(async () =>
                {
                    // The service always receives all three flags, in the order news, product,
                    // warning, so every request carries the full notification state rather than a
                    // single change.
                    var result = await _accountService.UpdateNotificationSetting(NewNewsValue, NewProductValue, WarningValue);
                    if (result)
                    {
                        // The user object is updated and persisted first. The standalone DataModel
                        // flag, which the constructor reads the next time the screen opens, is set
                        // last.
                        DataModel.CurrentUser.WarningNotificationEnabled = WarningValue;
                        AppDataLoader.UpdateCurrentUser(DataModel.CurrentUser);
                        DataModel.WarningNotificationEnabled = WarningValue;
                        return result;
                    }
                    else
                    {
                        // Show message error
                        MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.SettingUpdateFailed]);
                        // Change value setting back
                        WarningValue = !WarningValue;
                        return result;
                    }

                });
            }
            catch (Exception)
            {
                MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.SettingUpdateFailed]);
                // Reached when the service call or the persisting step throws. Flipping again
                // restores the value from before the tap.
                WarningValue = !WarningValue;
            }
        }

        /// <summary>
        /// Same flow as the warning toggle, but a success commits ProductNotificationEnabled and a
        /// failure reverts NewProductValue.
        /// </summary>
        private async void OnNotificationNewProductCommand()
        {
            NewProductValue = !NewProductValue;
            try
            {
                await Task.Run(async () =>
                {
                    var result = await _accountService.UpdateNotificationSetting(NewNewsValue, NewProductValue, WarningValue);
                    if (result)
                    {
                        DataModel.CurrentUser.ProductNotificationEnabled = NewProductValue;
                        AppDataLoader.UpdateCurrentUser(DataModel.CurrentUser);
                        DataModel.ProductNotificationEnabled = NewProductValue;
                        return result;
                    }
                    else
                    {
                        // Show message error
                        MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.SettingUpdateFailed]);
                        // Change value setting back
                        NewProductValue = !NewProductValue;
                        return result;
                    }

                });
            }
            catch (Exception)
            {
                MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.SettingUpdateFailed]);
                NewProductValue = !NewProductValue;
            }
        }

        /// <summary>
        /// Same flow as the warning toggle, but a success commits NewsNotificationEnabled and a
        /// failure reverts NewNewsValue.
        /// </summary>
        private async void OnNotificationNewNewsCommand()
        {
            NewNewsValue = !NewNewsValue;
            try
            {
                await Task.Run(async () =>
                {
                    var result = await _accountService.UpdateNotificationSetting(NewNewsValue, NewProductValue, WarningValue);
                    if (result)
                    {
                        DataModel.CurrentUser.NewsNotificationEnabled = NewNewsValue;
                        AppDataLoader.UpdateCurrentUser(DataModel.CurrentUser);
                        DataModel.NewsNotificationEnabled = NewNewsValue;
                        return result;
                    }
                    else
                    {
                        // Show message error
                        MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.SettingUpdateFailed]);
                        // Change value setting back
                        NewNewsValue = !NewNewsValue;
                        return result;
                    }

                });
            }
            catch (Exception)
            {
                MasterViewModel.Instance.ShowMessage(Strings[LocalizeKey.SettingUpdateFailed]);
                NewNewsValue = !NewNewsValue;
            }
        }

        private async void OnWeightUnitCommand()
        {
            // Opens the popup with the current unit and waits for the unit it returns.
            var weightUnit = await NavigationService.Navigate<PopupWeightUnitSettingViewModel, WeightUnit, WeightUnit>(WeightUnit);
            // Returning the same unit does nothing, so no request is sent.
            if (weightUnit != WeightUnit)
            {
                // The displayed unit changes before the save. If the service returns false,
                // DataModel.CurrentUser keeps its previous unit while the screen shows the new
                // one.
                this.WeightUnit = weightUnit;
                _userAppSetting.WeightUnit = weightUnit;
                var result = await _settingService.UpdateUserAppSetting(_userAppSetting);
                if (result)
                {
                    DataModel.CurrentUser.WeightUnit = weightUnit;
                    AppDataLoader.UpdateCurrentUser(DataModel.CurrentUser);
                }
            }
        }

        /// <summary>
        /// Left empty; this class subscribes to no events that would need undoing.
        /// </summary>
        protected override void UnRegisterEvent()
        {

        }
        #endregion
    }
}
