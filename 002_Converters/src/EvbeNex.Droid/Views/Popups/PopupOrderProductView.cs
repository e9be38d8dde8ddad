/*
 * Shows a product ordering form in a full-width popup and binds it to the popup's view model.
 * InitView must run before CreateBinding, because the bindings target the product order view it
 * looks up there. Adding a requested delivery date resizes the date list. After a short delay, it
 * scrolls far enough to show the list's bottom plus one item height. Removing a date only resizes
 * the list. Dispose detaches both event handlers before it disposes the child view.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Controls.ProductOrders;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using System;
using System.Threading.Tasks;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupOrderProductView : BaseFullWidthPopupView
    {
        /// <summary>
        /// Backing value for ShouldShowKeyboard, which is fed by the view model binding.
        /// </summary>
        private bool _shouldShowKeyboard;
        private View _view;
        private ProductOrderView _productOrderView;
        private ScrollView _scrollProductOrderView;

        protected override int LayoutId => Resource.Layout.popup_order_product_view;

        public bool ShouldShowKeyboard
        {
            get => _shouldShowKeyboard;
            // Setting true asks the keyboard helper to show the keyboard for the root view
            // captured in InitView. Setting false only stores the value and does not hide the
            // keyboard.
            set
            {
                _shouldShowKeyboard = value;
                if (value)
                    KeyboardHelper.ShowKeyboard(_view);
            }
        }

        protected override void InitView(View view)
        {
            _view = view;
            _productOrderView = view.FindViewById<ProductOrderView>(Resource.Id.productOrderView);
            // Both handlers are removed again in Dispose, so the child view's events stop holding
            // delegates that point at this popup.
            _productOrderView.RequestedDeliveryDateAdded += OnAddRequestedDeliveryDateItemClicked;
            _productOrderView.RequestedDeliveryDateRemoved += OnRemoveRequestedDeliveryDateItemClicked;

            _scrollProductOrderView = view.FindViewById<ScrollView>(Resource.Id.scrollProductOrderView);
        }

        /// <summary>
        /// Handles only senders that are a ProductOrderView. It is async void because it is an
        /// event handler, so nothing awaits it.
        /// </summary>
        private async void OnAddRequestedDeliveryDateItemClicked(object sender, EventArgs e)
        {
            if (sender is ProductOrderView productOrderView)
            {
                var requestedDateDeliveryView = productOrderView.RequestedDeliveryDateListView;
                // The list height is adjusted before the delay so that its Bottom includes the new
                // item when it is read.
                productOrderView.RequestedDeliveryDateListView.AdjustHeight();

                await Task.Delay(200); // wait to get correct bottom position
                var scrollHeight = _scrollProductOrderView.Height;
                var reqListBottom = requestedDateDeliveryView.Bottom;

                // Scrolls only when the list's bottom reaches or passes the scroll view's height.
                // For example, a bottom of 900 and a height of 800 scroll by 100 plus one item
                // height, which leaves room below the last date.
                if (reqListBottom >= scrollHeight)
                    _scrollProductOrderView.SmoothScrollBy(0, reqListBottom - scrollHeight + DimensionHelper.ReqDateItemHeight);
            }
        }

        /// <summary>
        /// Removing a date never scrolls. The list only shrinks to fit its remaining items.
        /// </summary>
        private void OnRemoveRequestedDeliveryDateItemClicked(object sender, EventArgs e)
        {
            if (sender is ProductOrderView productOrderView)
                productOrderView.RequestedDeliveryDateListView.AdjustHeight();
        }

        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<PopupOrderProductView, PopupOrderProductViewModel>();

            set.Bind(this).For(v => v.ShouldShowKeyboard).To(vm => vm.ShouldShowKeyboard);
            set.Bind(_productOrderView).For(v => v.IsStandingAlone).To(vm => vm.IsStandingAlone);
            set.Bind(_productOrderView).For(v => v.ProductCode).To(vm => vm.ProductCode);
            set.Bind(_productOrderView).For(v => v.ProductImageUrl).To(vm => vm.ProductUrl);
            // Title bindings written as an indexer path read text from the view model's Strings
            // source instead of from a typed property.
            set.Bind(_productOrderView).For(v => v.StockTitle).To("Strings[StockTitle]");

            set.Bind(_productOrderView.StockInputView).For("NumberValue").To(vm => vm.StockValue);

            set.Bind(_productOrderView).For(v => v.StockSumWeight).To(vm => vm.StockSumWeight);
            set.Bind(_productOrderView).For(v => v.DeliveryDateTitle).To("Strings[RequestedDeliveryDate]");
            set.Bind(_productOrderView).For(v => v.OrderingQuantityTitle).To(vm => vm.OrderingQuantityTitle);

            set.Bind(_productOrderView.RequestedDeliveryDateListView).For(v => v.ItemsSource).To(vm => vm.RequestedDeliveryDateItemViewModels);

            // A tap on the add icon runs the view model's command for adding a requested delivery
            // date.
            set.Bind(_productOrderView.AddReqDateIcon).For(v => v.ClickCommand).To(vm => vm.RequestedDeliveryDateAddedCommand);

            set.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            // Cleanup runs only on managed disposal. The null check lets a repeated call, or a
            // call made before InitView, pass without failing.
            if (disposing)
            {
                if (_productOrderView != null)
                {
                    _productOrderView.RequestedDeliveryDateAdded -= OnAddRequestedDeliveryDateItemClicked;
                    _productOrderView.RequestedDeliveryDateRemoved -= OnRemoveRequestedDeliveryDateItemClicked;
                    _productOrderView.Dispose();
                    _productOrderView = null;
                }
            }

            // The base class is disposed in both cases, after the child view has been released.
            base.Dispose(disposing);
        }
    }
}
