/*
 * Empty abstract base that ForgotPasswordView and VerificationCodeView derive from, adding no
 * members to UtilityView.
 */
using Android.Support.V4.View;
using Android.Views;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Accounts.ForgotPasswords
{
    public abstract class BasePasswordView : UtilityView
    {
    }
}
