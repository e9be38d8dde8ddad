/*
 * Shows the change-password popup as a partial-width popup over the PopupChangePassword layout.
 * InitView is empty, so the layout is used exactly as inflated, with no extra setup done in code.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Bumptech.Glide;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System.Timers;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupChangePasswordView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.PopupChangePassword;

        protected override void InitView(View view)
        {
        }
    }
}
