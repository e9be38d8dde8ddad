/*
 * Shows a partial-width popup from the note layout; InitView is empty, so the layout is shown as
 * inflated, with no code-side setup.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class BasePopupNoteView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.PopupNoteView;

        protected override void InitView(View view)
        {
        }
    }
}
