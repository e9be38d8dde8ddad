/*
 * Reuses the filter-option popup to list customer info types by binding its FilterList to
 * CustomerInfoTypeItemViewModels.
 */
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupCustomerInfoTypeView : PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            // Runs the base bindings before adding the list source.
            base.CreateBinding();

            var set = this.CreateBindingSet<PopupCustomerInfoTypeView, PopupCustomerInfoTypeViewModel>();
            set.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.CustomerInfoTypeItemViewModels);
            set.Apply();
        }
    }
}
