/*
 * Builds bindable rows for a requested-delivery-date list and relays each row's remove click as a
 * single adapter-level ItemRemoved event. Every row view it creates is subscribed, so listeners
 * attach to the adapter instead of to individual rows.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Controls.ProductOrders
{
    public class RequestedDeliveryDateAdapter : MvxAdapter
    {
        /// <summary>
        /// Raised with the clicked row view as sender and empty args, so a handler identifies the
        /// item through that view.
        /// </summary>
        public event EventHandler ItemRemoved;

        public RequestedDeliveryDateAdapter(Context context) : base(context)
        {
        }

        public RequestedDeliveryDateAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        protected RequestedDeliveryDateAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            var itemView = new RequestedDeliveryDateItemView(this.Context, this.BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
            itemView.RemoveClicked += OnItemRemoved;

            return itemView;
        }

        void OnItemRemoved(object sender, EventArgs e)
        {
            // Senders that are not a RequestedDeliveryDateItemView are ignored, so only row views
            // raise ItemRemoved. Nothing happens when no one has subscribed.
            RequestedDeliveryDateItemView view = sender as RequestedDeliveryDateItemView;
            if (view != null)
            {
                ItemRemoved?.Invoke(sender, EventArgs.Empty);
            }
        }
    }
}
