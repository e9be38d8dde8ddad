/*
 * Login activity that switches between two sign-in layouts, the viet fields and the cam fields,
 * and hides the soft keyboard when a login is flagged. InitView looks up the widgets, colours the
 * button backgrounds and wires the two country buttons. CreateBinding then connects three
 * properties to LoginViewModel: the login flag, the selected country and the select-country
 * command. Both a button click and a SelectedCountry change from the view model end in
 * ShowDesiredLoginLayoutByCountry. That method is the single place that sets button selection and
 * layout visibility. The bound setters rely on the fields filled in InitView.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using EvbeNex.Core.ViewModels.Accounts;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Services;
using EvbeNex.Shared.Enums;
using EvbeNex.Droid.Controls;
using System;
using EvbeNex.Droid.Views.Base;
using EvbeNex.Core.Constants;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;

namespace EvbeNex.Droid.Views
{
    [Activity(Theme = "@style/AppTheme.Base", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginView : UtilityView
    {
        /// <summary>
        /// Fetched in InitView. The IsLoginClicked setter dereferences it, so that setter must not
        /// run with true before InitView.
        /// </summary>
        private InputMethodManager _imm; 
        CustomEditText _phoneNumber;
        /// <summary>
        /// Their IsSelected flags are always set as a pair, so after any layout switch exactly one
        /// of them reads as selected.
        /// </summary>
        GreenCircleWithImageSelectItem _vietSelectBtn, _camSelectBtn;
        RelativeLayout _vietLoginFieldsLayout, _camLoginFieldsLayout;

        private bool _isLoginClicked;

        protected override int LayoutId => Resource.Layout.LoginView;


        /// <summary>
        /// Fed by the binding to LoginViewModel.IsLoginClicked. Setting true closes the keyboard
        /// attached to the phone number field's window, and setting false only stores the value.
        /// Flag 0 passes no extra hide options.
        /// </summary>
        public bool IsLoginClicked
        {
            get { return _isLoginClicked; }
            set
            {
                _isLoginClicked = value;
                if (value)
                {
                    _imm.HideSoftInputFromWindow(_phoneNumber.WindowToken, 0);
                }
            }
        }

        private Country _selectedCountry;
        /// <summary>
        /// Every set, including one from the binding, immediately applies the matching layout. It
        /// therefore needs the select buttons and both field layouts from InitView to exist.
        /// </summary>
        public Country SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                _selectedCountry = value;
                ShowDesiredLoginLayoutByCountry(value);
            }
        }

        /// <summary>
        /// Assigned in CreateBinding and never cleared here, so it keeps referring to the most
        /// recently bound LoginView.
        /// </summary>
        public static LoginView Instance { get; private set; }
        /// <summary>
        /// Filled by the binding. Until then it is null, which is why the click handlers call it
        /// with ?. and skip it quietly.
        /// </summary>
        public MvxCommand<Country> SelectCountryCommand { get; set; }


        protected override void InitView()
        {
            base.InitView();
            _imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // Runs before the select buttons and field layouts are looked up. Neither helper
            // touches those fields.
            InitViewVietLoginFields();
            InitViewCamLoginFields();

            _vietSelectBtn = FindViewById<GreenCircleWithImageSelectItem>(Resource.Id.vietSelectBtn);
            _vietSelectBtn.Click += OnVietCountrySelect;

            _camSelectBtn = FindViewById<GreenCircleWithImageSelectItem>(Resource.Id.camSelectBtn);
            _camSelectBtn.Click += OnCamCountrySelect;

            _vietLoginFieldsLayout = FindViewById<RelativeLayout>(Resource.Id.vietLoginFieldsLayout);
            _camLoginFieldsLayout = FindViewById<RelativeLayout>(Resource.Id.camLoginFieldsLayout);
        }

        /// <summary>
        /// Switches the layouts locally first, so the screen changes even without a command. It
        /// then reports VN to the view model. If the view model later sets SelectedCountry back to
        /// VN, re-applying the layout gives the same states.
        /// </summary>
        private void OnVietCountrySelect(object sender, EventArgs e)
        {
            ShowDesiredLoginLayoutByCountry(Country.VN);
            SelectCountryCommand?.Execute(Country.VN);
        }

        private void OnCamCountrySelect(object sender, EventArgs e)
        {
            ShowDesiredLoginLayoutByCountry(Country.CAM);
            SelectCountryCommand?.Execute(Country.CAM);
        }

        private void InitViewVietLoginFields()
        {
            _phoneNumber = FindViewById<CustomEditText>(Resource.Id.phoneNumber);
            // A null Background casts to null, and ?. then skips SetColor. A background of any
            // other drawable type would make the cast throw instead.
            GradientDrawable bg = (GradientDrawable)FindViewById<AlphaRelativeLayout>(Resource.Id.vietLogoLayout).Background;

            bg?.SetColor(ColorHelper.White);
            bg = (GradientDrawable)FindViewById<AlphaRelativeLayout>(Resource.Id.subscribeLeftBtn).Background;
            bg?.SetColor(ColorHelper.LightBlue);

            bg = (GradientDrawable)FindViewById<AlphaRelativeLayout>(Resource.Id.rightBtnSubscribeVietView).Background;
            bg?.SetColor(ColorHelper.Gray);

            bg = (GradientDrawable)FindViewById<AlphaRelativeLayout>(Resource.Id.subscribeAndBuyBtn).Background;
            bg?.SetColor(ColorHelper.Green);
        }

        private void InitViewCamLoginFields()
        {
            GradientDrawable bg = (GradientDrawable)FindViewById<AlphaRelativeLayout>(Resource.Id.openedCamLogoLayout).Background;
            bg?.SetColor(ColorHelper.White);

            bg = (GradientDrawable)FindViewById<AlphaRelativeLayout>(Resource.Id.camLogoLayout).Background;
            bg?.SetColor(ColorHelper.White);

            bg = (GradientDrawable)FindViewById<AlphaRelativeLayout>(Resource.Id.camLeftBtn).Background;
            bg?.SetColor(ColorHelper.LightBlue);

            bg = (GradientDrawable)FindViewById<AlphaRelativeLayout>(Resource.Id.rightBtnSubscribeCamView).Background;
            bg?.SetColor(ColorHelper.Gray);

            bg = (GradientDrawable)FindViewById<AlphaRelativeLayout>(Resource.Id.subscribeAndBuyBtnCamView).Background;
            bg?.SetColor(ColorHelper.Green);
        }

        /// <summary>
        /// Sets absolute states, so repeated calls with the same value change nothing. For example,
        /// CAM deselects the viet button, selects the cam button, hides the viet layout with Gone
        /// (it takes no space) and shows the cam layout.
        /// </summary>
        private void ShowDesiredLoginLayoutByCountry(Country value)
        {
            switch (value)
            {
                case Country.VN:
                    _vietSelectBtn.IsSelected = true;
                    _camSelectBtn.IsSelected = false;
                    _vietLoginFieldsLayout.Visibility = ViewStates.Visible;
                    _camLoginFieldsLayout.Visibility = ViewStates.Gone;
                    break;
                case Country.CAM:
                    _vietSelectBtn.IsSelected = false;
                    _camSelectBtn.IsSelected = true;
                    _vietLoginFieldsLayout.Visibility = ViewStates.Gone;
                    _camLoginFieldsLayout.Visibility = ViewStates.Visible;
                    break;
                // Any Country value other than VN or CAM falls back to the VN arrangement.
                default:
                    _vietSelectBtn.IsSelected = true;
                    _camSelectBtn.IsSelected = false;
                    _vietLoginFieldsLayout.Visibility = ViewStates.Visible;
                    _camLoginFieldsLayout.Visibility = ViewStates.Gone;
                    break;
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// When disposing, this detaches both click handlers, then disposes and nulls each held
        /// widget before handing over to the base class. On a finalizer call (disposing false) only
        /// the base runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _vietSelectBtn.Click -= OnVietCountrySelect;
                _camSelectBtn.Click -= OnCamCountrySelect;

                if (_vietSelectBtn != null)
                {
                    _vietSelectBtn.Dispose();
                    _vietSelectBtn = null;
                }

                if (_camSelectBtn != null)
                {
                    _camSelectBtn.Dispose();
                    _camSelectBtn = null;
                }

                if (_vietLoginFieldsLayout != null)
                {
                    _vietLoginFieldsLayout.Dispose();
                    _vietLoginFieldsLayout = null;
                }

                if (_camLoginFieldsLayout != null)
                {
                    _camLoginFieldsLayout.Dispose();
                    _camLoginFieldsLayout = null;
                }
            }
            base.Dispose(disposing);
        }

        protected override void CreateBinding()
        {
            // Set before the base binding runs, so Instance already points at this activity while
            // any base bindings are created.
            Instance = this;
            base.CreateBinding();
            var bindingSet = this.CreateBindingSet<LoginView, LoginViewModel>();

                    
            // Each binding writes the view model value into the matching view property. The
            // setters shown above then hide the keyboard or switch layouts.
            bindingSet.Bind(this).For(v => v.IsLoginClicked).To(vm => vm.IsLoginClicked);
            bindingSet.Bind(this).For(v => v.SelectedCountry).To(vm => vm.SelectedCountry);
            bindingSet.Bind(this).For(v => v.SelectCountryCommand).To(vm => vm.SelectCountryCommand);


            // No binding takes effect until Apply is called.
            bindingSet.Apply();
        }
    }
}
