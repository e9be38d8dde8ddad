/*
 * Activity that switches between two request-new-code text views according to a flag on
 * VerificationCodeViewModel. CreateBinding ties IsRequestNewCodeEnabled to the view model property
 * of the same name. Each time that property is set, OnRequestNewCodeChanged shows one of the two
 * views and hides the other. Both view fields are filled in InitView, so a value set before
 * InitView runs would reach null fields.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using EvbeNex.Core.ViewModels.Accounts.ForgotPasswords;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Accounts.ForgotPasswords
{
    [Activity(Theme = "@style/AppTheme.Base", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class VerificationCodeView : BasePasswordView
    {
        private CustomTextView _requestNewCodeWithTimer;
        private CustomTextView _requestNewCode;
        private bool _isRequestNewCodeEnabled;

        protected override int LayoutId => Resource.Layout.verification_code;

        /// <summary>
        /// The setter stores the value and updates visibility straight away, while the getter only
        /// returns the last stored value.
        /// </summary>
        public bool IsRequestNewCodeEnabled
        {
            get { return _isRequestNewCodeEnabled; }
            set
            {
                _isRequestNewCodeEnabled = value;
                OnRequestNewCodeChanged(value);
            }
        }

        protected override void InitView()
        {
            base.InitView();
            _requestNewCodeWithTimer = FindViewById<CustomTextView>(Resource.Id.tvRequestNewCodeWithTimer);
            _requestNewCode = FindViewById<CustomTextView>(Resource.Id.tvRequestNewCode);
        }

        private void OnRequestNewCodeChanged(bool value)
        {
            // True shows the plain request view and hides the timer view, and false does the
            // reverse, so exactly one of the two is visible.
            if (value)
            {
                _requestNewCodeWithTimer.Visibility = ViewStates.Gone;
                _requestNewCode.Visibility = ViewStates.Visible;
            }
            else
            {
                _requestNewCodeWithTimer.Visibility = ViewStates.Visible;
                _requestNewCode.Visibility = ViewStates.Gone;
            }
        }

        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<VerificationCodeView, VerificationCodeViewModel>();
            // Each value the binding pushes goes through the setter above, which updates which
            // view is visible.
            set.Bind(this).For(v => v.IsRequestNewCodeEnabled).To(vm => vm.IsRequestNewCodeEnabled);
            set.Apply();
        }
    }
}
