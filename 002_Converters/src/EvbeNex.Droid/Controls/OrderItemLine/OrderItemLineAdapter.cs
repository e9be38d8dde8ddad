/*
 * Supplies list rows for an order-item-line list through MvvmCross. Each row is built as an
 * OrderItemLineItemView and given the row height held by the adapter. The height is read only when
 * a row view is created, so it must be set before rows are built.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Controls.OrderItemLine
{
    public class OrderItemLineApdapter : MvxAdapter
    {
        /// <summary>
        /// Row height passed to each new row view; it stays 0 until assigned.
        /// </summary>
        private int _itemHeight;

        public int ItemHeight
        {
            get => _itemHeight;
            set
            {
                _itemHeight = value;
            }
        }

        public OrderItemLineApdapter(Context context) : base(context)
        {
        }

        public OrderItemLineApdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        protected OrderItemLineApdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            // The current ItemHeight is passed by value, so a later change to it does not reach
            // rows already built.
            return new OrderItemLineItemView(this.Context, this.BindingContext.LayoutInflaterHolder, dataContext, parent, templateId, ItemHeight);
        }
    }
}
