/*
 * Passes the order filter layout to the child detail base class and leaves both setup hooks empty,
 * so its behaviour comes from the base class.
 */
using Android.Widget;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using Android.Views;
using EvbeNex.Core.ViewModels.Orders;

namespace EvbeNex.Droid.Views.Orders
{
    public class OrderFilterView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.order_filter_view;

        /// <summary>
        /// Empty: this view binds nothing in code.
        /// </summary>
        protected override void CreateBinding()
        {
           
        }

        protected override void InitView(View view)
        {
            
        }
    }
}
