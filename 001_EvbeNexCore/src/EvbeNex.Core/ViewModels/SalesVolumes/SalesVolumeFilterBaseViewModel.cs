/*
 * Lets the user edit a sales volume filter on a child screen and hands the edited filter back as
 * the screen's result. Prepare clones the incoming filter and copies its period, display type and
 * customer code into bindable properties. The year buttons, calendar popups, display type popup
 * and customer code popup then change those properties. Apply writes them back into the clone
 * before returning it, while reset resets the clone and returns it without copying the edited
 * values.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums.SalesVolumes;
using EvbeNex.Shared.Models;
using EvbeNex.Shared.Models.SalesVolumes;
using System;
using System.Linq.Expressions;
using System.Windows.Input;

namespace EvbeNex.Core.ViewModels.SalesVolumes
{
    public class SalesVolumeFilterBaseViewModel : ChildDetailViewModel<SalesVolumeFilter, SalesVolumeFilter>
    {
        /// <summary>
        /// Holds the copy made by Clone in Prepare. Apply and reset change and return this object.
        /// </summary>
        protected SalesVolumeFilter _salesVolumeFilter;
        /// <summary>
        /// Holds the current customer code selection. It is created in Prepare, so
        /// SelectedCustomerCodeName and apply need Prepare to have run first.
        /// </summary>
        protected CustomerCodePopupModel _customerCodePopupModel;

        /// <summary>
        /// Starts as the year of the filter's BeginPeriod, not the filter's Year, and then moves
        /// with the year buttons.
        /// </summary>
        private int _yearValue;
        private DateTime _beginDateValue;
        private DateTime _endDateValue;
        private SalesVolumesDisplayType _displayTypeValue;
        private bool _beginCalendarEnabled;
        private bool _endCalendarEnabled;

        public string FilterTitle => Strings["FilterStatistic"].ToUpper();
        public string FilterReset => Strings[nameof(Core.Resources.App.Strings.FilterReset)];
        public string YearTitle => Strings[nameof(Core.Resources.App.Strings.Year)];
        public string BeginDateTitle => Strings[nameof(Core.Resources.App.Strings.FromDate)];
        public string EndDateTitle => Strings[nameof(Core.Resources.App.Strings.ToDate)];
        public string DisplayTypeTitle => Strings[nameof(Core.Resources.App.Strings.Display)];
        public string FilterByCustomerCodeText => Strings[nameof(Core.Resources.App.Strings.FilterByCustomerCode)];

        public int YearValue
        {
            get => _yearValue;
            set => SetProperty(ref _yearValue, value);
        }

        public DateTime BeginDateValue
        {
            get => _beginDateValue;
            set => SetProperty(ref _beginDateValue, value);
        }

        public DateTime EndDateValue
        {
            get => _endDateValue;
            set => SetProperty(ref _endDateValue, value);
        }

        public SalesVolumesDisplayType DisplayTypeValue
        {
            get => _displayTypeValue;
            set => SetProperty(ref _displayTypeValue, value);
        }

        public bool BeginCalendarEnabled
        {
            get => _beginCalendarEnabled;
            set => SetProperty(ref _beginCalendarEnabled, value);
        }

        public bool EndCalendarEnabled
        {
            get => _endCalendarEnabled;
            set => SetProperty(ref _endCalendarEnabled, value);
        }

        /// <summary>
        /// Shows the localized "All" text when no code is chosen, because SetSelectedCustomerCode
        /// stores that text in place of an empty code.
        /// </summary>
        public string SelectedCustomerCodeName => _customerCodePopupModel.SelectedCustomerCode?.ERPCustomerCode;

        private ICommand _applyFilterCommand;

        public ICommand ApplyFilterCommand
        {
            get
            {
                // The command is created on first access and reused afterwards. Every command
                // property below follows the same pattern.
                _applyFilterCommand = _applyFilterCommand ?? new MvxLockedButtonCommand(OnApplyFilterCommand);

                return _applyFilterCommand;
            }
        }

        private ICommand _resetFilterCommand;

        public ICommand ResetFilterCommand
        {
            get
            {
                _resetFilterCommand = _resetFilterCommand ?? new MvxLockedButtonCommand(OnResetFilterCommand);

                return _resetFilterCommand;
            }
        }

        private ICommand _increaseYearCommand;

        public ICommand IncreaseYearCommand
        {
            get
            {
                _increaseYearCommand = _increaseYearCommand ?? new MvxLockedButtonCommand(OnIncreaseYearCommand);

                return _increaseYearCommand;
            }
        }

        private ICommand _decreaseYearCommand;

        public ICommand DecreaseYearCommand
        {
            get
            {
                _decreaseYearCommand = _decreaseYearCommand ?? new MvxLockedButtonCommand(OnDecreaseYearCommand);

                return _decreaseYearCommand;
            }
        }

        private ICommand _beginCalendarCommand;

        public ICommand BeginCalendarCommand
        {
            get
            {
                _beginCalendarCommand = _beginCalendarCommand ?? new MvxLockedButtonCommand(OnBeginCalendarCommand);

                return _beginCalendarCommand;
            }
        }

        private ICommand _endCalendarCommand;

        public ICommand EndCalendarCommand
        {
            get
            {
                _endCalendarCommand = _endCalendarCommand ?? new MvxLockedButtonCommand(OnEndCalendarCommand);

                return _endCalendarCommand;
            }
        }

        private ICommand _displayTypeCommand;

        public ICommand DisplayTypeCommand
        {
            get
            {
                _displayTypeCommand = _displayTypeCommand ?? new MvxLockedButtonCommand(OnDisplayTypeCommand);

                return _displayTypeCommand;
            }
        }

        private ICommand _filterByCustomerCodeCommand;

        public ICommand FilterByCustomerCodeCommand
        {
            get
            {
                _filterByCustomerCodeCommand = _filterByCustomerCodeCommand ?? new MvxLockedButtonCommand(OnFilterByCustomerCodeCommand);

                return _filterByCustomerCodeCommand;
            }
        }

        public override void Prepare(SalesVolumeFilter salesVolumeFilter)
        {
            MasterViewModel.Instance.Title = Strings["Filter"].ToUpper();
            // The clone must exist before SetDataForFilter, and the popup model must exist before
            // SetSelectedCustomerCode assigns into it. That is why these three steps run in this
            // order.
            _salesVolumeFilter = salesVolumeFilter.Clone();
            _customerCodePopupModel = new CustomerCodePopupModel();
            this.SetDataForFilter(_salesVolumeFilter);
        }

        protected override void UnRegisterEvent()
        {
        }

        protected virtual void OnApplyFilterCommand()
        {
            _salesVolumeFilter.Year = YearValue;
            _salesVolumeFilter.BeginPeriod = BeginDateValue;
            _salesVolumeFilter.EndPeriod = EndDateValue;
            _salesVolumeFilter.DisplayType = DisplayTypeValue;
            // The Id is copied as is. The localized "All" placeholder is turned back into a null
            // CustomerCode. For example, a filter that arrived with an empty code leaves here with
            // CustomerCode null again.
            _salesVolumeFilter.CustomerCodeId = _customerCodePopupModel.SelectedCustomerCode.Id;
            _salesVolumeFilter.CustomerCode = _customerCodePopupModel.SelectedCustomerCode.ERPCustomerCode == Strings["All"] ? null : _customerCodePopupModel.SelectedCustomerCode.ERPCustomerCode;
            // The result is set before the screen closes.
            SetResult(_salesVolumeFilter);
            this.Close();
        }

        private void OnResetFilterCommand()
        {
            // None of the values edited on this screen are copied into the filter. Only the reset
            // clone is returned.
            _salesVolumeFilter.Reset();
            SetResult(_salesVolumeFilter);
            this.Close();
        }

        private void OnIncreaseYearCommand()
        {
            // The year and both dates move together, so the range keeps its position within the
            // year. For example, the first of March to the thirtieth of June in year Y becomes the
            // same span in year Y+1. AddYears turns a February 29 into February 28 in a non-leap
            // year, and stepping back does not restore it.
            YearValue++;
            BeginDateValue = BeginDateValue.AddYears(1);
            EndDateValue = EndDateValue.AddYears(1);
        }

        private void OnDecreaseYearCommand()
        {
            YearValue--;
            BeginDateValue = BeginDateValue.AddYears(-1);
            EndDateValue = EndDateValue.AddYears(-1);
        }

        private async void OnBeginCalendarCommand()
        {
            // The begin picker runs from January 1 of the begin date's year up to the current end
            // date. This keeps begin from passing end.
            var yearStart = new DateTime(BeginDateValue.Year, 1, 1);
            var result = await NavigationService.Navigate<PopupPickDateConstraintViewModel, DateTimeRange, DateTime>(new DateTimeRange
            {
                From = yearStart,
                To = EndDateValue,
                SelectedDateTime = BeginDateValue,
            });
            // A MinValue result is treated as a cancelled pick and leaves the date unchanged.
            if (result == DateTime.MinValue)
            {
                return;
            }

            BeginDateValue = result;
            // This flag is set only after a successful pick. Nothing in this class sets it back to
            // false.
            BeginCalendarEnabled = true;
        }

        private async void OnEndCalendarCommand()
        {
            // The end picker runs from the begin date to December 31 of the begin date's year. The
            // range therefore stays inside one calendar year and the end date cannot come before
            // the begin date.
            var yearEnd = new DateTime(BeginDateValue.Year, 12, 31);
            var result = await NavigationService.Navigate<PopupPickDateConstraintViewModel, DateTimeRange, DateTime>(new DateTimeRange
            {
                From = BeginDateValue,
                To = yearEnd,
                SelectedDateTime = EndDateValue,
            });
            if (result == DateTime.MinValue)
            {
                return;
            }

            EndDateValue = result;
            EndCalendarEnabled = true;

        }

        private async void OnDisplayTypeCommand()
        {
            // The popup gets the current display type as its starting value. The property is
            // assigned only when the returned value differs from it.
            var result = await NavigationService.Navigate<PopupDisplayTypeViewModel, SalesVolumesDisplayType, SalesVolumesDisplayType>(DisplayTypeValue);

            if (result != DisplayTypeValue)
            {
                DisplayTypeValue = result;
            }
        }

        protected virtual async void OnFilterByCustomerCodeCommand()
        {
            // The popup receives the shared model, so it sees the current selection. A null result
            // means the popup closed without a choice, and the selection is kept.
            var customerCodeResultDto = await NavigationService.Navigate<PopupFilterByCustomerCodeViewModel, CustomerCodePopupModel, BaseCustomerCodeDto>(_customerCodePopupModel);

            if (customerCodeResultDto == null)
            {
                return;
            }

            _customerCodePopupModel.SelectedCustomerCode = customerCodeResultDto;
            // SelectedCustomerCodeName is computed from the popup model, so its change has to be
            // raised by hand.
            RaisePropertyChanged(() => SelectedCustomerCodeName);

        }

        protected virtual void SetDataForFilter(SalesVolumeFilter salesVolumeFilter)
        {
            SetSelectedTimeAndDisplayType(salesVolumeFilter);
            SetSelectedCustomerCode(salesVolumeFilter.CustomerCodeId, salesVolumeFilter.CustomerCode);
        }

        private void SetSelectedTimeAndDisplayType(SalesVolumeFilter salesVolumeFilter)
        {
            // The year comes from BeginPeriod, which keeps it consistent with the begin date
            // shown.
            YearValue = salesVolumeFilter.BeginPeriod.Year;
            BeginDateValue = salesVolumeFilter.BeginPeriod;
            EndDateValue = salesVolumeFilter.EndPeriod;
            DisplayTypeValue = salesVolumeFilter.DisplayType;
        }

        /// <summary>
        /// This is called from SetDataForFilter during Prepare, and subclasses may override it.
        /// </summary>
        protected virtual void SetSelectedCustomerCode(Guid customerCodeId, string customerCode = null)
        {
            // A null or empty code becomes the localized "All" text. Apply later maps that text
            // back to null.
            if (string.IsNullOrEmpty(customerCode))
            {
                customerCode = Strings["All"];
            }

            _customerCodePopupModel.SelectedCustomerCode = new BaseCustomerCodeDto { Id = customerCodeId, ERPCustomerCode = customerCode };

            RaisePropertyChanged(() => SelectedCustomerCodeName);
        }
    }
}
