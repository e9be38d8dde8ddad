/*
 * Partial-width confirmation popup that only supplies its layout resource. InitView does nothing,
 * because no child views need setup.
 */
using Android.Views;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupDeletePotentialCustomerView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.view_popup_delete_potential_customer;

        protected override void InitView(View view)
        { }
    }
}
