/*
 * Phone verification activity that closes the soft keyboard when the view model flags a confirm
 * click. InitView looks up the confirmation code field and the input method manager. CreateBinding
 * then binds IsConfirmClicked to PhoneVerificationViewModel, so a true value pushed from the view
 * model hides the keyboard.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Binding.BindingContext;
using EvbeNex.Core.ViewModels.Accounts;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Services;
using EvbeNex.Shared.Enums;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;
using EvbeNex.Core.Constants;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;

namespace EvbeNex.Droid.Views
{
    [Activity(Theme = "@style/AppTheme.Base", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class PhoneVerificationView : UtilityView
    {
        private InputMethodManager imm;
        private CustomEditText _confirmCode;
        private bool _isConfirmClicked;

        protected override int LayoutId => Resource.Layout.PhoneVerificationView;

        /// <summary>
        /// Setting true hides the keyboard attached to the confirmation code field's window, with
        /// no extra flags. Setting false just records the value. Both imm and _confirmCode come
        /// from InitView, so this setter must not receive true before InitView has run.
        /// </summary>
        public bool IsConfirmClicked
        {
            get
            {
                return _isConfirmClicked;
            }
            set
            {
                _isConfirmClicked = value;
                if (value)
                {
                    imm.HideSoftInputFromWindow(_confirmCode.WindowToken, 0);
                }
            }
        }

        protected override void InitView()
        {
            base.InitView();
            _confirmCode = FindViewById<CustomEditText>(Resource.Id.confirmCode);
            // The input method service is cast to InputMethodManager here once and reused by the
            // setter.
            imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
        }

        protected override void CreateBinding()
        {
            base.CreateBinding();
            // Created after base.CreateBinding, so any base bindings exist before this one is
            // applied.
            var bindingSet = this.CreateBindingSet<PhoneVerificationView, PhoneVerificationViewModel>();

            bindingSet.Bind(this).For(v => v.IsConfirmClicked).To(vm => vm.IsConfirmClicked);

            bindingSet.Apply();
        }
    }
}
