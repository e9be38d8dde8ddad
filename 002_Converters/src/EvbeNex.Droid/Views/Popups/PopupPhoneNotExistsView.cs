/*
 * Partial-width popup that only supplies its layout resource; InitView looks up no child views.
 */
using Android.Views;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupPhoneNotExistsView :BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_phone_not_exists_layout;

        protected override void InitView(View view)
        {
        }
    }
}
