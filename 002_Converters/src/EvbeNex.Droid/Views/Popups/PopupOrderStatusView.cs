/*
 * Binds the inherited filter list of this order status popup to the view model's order status
 * items, after the base class has set up its own bindings.
 */
using Android.Runtime;
using Android.Views;
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupOrderStatusView : PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<PopupOrderStatusView, PopupOrderStatusViewModel>();

            set.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.OrderStatusItemViewModels);
            
            set.Apply();
        }
    }
}
