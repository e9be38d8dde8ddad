/*
 * Shows an order in a child detail view, logs a screen-view analytics event on each resume, and
 * scrolls to an order line when it is added below the visible area. InitView subscribes to change
 * notices from the list's item source. The handler works out whether a new row would fall past the
 * list's bottom edge. Dispose removes the handler before dropping the list reference.
 */
using Android.Views;
using EvbeNex.Core.ViewModels.Orders;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using System.Collections.Specialized;

namespace EvbeNex.Droid.Views.Orders
{
    public class OrderView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.order_view;

        private CustomMvxListView _orderItemLineListView;

        public override void OnResume()
        {
            base.OnResume();
            _analyticsService.LogEvent("show_screen", nameof(Core.Enums.AnalyticsLabelId.ScreenName), "Android OrderView");
        }

        protected override void InitView(View view)
        {
            var description = view.FindViewById<SelectRow>(Resource.Id.description);
            description.SetContentAlignment(GravityFlags.Left);

            // The list's item source must already be set and implement INotifyCollectionChanged
            // when InitView runs, or the cast on the next line fails.
            _orderItemLineListView = view.FindViewById<CustomMvxListView>(Resource.Id.orderItemLineListView);

            ((INotifyCollectionChanged)_orderItemLineListView.ItemsSource).CollectionChanged += OnItemSourceChanged;
        }

        void OnItemSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions can scroll the list; removals, moves, replacements and resets are
            // ignored.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var index = e.NewStartingIndex;
                var firstVisible = _orderItemLineListView.FirstVisiblePosition;

                // Estimates the new row's bottom edge from the top of the visible area, assuming
                // each row has the same height; with index 12, first visible 5 and a row height of
                // 100, (12+1-5)*100 = 800, which is past a 600-high list, so it scrolls.
                var itemPosision = (index + 1 - firstVisible) * DimensionHelper.OrderItemHeight;
                if (itemPosision > _orderItemLineListView.Height)
                    _orderItemLineListView.SmoothScrollToPosition(index);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops the collection from holding a reference to this view; because
            // the field is then set to null, disposing a second time does nothing.
            if (disposing && _orderItemLineListView != null)
            {
                ((INotifyCollectionChanged)_orderItemLineListView.ItemsSource).CollectionChanged -= OnItemSourceChanged;
                _orderItemLineListView = null;
            }

            base.Dispose(disposing);
        }

        protected override void CreateBinding()
        {
            
        }
    }
}
