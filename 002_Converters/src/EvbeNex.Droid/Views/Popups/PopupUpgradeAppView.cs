/*
 * A partial-width popup for the upgrade layout; its CreateBinding override only calls the base
 * binding, and InitView adds nothing.
 */
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupUpgradeAppView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_upgrade_app;

        protected override void InitView(View view)
        {
        }

        protected override void CreateBinding()
        {
            base.CreateBinding();
        }
    }
}
