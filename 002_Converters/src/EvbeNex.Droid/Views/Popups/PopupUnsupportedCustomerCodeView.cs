/*
 * Partial-width popup whose content comes wholly from its layout resource; InitView does no
 * lookups or setup.
 */
using Android.Views;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupUnsupportedCustomerCodeView :BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_unsupported_customer_code_layout;

        protected override void InitView(View view)
        {
        }
    }
}
