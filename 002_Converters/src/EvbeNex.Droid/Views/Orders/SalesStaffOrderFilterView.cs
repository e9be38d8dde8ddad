/*
 * Passes the staff order filter layout to the child detail base class and leaves both the binding
 * hook and the view setup hook empty.
 */
using Android.Views;
using EvbeNex.Core.ViewModels.Orders;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Orders
{
    public class SalesStaffOrderFilterView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.staff_order_filter_view;

        protected override void CreateBinding()
        {
        }

        protected override void InitView(View view)
        {
        }
    }
}
