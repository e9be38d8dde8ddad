/*
 * Shows a filter-option popup whose list is filled from the view model's brand items. The
 * inherited PopupFilterOptionView bindings are kept and run first.
 */
using Android.Content;
using Android.Runtime;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Controls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupSelectBrandView : PopupFilterOptionView
    {
		protected override void CreateBinding()
        {
            base.CreateBinding();
            // This set only adds the brand item source to FilterList.
            var set = this.CreateBindingSet<PopupSelectBrandView, PopupSelectBrandViewModel>();

            set.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.BrandItemViewModels);
            set.Apply();
        }
    }
}
