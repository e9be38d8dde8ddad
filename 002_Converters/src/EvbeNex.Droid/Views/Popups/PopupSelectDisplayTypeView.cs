/*
 * Filter-option popup whose FilterList shows the DisplayTypeItemViewModels of
 * PopupDisplayTypeViewModel, added after the bindings created by PopupFilterOptionView.
 */
using Android.App;
using MvvmCross.Platforms.Android.Views;

using Android.OS;

using Android.Views;

using MvvmCross.Binding.BindingContext;
using EvbeNex.Core.ViewModels.SalesVolumes;
using MvvmCross.Platforms.Android.Binding.Views;
using EvbeNex.Droid.Controls;

using Android.Webkit;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupSelectDisplayTypeView :PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            // Calling the base first keeps the inherited bindings in place, and this override only
            // adds the list source.
            base.CreateBinding();

            var set = this.CreateBindingSet<PopupSelectDisplayTypeView, PopupDisplayTypeViewModel>();
            set.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.DisplayTypeItemViewModels);
            set.Apply();
        }
    }
}
