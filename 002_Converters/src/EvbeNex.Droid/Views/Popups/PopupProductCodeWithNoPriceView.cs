/*
 * Partial-width popup defined entirely by its layout resource; InitView is empty, so nothing is
 * looked up or bound here.
 */
using Android.Views;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupProductCodeWithNoPriceView :BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_productcode_with_no_price;

        protected override void InitView(View view)
        {
        }
    }
}
