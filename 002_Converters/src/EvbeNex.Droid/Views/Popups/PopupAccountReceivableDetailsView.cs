/*
 * Shows account-receivable details in a partial-width popup. All content comes from its layout,
 * since InitView does no extra work on the inflated view.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupAccountReceivableDetailsView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.PopupAccountReceivableDetailsView;

        protected override void InitView(View view)
        {
        }
    }
}
