/*
 * Builds a table control from an inflated layout: a header row of title cells above a bound list
 * of order item lines. The header is rebuilt whenever Titles or ColumnWidthPercents is assigned
 * while the other is already non-null, so the two can be set in either order. Each header cell's
 * width is a fraction of the screen width minus both side margins. Rows reach the inner list
 * through OrderItemLineItemViewModels.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Orders;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;

namespace EvbeNex.Droid.Controls.OrderItemLine
{
    public class OrderItemLineTable : LinearLayout
    {
        /// <summary>
        /// Context and attribute set are kept from Init so that header cells created later can be
        /// constructed with them.
        /// </summary>
        private Context _context;
        private IAttributeSet _attributeSet;
        private LinearLayout _titleLayout;
        private CustomTextView[] _titleTextViews;
        private int _numberOfColumn;
        private OrderItemLineListView _itemList;
        private string[] _titles;
        private float[] _columnWidthPercents;
        private List<OrderItemLineForTableViewModel> _orderItemLineItemViewModels;

        public string[] Titles
        {
            get => _titles;
            set
            {
                _titles = value;
                if (value != null && ColumnWidthPercents != null)
                {
                    UpdateTitleLayout(value, ColumnWidthPercents);
                }
            }
        }
        public float[] ColumnWidthPercents
        {
            get => _columnWidthPercents;
            set
            {
                _columnWidthPercents = value;
                if (value != null && Titles != null)
                {
                    UpdateTitleLayout(Titles, value);
                }
            }
        }
        public List<OrderItemLineForTableViewModel> OrderItemLineItemViewModels
        {
            get => _orderItemLineItemViewModels;
            set
            {
                // The value is stored even when it is null. Only a non-null list is passed to the
                // inner list view, so assigning null leaves the rows already shown in place.
                _orderItemLineItemViewModels = value;
                if (_itemList != null && value != null)
                {
                    _itemList.ItemsSource = value;
                }
            }
        }

        public OrderItemLineTable(Context context) : base(context)
        {
            Init(context, null);
        }

        public OrderItemLineTable(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context, attrs);
        }

        public OrderItemLineTable(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context, attrs);
        }

        public OrderItemLineTable(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(context, attrs);
        }

        /// <summary>
        /// Inflates the table layout into this view and looks up the header row and the item list.
        /// All four constructors route here, so these fields are filled before any property setter
        /// can run after construction.
        /// </summary>
        protected virtual void Init(Context context, IAttributeSet attrs)
        {
            LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.view_order_item_line_table, this);
            _titleLayout = (LinearLayout)FindViewById(Resource.Id.linearlayout_orderitemlineitem_titlelayout);
            _itemList = (OrderItemLineListView)FindViewById(Resource.Id.listview_orderitemlinetable_itemlist);

            _context = context;
            _attributeSet = attrs;
        }

        /// <summary>
        /// Clears the header row and recreates one cell per title. columnWidthPercents is read at
        /// the same index as the title, so it needs at least as many entries as titles or the loop
        /// throws.
        /// </summary>
        private void UpdateTitleLayout(string[] titles, float[] columnWidthPercents)
        {
            _titleLayout.RemoveAllViews();
            _numberOfColumn = titles.Length;
            _titleTextViews = new CustomTextView[_numberOfColumn];

            for (int i = 0; i < _numberOfColumn; i++)
            {
                // The width is a fraction of the space left between the two margins. With Width
                // 1080, LayoutMargin 40 and 0.25, the result is (1080 - 80) * 0.25 = 250, and the
                // int cast below drops any fractional part.
                var cellWidth = (ResolutionHelper.Width - DimensionHelper.LayoutMargin * 2) * columnWidthPercents[i];
                LinearLayout.LayoutParams textViewParams = new LinearLayout.LayoutParams((int)cellWidth, LayoutParams.MatchParent);
                textViewParams.Gravity = GravityFlags.CenterVertical;
                _titleTextViews[i] = new CustomTextView(_context, _attributeSet);
                _titleTextViews[i].SetTextAppearance(Resource.Style.Text_10sp_Normal_Black);
                _titleTextViews[i].LayoutParameters = textViewParams;
                _titleTextViews[i].Gravity = GravityFlags.Center;
                _titleTextViews[i].Text = titles[i];
                _titleLayout.AddView(_titleTextViews[i]);
            }
        }
    }
}
