/*
 * Phone registration activity that closes the soft keyboard once the view model flags a
 * registration click. InitView fetches the phone field and the input method manager. CreateBinding
 * then links IsRegisterClicked to PhoneRegistrationViewModel.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Binding.BindingContext;
using EvbeNex.Core.ViewModels.Accounts;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Runtime;

namespace EvbeNex.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme.Base")]
    public class PhoneRegistrationView : UtilityView
    {
        private InputMethodManager imm;
        private CustomEditText _phone;
       
        private bool _isRegisterClicked;

        protected override int LayoutId => Resource.Layout.PhoneRegistrationView;

        /// <summary>
        /// Setting true hides the keyboard through the phone field's window token, and setting
        /// false only stores the value. The setter uses imm and _phone, so it needs InitView to
        /// have run first.
        /// </summary>
        public bool IsRegisterClicked
        {
            get
            {
                return _isRegisterClicked;
            }
            set
            {
                _isRegisterClicked = value;
                if (value)
                {
                    imm.HideSoftInputFromWindow(_phone.WindowToken, 0);
                }
            }
        }

        protected override void InitView()
        {
            base.InitView();
            _phone = FindViewById<CustomEditText>(Resource.Id.phone);
            // Stored for the IsRegisterClicked setter, which calls it on every true value.
            imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
        }

        protected override void CreateBinding()
        {
            // The base binding runs first. This activity's single property binding is added after
            // it and applied.
            base.CreateBinding();
            var bindingSet = this.CreateBindingSet<PhoneRegistrationView, PhoneRegistrationViewModel>();

            bindingSet.Bind(this).For(v => v.IsRegisterClicked).To(vm => vm.IsRegisterClicked);

            bindingSet.Apply();
        }
    }
}
