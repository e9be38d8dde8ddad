/*
 * Shows the delivery-address layout as a partial-width popup; InitView is empty, so this view
 * looks up no controls and attaches no handlers.
 */
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupSelectDeliveryAddressView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.PopupSelectDeliveryAddressView;
        protected override void InitView(Android.Views.View view)
        {
        }
    }
}
