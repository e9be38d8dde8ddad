/*
 * A partial-width popup that only supplies its answer layout; its view setup hook does nothing.
 */
using Android.Views;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupAnswerUserView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_answer_user;

        protected override void InitView(View view)
        {
        }
    }
}
