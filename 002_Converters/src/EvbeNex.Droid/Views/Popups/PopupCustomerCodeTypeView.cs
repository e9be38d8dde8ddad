/*
 * Shows a filter-option popup whose list is filled from the view model's customer code type items,
 * on top of the bindings set up by PopupFilterOptionView.
 */
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupCustomerCodeTypeView : PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            base.CreateBinding();
            // Base bindings run first, then this set adds the list source.
            var set = this.CreateBindingSet<PopupCustomerCodeTypeView, PopupCustomerCodeTypeViewModel>();

            set.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.CustomerCodeTypeItemViewModels);
            set.Apply();
        }
    }
}
