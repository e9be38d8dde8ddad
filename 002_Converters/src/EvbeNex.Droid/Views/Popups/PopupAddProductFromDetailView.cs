/*
 * Shows a full-width popup for adding a product to an order, built around a ProductOrderView that
 * sits inside a ScrollView. InitView finds the child views and subscribes to the order view's
 * requested-delivery-date events. CreateBinding ties the order view's properties, stock input,
 * date list and add icon to PopupAddProductFromDetailViewModel. Adding or removing a date resizes
 * the date list, and adding also scrolls the container so the list's bottom comes into view.
 * CreateBinding dereferences _productOrderView, so InitView must have found it first.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Controls.ProductOrders;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using System;
using System.Threading.Tasks;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupAddProductFromDetailView : BaseFullWidthPopupView
    {
        private ProductOrderView _productOrderView;

        private ScrollView _productScrollView;

        protected override int LayoutId => Resource.Layout.view_popup_add_product_from_detail;

        protected override void InitView(View view)
        {
            var productListView = view.FindViewById<RecyclerView>(Resource.Id.product_recycler_view);
            // A staggered grid with span count 1 and horizontal orientation lays the items out as
            // one sideways-scrolling row.
            productListView.SetLayoutManager(new StaggeredGridLayoutManager(1, StaggeredGridLayoutManager.Horizontal));

            var productHeaderView = view.FindViewById<RecyclerView>(Resource.Id.product_header_recycler_view);
            productHeaderView.SetLayoutManager(new StaggeredGridLayoutManager(1, StaggeredGridLayoutManager.Horizontal));

            _productScrollView = view.FindViewById<ScrollView>(Resource.Id.product_frame_scr_view);
            _productOrderView = view.FindViewById<ProductOrderView>(Resource.Id.product_order_view);
            // Both handlers are removed again in Dispose before the order view is released.
            _productOrderView.RequestedDeliveryDateAdded += OnAddRequestedDeliveryDateItemClicked;
            _productOrderView.RequestedDeliveryDateRemoved += OnRemoveRequestedDeliveryDateItemClicked;
        }

        /// <summary>
        /// The handler is async void because it is an event handler. It calls AdjustHeight first
        /// and then reads Height and Bottom only after a 200 ms delay, which gives the height
        /// change time to be laid out before it is measured.
        /// </summary>
        private async void OnAddRequestedDeliveryDateItemClicked(object sender, EventArgs e)
        {
            var productOrderView = sender as ProductOrderView;
            if (productOrderView != null)
            {
                var reqDeliveryDateView = productOrderView.RequestedDeliveryDateListView;

                productOrderView.RequestedDeliveryDateListView.AdjustHeight();

                await Task.Delay(200);

                var containerHeight = _productScrollView.Height;
                var listViewBottom = reqDeliveryDateView.Bottom;

                // For example, with a container height of 800 and a list bottom of 900, the view
                // scrolls down by 100 plus ReqDateItemHeight. With a bottom of 700 it does not
                // scroll.
                if (listViewBottom >= containerHeight)
                {
                    _productScrollView.SmoothScrollBy(0, listViewBottom - containerHeight + DimensionHelper.ReqDateItemHeight);
                }
            }
        }

        /// <summary>
        /// Removing a date only shrinks the list back to fit. No scrolling is done.
        /// </summary>
        private void OnRemoveRequestedDeliveryDateItemClicked(object sender, EventArgs e)
        {
            var productOrderView = sender as ProductOrderView;
            if (productOrderView != null)
            {
                productOrderView.RequestedDeliveryDateListView.AdjustHeight();
            }
        }

        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<PopupAddProductFromDetailView, PopupAddProductFromDetailViewModel>();

            set.Bind(_productOrderView)
                .For(v => v.IsStandingAlone)
                .To(vm => vm.IsStandingAlone);

            set.Bind(_productOrderView)
                .For(v => v.ProductCode)
                .To(vm => vm.ProductCode);

            set.Bind(_productOrderView)
                .For(v => v.ProductImageUrl)
                .To(vm => vm.ProductUrl);

            // The path "Strings[StockTitle]" binds through an indexer on the view model's Strings
            // source, rather than through a typed property expression.
            set.Bind(_productOrderView)
                .For(v => v.StockTitle)
                .To("Strings[StockTitle]");

            // The target NumberValue is named by a string rather than an expression.
            set.Bind(_productOrderView.StockInputView)
                .For("NumberValue")
                .To(vm => vm.StockValue);

            set.Bind(_productOrderView)
                .For(v => v.StockSumWeight)
                .To(vm => vm.StockSumWeight);

            set.Bind(_productOrderView)
                .For(v => v.DeliveryDateTitle)
                .To("Strings[RequestedDeliveryDate]");

            set.Bind(_productOrderView)
                .For(v => v.OrderingQuantityTitle)
                .To(vm => vm.OrderingQuantityTitle);

            set.Bind(_productOrderView.RequestedDeliveryDateListView)
                .For(v => v.ItemsSource)
                .To(vm => vm.RequestedDeliveryDateItemViewModels);

            // Tapping the add icon runs the view model's RequestedDeliveryDateAddedCommand.
            set.Bind(_productOrderView.AddReqDateIcon)
                .For(v => v.ClickCommand)
                .To(vm => vm.RequestedDeliveryDateAddedCommand);
            set.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check covers a dispose that runs when InitView never assigned the order
                // view.
                if (_productOrderView != null)
                {
                    _productOrderView.RequestedDeliveryDateAdded -= OnAddRequestedDeliveryDateItemClicked;
                    _productOrderView.RequestedDeliveryDateRemoved -= OnRemoveRequestedDeliveryDateItemClicked;
                    _productOrderView.Dispose();
                    _productOrderView = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
