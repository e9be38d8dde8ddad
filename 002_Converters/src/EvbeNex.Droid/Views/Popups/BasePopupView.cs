/*
 * Shows a generic partial-width popup using the BasePopupView layout. InitView is empty, so the
 * view adds no setup of its own.
 */
using Android.OS;
using Android.Views;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class BasePopupView : BasePartialWidthPopupView
    {
        #region ILayoutView
        protected override int LayoutId => Resource.Layout.BasePopupView;

        protected override void InitView(View view)
        {
        }
        #endregion
    }
}
