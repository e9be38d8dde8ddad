/*
 * Reuses the filter-option popup and, after the base bindings, binds the inherited FilterList's
 * items to the factory view model's FactoryItemViewModels instead of another source.
 */
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupSelectFactoryView : PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            base.CreateBinding();

            var bindingSet = this.CreateBindingSet<PopupSelectFactoryView, PopupSelectFactoryViewModel>();
            bindingSet.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.FactoryItemViewModels);
            bindingSet.Apply();
        }
    }
}
