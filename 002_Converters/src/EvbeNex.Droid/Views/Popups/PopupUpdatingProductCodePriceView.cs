/*
 * Partial-width popup that only names the updating-price layout to inflate; InitView is empty, so
 * nothing in it is found or bound in code.
 */
using Android.Content;
using Android.OS;

using Android.Views;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupUpdatingProductCodePriceView :BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_updating_product_price_layout;

        protected override void InitView(View view)
        {
        }
    }
}
