/*
 * Shows a filter-option popup whose list is filled from the view model's dropdown items, on top of
 * the bindings set up by PopupFilterOptionView.
 */
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupReportStatusView : PopupFilterOptionView
    {
		protected override void CreateBinding()
        {
            base.CreateBinding();
            // Runs after the base bindings, so it adds only the list source.
            var set = this.CreateBindingSet<PopupReportStatusView, PopupReportStatusViewModel>();
            set.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.DropdownItemViewModels);
            set.Apply();
        }
    }
}
