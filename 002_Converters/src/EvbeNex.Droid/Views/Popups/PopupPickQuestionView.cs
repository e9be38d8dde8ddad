/*
 * A partial-width popup for the visitor question layout; it has no setup code and keeps the base
 * popup's binding unchanged.
 */
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupPickQuestionView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_visitor_question;

        protected override void InitView(View view)
        {
        }
    }
}
