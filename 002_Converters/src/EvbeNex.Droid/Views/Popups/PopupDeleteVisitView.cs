/*
 * A partial-width popup for the delete-visit layout with an empty setup hook; it keeps the base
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
    public class PopupDeleteVisitView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_delete_visit;
        protected override void InitView(View view)
        {
        }
    }
}
