/*
 * A partial-width popup that only supplies the success layout and does no view setup of its own.
 */
using Android.Views;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupSuccessView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_successful;

        protected override void InitView(View view)
        {
        }
    }
}
