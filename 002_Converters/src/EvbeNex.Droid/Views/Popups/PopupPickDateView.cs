/*
 * Shows a calendar popup and reports the chosen date to its view model through two bound commands.
 * Before the base creation runs, the default Java locale and the resources configuration are set
 * to the locale that matches the app's I18N language. Each calendar change rebuilds a DateTime
 * from the event's day, zero-based month and year, stores it in SelectedDate and runs
 * DateSelectedCommand. The OK button hands that stored date to DoneCalendarCommand. CreateBinding
 * binds _okButton, so it depends on InitView having assigned that field.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;
using I18NPortable;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupPickDateView : BasePartialWidthPopupView
    {
        public AlphaTextView _okButton;
        protected override int LayoutId => Resource.Layout.PopupPickDateView;
        public MvxCommand DateSelectedCommand { get; set; }
        public MvxCommand<DateTime> DoneCalendarCommand { get; set; }
        public DateTime SelectedDate { get; set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // Called before base.OnCreate so the locale is already changed when the base creation
            // runs.
            UpdateAppContextLanguage();

            base.OnCreate(savedInstanceState);
        }

        private void UpdateAppContextLanguage()
        {
            var locale = new Java.Util.Locale("vi", "VN");
            // "English" maps to en-US; "Vietnamese" and any other value fall through to vi-VN, the
            // same as the initial value.
            switch (I18N.Current.Locale)
            {
                case "English":
                    locale = new Java.Util.Locale("en", "US");
                    break;
                case "Vietnamese":
                default:
                    locale = new Java.Util.Locale("vi", "VN");
                    break;
            }
            
            Java.Util.Locale.Default = locale;
            var config = Resources.Configuration;
            config.SetLocale(locale);

            Context.ApplicationContext.CreateConfigurationContext(config);
        }

        protected override void InitView(View view)
        {
            var calendarView = view.FindViewById<CalendarView>(Resource.Id.calendarView);
            calendarView.DateChange += CalendarViewOnDateChange;

            _okButton = view.FindViewById<AlphaTextView>(Resource.Id.OkButton);
            _okButton.Click += OkButtonOnClick;
        }

        private void OkButtonOnClick(object sender, EventArgs e)
        {
            // Sends the last date stored by the calendar handler; if the calendar never raised
            // DateChange, SelectedDate is still default(DateTime).
            DoneCalendarCommand?.Execute(SelectedDate);
        }

        private void CalendarViewOnDateChange(object sender, CalendarView.DateChangeEventArgs dateChangeEventArgs)
        {
            // CalendarView months are zero-based, hence the +1: day 5, month 0, year Y becomes
            // "5/1/Y", which d/M/yyyy parses as the fifth of January.
            var selectedDateString = $"{dateChangeEventArgs.DayOfMonth}/{dateChangeEventArgs.Month + 1}/{dateChangeEventArgs.Year}";
            var format = "d/M/yyyy";
            // Invariant culture keeps parsing independent of the locale switched in
            // UpdateAppContextLanguage.
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            SelectedDate = DateTime.ParseExact(selectedDateString, format, culture);
            DateSelectedCommand?.Execute();
        }

        protected override void CreateBinding()
        {
            var bindingSet = this.CreateBindingSet<PopupPickDateView, PopupPickDateViewModel>();

            bindingSet.Bind(this).For(v => v.DoneCalendarCommand).To(vm => vm.DoneCalendarCommand);
            bindingSet.Bind(this).For(v => v.DateSelectedCommand).To(vm => vm.DateSelectedCommand);

            // The OK button's enabled state follows the view model's OkButtonEnabled.
            bindingSet.Bind(_okButton).For(v => v.Enabled).To(vm => vm.OkButtonEnabled);

            bindingSet.Apply();
        }
    }
}
