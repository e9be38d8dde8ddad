/*
 * Android order-detail screen that finds a grid view and an order item table in InitView, then
 * binds them to BaseOrderDetailViewModel in CreateBinding. The bound item count flows through the
 * TotalSalesOrderIdItemCount setter, which resizes the grid so that all of its rows show at once.
 * On resume it logs a screen-view analytics event.
 */
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Orders.OrderDetails;
using EvbeNex.Droid.Controls.OrderItemLine;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Views.Orders.OrderDetails
{
    public class BaseOrderDetailView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.base_orderdetail_detail_view;

        int _totalSalesOrderIdItemCount;
        public int TotalSalesOrderIdItemCount
        {
            get { return _totalSalesOrderIdItemCount; }
            set
            {
                _totalSalesOrderIdItemCount = value;
                // Each binding update resizes the grid; if the grid was not found, the null check
                // below skips the resize.
                SetERPOrderCodeGridViewHeight(value);
            }
        }

        protected override void CreateBinding()
        {
            var set = this.CreateBindingSet<BaseOrderDetailView, BaseOrderDetailViewModel>();
            // _erpOrderGridView and _orderItemTable are read here, so InitView must already have
            // assigned them.
            set.Bind(this)
               .For(v => v.TotalSalesOrderIdItemCount)
               .To(vm => vm.TotalSalesOrderIdItemCount);
            set.Bind(_orderItemTable)
                .For(v => v.Titles)
                .To(vm => vm.ItemLineTableTitles);

            set.Bind(_orderItemTable)
                .For(v => v.ColumnWidthPercents)
                .To(vm => vm.OrderItemLineColumnWidthPercents);

            set.Bind(_orderItemTable)
                .For(v => v.OrderItemLineItemViewModels)
                .To(vm => vm.OrderItemLineItemViewModels);

            set.Apply();
        }

        MvxGridView _erpOrderGridView;
        OrderItemLineTable _orderItemTable;

        protected override void InitView(View view)
        {
            _erpOrderGridView = view.FindViewById<MvxGridView>(Resource.Id.erpOrderGridView);
            _orderItemTable = view.FindViewById<OrderItemLineTable>(Resource.Id.detailsOrderItemTable);
        }
        const int _numberOfOrderNumberColumns = 2;

        void SetERPOrderCodeGridViewHeight(int itemCount)
        {
            if (_erpOrderGridView != null)
            {
                int verticalSpacing = _erpOrderGridView.VerticalSpacing;
                // Rounds up for two columns: 5 items give (5+1)/2 = 3 rows, and 4 items give 2.
                int rowCount = (itemCount + 1) / 2;
                // Rows plus the gaps between them: with an item height of 40 and a spacing of 8, 3
                // rows give 40*3 + 8*2 = 136.
                int height = DimensionHelper.ERPCodeItemHeight * rowCount + verticalSpacing * (rowCount - 1);
                var layoutParams = _erpOrderGridView?.LayoutParameters;
                if (layoutParams != null)
                {
                    layoutParams.Height = height;
                    // Assigning LayoutParameters back is what makes Android lay the view out again
                    // at the new height.
                    _erpOrderGridView.LayoutParameters = layoutParams;
                }
            }
        }
        public override void OnResume()
        {
            base.OnResume();
            _analyticsService.LogEvent("show_screen", "ScreenName", "Android OrderDetailView");

        }
    }
}
