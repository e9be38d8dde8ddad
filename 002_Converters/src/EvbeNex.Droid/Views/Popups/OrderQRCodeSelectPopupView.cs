/*
 * Reuses the filter-option popup's layout and bindings, then adds one binding that fills the
 * inherited FilterList with the view model's ItemViewModels; the base bindings are applied first.
 */
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Popups;

namespace EvbeNex.Droid.Views.Popups
{
    public class OrderQRCodeSelectPopupView : PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            base.CreateBinding();

            var bindingSet = this.CreateBindingSet<OrderQRCodeSelectPopupView, OrderQRCodeSelectPopupViewModel>();
            bindingSet.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.ItemViewModels);
            bindingSet.Apply();
        }
    }
}
