/*
 * Date picker bounded by a range. Prepare copies the range's From and To into StartDate and
 * EndDate, and uses its SelectedDateTime as the initial selection. The done command passes the
 * date it receives to SetResult and closes the popup, without going through the OK handler.
 */
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Base;
using MvvmCross.Commands;
using System;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupPickDateConstraintViewModel : PopupViewModel<DateTimeRange, DateTime>
    {
        private DateTime _selectedDateTime;

        public DateTime StartDate { get; private set; }

        public DateTime EndDate { get; private set; }

        public DateTime SelectedDateTime
        {
            get => _selectedDateTime;
            set => SetProperty(ref _selectedDateTime, value);
        }

        private MvxCommand<DateTime> _doneCalendarCommand;
        public MvxCommand<DateTime> DoneCalendarCommand => _doneCalendarCommand ?? (_doneCalendarCommand = new MvxCommand<DateTime>(OnDoneCalendarCommand));

        public override void Prepare(DateTimeRange dateTimeRange)
        {
            StartDate = dateTimeRange.From;
            EndDate = dateTimeRange.To;
            SelectedDateTime = dateTimeRange.SelectedDateTime;
        }

        private void OnDoneCalendarCommand(DateTime dateTime)
        {
            SetResult(dateTime);
            Close();
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
