/*
 * Shows a filter-option popup whose FilterList is filled from PopupSelectSaleManViewModel's
 * DropdownItemViewModels, on top of the bindings that PopupFilterOptionView already sets up.
 */
using Android.App;
using MvvmCross.Platforms.Android.Views;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;
using Android.Webkit;
using Android.Graphics;
using Android.Graphics.Drawables;
using EvbeNex.Core.ViewModels.Popups;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupSelectSaleManView : PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            // The inherited bindings are created first, and this override only adds the list
            // source.
            base.CreateBinding();

            var set = this.CreateBindingSet<PopupSelectSaleManView, PopupSelectSaleManViewModel>();
            set.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.DropdownItemViewModels);
            // None of the bindings in this set take effect until Apply runs.
            set.Apply();
        }
    }
}
