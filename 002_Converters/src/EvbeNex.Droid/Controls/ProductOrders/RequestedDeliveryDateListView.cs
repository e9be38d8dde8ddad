/*
 * Shows requested delivery dates in a list view that always uses a RequestedDeliveryDateAdapter.
 * It re-raises that adapter's ItemRemoved as its own event and can size itself to fit all of its
 * rows.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using EvbeNex.Droid.Helpers;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Controls.ProductOrders
{
    public class RequestedDeliveryDateListView : MvxListView
    {
        public event EventHandler ItemRemoved;

        public RequestedDeliveryDateListView(Context context, IAttributeSet attrs) :
            base(context, attrs, new RequestedDeliveryDateAdapter(context))
        {
            InitView();
        }

        public RequestedDeliveryDateListView(Context context, IAttributeSet attrs,
            IMvxAdapter adapter)
            : base(context, attrs, new RequestedDeliveryDateAdapter(context))
        {
            InitView();
        }

        /// <summary>
        /// The cast relies on both constructors passing a RequestedDeliveryDateAdapter to the base.
        /// </summary>
        private void InitView()
        {
            ((RequestedDeliveryDateAdapter)this.Adapter).ItemRemoved += OnItemRemoved;
        }

        void OnItemRemoved(object sender, EventArgs e)
        {
            ItemRemoved?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the height to one fixed row height per item: 3 items at 120 give 360, and an empty
        /// adapter gives 0. LayoutParameters must already be assigned; reassigning them and calling
        /// RequestLayout makes the new height take effect.
        /// </summary>
        public void AdjustHeight()
        {
            if (Adapter != null)
            {
                int itemCount = Adapter.Count;
                int height = DimensionHelper.ReqDateItemHeight * itemCount;
                ViewGroup.LayoutParams layoutParams = LayoutParameters;
                layoutParams.Height = height;
                LayoutParameters = layoutParams;
                RequestLayout();
            }
        }
    }
}
