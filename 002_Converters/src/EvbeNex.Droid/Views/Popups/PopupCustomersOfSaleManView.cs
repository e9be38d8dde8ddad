/*
 * Fills the inherited filter list of this popup with order status item view models by binding its
 * items source after the base class has created its own bindings.
 */
using Android.Runtime;
using Android.Views;
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupCustomersOfSaleManView : PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<PopupCustomersOfSaleManView, PopupOrderStatusViewModel>();

            set.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.OrderStatusItemViewModels);

            set.Apply();
        }
    }
}
