/*
 * Partial-width popup that shows the transaction history layout and does no view setup of its own.
 */
using Android.Views;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupOrderHistoryView :BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_transaction_history;

        protected override void InitView(View view)
        {
        }
    }
}
