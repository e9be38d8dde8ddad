/*
 * Shows customer-code discount details in a partial-width popup. The layout carries the content,
 * and InitView leaves the inflated view untouched.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupCustomerCodeDiscountDetailsView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.PopupCustomerCodeDiscountDetailsView;

        protected override void InitView(View view)
        {
        }
    }
}
