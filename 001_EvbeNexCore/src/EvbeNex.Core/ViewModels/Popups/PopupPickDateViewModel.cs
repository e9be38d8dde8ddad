/*
 * Date picker whose done command passes the given date to SetResult and then closes. Prepare
 * ignores its parameter, so no initial date is set here.
 */
using EvbeNex.Core.ViewModels.Base;
using MvvmCross.Commands;
using System;
using System.Linq.Expressions;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupPickDateViewModel : PopupViewModel<DateTime, DateTime>
    {
        public PopupPickDateViewModel() : base()
        {
            DateSelectedCommand = new MvxCommand(OnDateSelectedCommand);
            DoneCalendarCommand = new MvxCommand<DateTime>(OnDoneCalendarCommand);
        }

        public MvxCommand<DateTime> DoneCalendarCommand { get; private set; }

        public MvxCommand DateSelectedCommand { get; private set; }

        private bool _okButtonEnabled;
        /// <summary>
        /// Starts false and turns true on the first DateSelectedCommand; nothing here sets it back
        /// to false.
        /// </summary>
        public bool OkButtonEnabled
        {
            get => _okButtonEnabled;
            set
            {
                _okButtonEnabled = value;
                RaisePropertyChanged<bool>(() => OkButtonEnabled);
            }
        }

        private void OnDateSelectedCommand()
        {
            OkButtonEnabled = true;
        }

        /// <summary>
        /// The result is the command argument, whatever the value of OkButtonEnabled.
        /// </summary>
        private void OnDoneCalendarCommand(DateTime dateTime)
        {
            SetResult(dateTime);
            Close();
        }

        protected override void UnRegisterEvent()
        {
        }

        public override void Prepare(DateTime parameter)
        {
        }
    }
}
