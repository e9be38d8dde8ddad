/*
 * A partial-width popup that only supplies the log-out layout and does no view setup of its own.
 */
using Android.Views;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupLogoutView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_log_out;

        protected override void InitView(View view)
        {
        }
    }
}
