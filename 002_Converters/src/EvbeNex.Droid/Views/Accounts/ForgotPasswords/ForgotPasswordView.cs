/*
 * Portrait-only activity whose behaviour comes entirely from BasePasswordView and UtilityView; it
 * only supplies the layout resource id.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using EvbeNex.Core.ViewModels.Accounts.ForgotPasswords;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Accounts.ForgotPasswords
{
    /// <summary>
    /// MainLauncher is false, so this activity is not the app's launch entry, and the screen is
    /// locked to portrait.
    /// </summary>
    [Activity(Theme = "@style/AppTheme.Base", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ForgotPasswordView : BasePasswordView
    {
        protected override int LayoutId => Resource.Layout.forgot_password;
    }
}
