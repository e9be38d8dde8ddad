/*
 * A list view that installs an OrderItemLineApdapter from both constructors. While initialising,
 * it reads the row height from its styled XML attributes and hands it to that adapter.
 */
using Android.Content;
using Android.Util;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Controls.OrderItemLine
{
    public class OrderItemLineListView : CustomListView
    {
        public OrderItemLineListView(Context context, IAttributeSet attrs) : base(context, attrs, new OrderItemLineApdapter(context))
        {
        }

        public OrderItemLineListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, new OrderItemLineApdapter(context))
        {
        }

        protected override void InitView(Context context, IAttributeSet attrs)
        {
            base.InitView(context, attrs);

            var styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.order_item_line_list_view);
            // GetDimension gives pixels as a float, or 0 when the attribute is absent, and the
            // cast truncates, so 48.7 becomes 48. The adapter cast below holds because both
            // constructors supply an OrderItemLineApdapter.
            _itemHeight = (int)styledAttributes.GetDimension(Resource.Styleable.order_item_line_list_view_height_row, 0);
            ((OrderItemLineApdapter)Adapter).ItemHeight = _itemHeight;
        }
    }
}
