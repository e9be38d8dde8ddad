/*
 * Order-list screens that only choose a layout and leave binding and view setup empty. The
 * abstract base also logs a screen-view event on resume.
 */
using Android.Views;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Orders.OrderLists
{
    public abstract class BaseOrderListView: ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.base_orderlist_detail_view;
        protected override void CreateBinding()
        {
        }
        protected override void InitView(View view)
        {
        }
        public override void OnResume()
        {
            base.OnResume();
            _analyticsService.LogEvent("show_screen", "ScreenName", "Android OrderListView");

        }

    }

    /// <summary>
    /// Derives directly from ChildDetailView, so it gets its own layout and does not log the
    /// analytics event.
    /// </summary>
    public class SalesStaffOrderListView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.salesstaff_orderlist_detail_view;
        protected override void CreateBinding()
        {
        }
        protected override void InitView(View view)
        {
        }
    }
}
