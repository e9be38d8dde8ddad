/*
 * Shows one product order row: product code, image, stock title and sum, delivery date and
 * quantity titles, plus a nested list of requested delivery dates. Each string or flag property
 * caches its value and, once Init has run, pushes it straight into the matching child view. Init
 * runs in both constructors, so setters called after construction always update the display.
 * Clicks on the add icon and removals from the nested list are re-raised as this view's own
 * events, so a parent only subscribes here. Dispose detaches those two handlers.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvbeNex.Droid.Controls.ProductOrders
{
    public class ProductOrderView : RelativeLayout
    {
        private bool _isStandingAlone;
        private string _productCode;
        private string _productImageUrl;
        private string _stockTitle;
        private string _stockSumWeight;
        private string _deliveryDateTitle;
        private string _orderingQuantityTitle;

        private CustomTextView _productCodeTextview;
        private GlideImageView _productImage;
        private CustomTextView _stockTitleTextview;
        /// <summary>
        /// Public so callers can reach the number input directly; StockSumWeight writes into its
        /// SumValue.
        /// </summary>
        public NumberInputView StockInputView;
        private CustomTextView _deliveryDateTextview;
        private CustomTextView _orderingQuantityTextview;

        /// <summary>
        /// Set at the end of Init. It guards every setter so that no child view is touched before
        /// FindViewById has filled its field.
        /// </summary>
        private bool _viewInitialized;

        public bool IsStandingAlone
        {
            get => _isStandingAlone;
            set
            {
                _isStandingAlone = value;

                if (_viewInitialized)
                {
                    // When the row stands alone the remove icon is hidden with Gone, which also
                    // frees its layout space; otherwise the icon is shown.
                    RemoveIcon.Visibility = value ? ViewStates.Gone : ViewStates.Visible;
                }
            }
        }

        public string ProductCode
        {
            get => _productCode;
            set
            {
                _productCode = value;

                if (_viewInitialized)
                {
                    _productCodeTextview.Text = value;
                }
            }
        }

        public string ProductImageUrl
        {

            get => _productImageUrl;
            set
            {
                _productImageUrl = value;

                if (_viewInitialized)
                {
                    _productImage.ImageUrl = value;
                }
            }
        }

        public string StockTitle
        {
            get => _stockTitle;
            set
            {
                _stockTitle = value;

                if (_viewInitialized)
                {
                    _stockTitleTextview.Text = value;
                }
            }
        }

        public string StockSumWeight
        {
            get => _stockSumWeight;
            set
            {
                _stockSumWeight = value;

                if (_viewInitialized)
                {
                    // The sum weight is shown through the number input's SumValue rather than
                    // through a text view.
                    StockInputView.SumValue = value;
                }
            }
        }

        public string DeliveryDateTitle
        {
            get => _deliveryDateTitle;
            set
            {
                _deliveryDateTitle = value;

                if (_viewInitialized)
                {
                    _deliveryDateTextview.Text = value;
                }
            }
        }

        public string OrderingQuantityTitle
        {
            get => _orderingQuantityTitle;
            set
            {
                _orderingQuantityTitle = value;

                if (_viewInitialized)
                {
                    _orderingQuantityTextview.Text = value;
                }
            }
        }

        public AlphaImageView RemoveIcon { get; private set; }
        public AlphaImageView AddReqDateIcon { get; private set; }
        public RequestedDeliveryDateListView RequestedDeliveryDateListView { get; private set; }

        public event EventHandler RequestedDeliveryDateAdded;
        public event EventHandler RequestedDeliveryDateRemoved;
        public ProductOrderView(Context context) : base(context)
        {
            Init();
        }

        public ProductOrderView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        /// <summary>
        /// Inflates the row layout into this view, resolves every child by id, then wires the add
        /// icon and the nested list to the forwarding handlers. _viewInitialized is set last, so
        /// setters write to views only after all lookups are done.
        /// </summary>
        private void Init()
        {
            LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.view_product_order_item, this);


            _productCodeTextview = FindViewById<CustomTextView>(Resource.Id.textview_productorderitem_productcode);
            RemoveIcon = FindViewById<AlphaImageView>(Resource.Id.imageview_productorderitem_remove);
            _productImage = FindViewById<GlideImageView>(Resource.Id.imageview_productorderitem_productimage);
            _stockTitleTextview = FindViewById<CustomTextView>(Resource.Id.textview_productorderitem_stocktitle);
            StockInputView = FindViewById<NumberInputView>(Resource.Id.numberinputview_productorderitem_sumweight);
            _deliveryDateTextview = FindViewById<CustomTextView>(Resource.Id.textview_productorderitem_deliverydatetitle);
            _orderingQuantityTextview = FindViewById<CustomTextView>(Resource.Id.textview_productorderitem_orderingquantitytitle);
            AddReqDateIcon = FindViewById<AlphaImageView>(Resource.Id.imageview_productorderitem_add);
            AddReqDateIcon.Click += OnAddRequestedDeliveryDateIconClicked;
            RequestedDeliveryDateListView = FindViewById<RequestedDeliveryDateListView>(Resource.Id.listview_productorderitem_reqdeliverydateitems);
            RequestedDeliveryDateListView.ItemRemoved += OnRequestedDeliveryDateItemRemoved;

            _viewInitialized = true;
        }

        /// <summary>
        /// Re-raises the click with this view as sender, so handlers can tell which row it came
        /// from.
        /// </summary>
        void OnAddRequestedDeliveryDateIconClicked(object sender, EventArgs e)
        {
            RequestedDeliveryDateAdded?.Invoke(this, e);
        }

        /// <summary>
        /// Forwards the nested list's removal with this view as sender; the sender passed by the
        /// list is dropped.
        /// </summary>
        void OnRequestedDeliveryDateItemRemoved(object sender, EventArgs e)
        {
            RequestedDeliveryDateRemoved?.Invoke(this, e);
        }

        /// <summary>
        /// On explicit disposal, unsubscribes the two forwarding handlers before disposing the icon
        /// and the list. It then nulls both properties so a repeated Dispose skips them. Base
        /// disposal runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (AddReqDateIcon != null)
                {
                    AddReqDateIcon.Click -= OnAddRequestedDeliveryDateIconClicked;
                    AddReqDateIcon.Dispose();
                    AddReqDateIcon = null;
                }

                if (RequestedDeliveryDateListView != null)
                {
                    RequestedDeliveryDateListView.ItemRemoved -= OnRequestedDeliveryDateItemRemoved;
                    RequestedDeliveryDateListView.Dispose();
                    RequestedDeliveryDateListView = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
