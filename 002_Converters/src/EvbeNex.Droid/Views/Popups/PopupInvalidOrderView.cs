/*
 * Shows the invalid-order message in a partial-width popup. InitView is empty, so the content and
 * layout come from the PopupInvalidOrderView layout alone.
 */
using System.Timers;
using Android.OS;
using Android.Views;
using Bumptech.Glide;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupInvalidOrderView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.PopupInvalidOrderView;
        protected override void InitView(View view)
        {
        }
    }
}
