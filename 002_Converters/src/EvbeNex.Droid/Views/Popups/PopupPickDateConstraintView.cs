/*
 * Partial-width popup that lets the user pick a date on an Android CalendarView inside a bound
 * range and hands the choice back through a command. The view model's StartDate, EndDate and
 * SelectedDateTime are bound onto properties whose setters push epoch milliseconds into the
 * calendar. Tapping a day updates SelectedDateTime, and the done button runs DoneCalendarCommand
 * with that value. Before the base popup is created, the default locale is switched to match the
 * current I18N language.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using EvbeNex.Droid.Controls;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using Android.Views;
using I18NPortable;
using Java.Util;
using Math = System.Math;
using MvvmCross.Commands;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupPickDateConstraintView : BasePartialWidthPopupView
    {
        private AlphaTextView _okButton;
        private CalendarView _calendarView;
        private DateTime _selectedDateTime;
		private DateTime _startDate;
		private DateTime _endDate;

		protected override int LayoutId => Resource.Layout.popup_pick_date_constraints;

		/// <summary>
		/// The setter moves the calendar to the date without animating or centering it. It writes
		/// through _calendarView before storing the value, so the calendar must already be found.
		/// </summary>
		public DateTime SelectedDateTime
        {
            get => _selectedDateTime;
            set
            {
                _calendarView.SetDate(GetTotalMillisecondsOfDateTime(value), false, false);
                _selectedDateTime = value;
            }
        }

		/// <summary>
		/// Becomes the calendar's MinDate, so earlier days cannot be picked; EndDate sets MaxDate
		/// in the same way.
		/// </summary>
		public DateTime StartDate
		{
			get => _startDate;
			set
			{
				_calendarView.MinDate = GetTotalMillisecondsOfDateTime(value);
				_startDate = value;
			}
		}

		public DateTime EndDate
		{
			get => _endDate;
			set
			{
				_calendarView.MaxDate = GetTotalMillisecondsOfDateTime(value);
				_endDate = value;
			}
		}

		public MvxCommand<DateTime> DoneCalendarCommand { get; set; }

		public override void OnCreate(Bundle savedInstanceState)
        {
            // The default Java locale is set before base.OnCreate runs.
            UpdateAppContextLanguage();
            base.OnCreate(savedInstanceState);
        }

        private void UpdateAppContextLanguage()
        {
            // Vietnamese is the fallback. Only the exact string "English" selects en-US, and any
            // other value keeps vi-VN.
            var locale = new Java.Util.Locale("vi", "VN");
            var currentLanguage = I18N.Current.Locale;

            if (currentLanguage == "English")
                locale = new Java.Util.Locale("en", "US");
            else if (currentLanguage == "Vietnamese")
                locale = new Java.Util.Locale("vi", "VN");

            Java.Util.Locale.Default = locale;

            var config = Resources.Configuration;
            config.SetLocale(locale);

            var context = Context.ApplicationContext.CreateConfigurationContext(config);
        }

        protected override void InitView(View view)
        {
            _calendarView = view.FindViewById<CalendarView>(Resource.Id.calendar_view);
            // Shows whatever SelectedDateTime holds when the view is inflated.
            _calendarView.SetDate(GetTotalMillisecondsOfDateTime(SelectedDateTime), false, false);
            _calendarView.DateChange += CalendarViewOnDateChange;

            _okButton = view.FindViewById<AlphaTextView>(Resource.Id.done_text_view);
            _okButton.Click += OkButtonOnClick;
        }

        private void OkButtonOnClick(object sender, EventArgs e)
        {
            // Does nothing if no command has been bound.
            DoneCalendarCommand?.Execute(SelectedDateTime);
        }

        private void CalendarViewOnDateChange(object sender, CalendarView.DateChangeEventArgs dateChangeEventArgs)
        {
            // Android reports months from 0, so a Month of 0 becomes January (1) here.
            SelectedDateTime = new DateTime(dateChangeEventArgs.Year, dateChangeEventArgs.Month + 1, dateChangeEventArgs.DayOfMonth);
        }

        protected override void CreateBinding()
        {
            var set = this.CreateBindingSet<PopupPickDateConstraintView, PopupPickDateConstraintViewModel>();

            set.Bind(this)
				.For(v => v.DoneCalendarCommand)
				.To(vm => vm.DoneCalendarCommand);

            set.Bind(this)
                .For(v => v.SelectedDateTime)
                .To(vm => vm.SelectedDateTime);

			set.Bind(this)
				.For(v => v.StartDate)
				.To(vm => vm.StartDate);

			set.Bind(this)
				.For(v => v.EndDate)
				.To(vm => vm.EndDate);

			set.Apply();
        }

        public override void OnDetach()
        {
            // Removes both handlers that InitView subscribed before the base detaches.
            _calendarView.DateChange -= CalendarViewOnDateChange;
            _okButton.Click -= OkButtonOnClick;

            base.OnDetach();
        }

        private long GetTotalMillisecondsOfDateTime(DateTime dateTime)
        {
            // Returns milliseconds since the Unix epoch, as CalendarView expects. ToUniversalTime
            // treats values of unspecified kind as local time. For example, a UTC value one day
            // past the epoch gives 86,400,000.
            return (long)(dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }
    }
}
