/*
 * List item view that shows one table row of order-line text as a horizontal strip of
 * CustomTextViews. Three bound arrays (cell texts, gravities and column width fractions) arrive
 * separately from an OrderItemLineForTableViewModel. Each setter stores its array, and once all
 * three are non-null, InitContent rebuilds every cell. The row height is fixed from the
 * constructor argument before the bindings are applied.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using EvbeNex.Core.ViewModels.Orders;
using EvbeNex.Droid.Converters;
using EvbeNex.Droid.Helpers;

namespace EvbeNex.Droid.Controls.OrderItemLine
{
    public class OrderItemLineItemView : MvxListItemView
    {
        private readonly LinearLayout _itemLayout;

        private string[] _contents;
        private GravityFlags[] _textGravities;
        private float[] _columnWidthPercents;

        /// <summary>
        /// Setting any of the three arrays rebuilds the row only when the other two are already
        /// present. The first build therefore waits for the last array to arrive, and later changes
        /// rebuild using the others' current values.
        /// </summary>
        public string[] Contents
        {
            get => _contents;
            set
            {
                _contents = value;
                if (value != null && TextGravities != null && ColumnWidthPercents != null)
                {
                    InitContent(value, TextGravities, ColumnWidthPercents);
                }
            }
        }

        public GravityFlags[] TextGravities
        {
            get => _textGravities;
            set
            {
                _textGravities = value;
                if (value != null && Contents != null && ColumnWidthPercents != null)
                {
                    InitContent(Contents, value, ColumnWidthPercents);
                }
            }
        }

        public float[] ColumnWidthPercents
        {
            get => _columnWidthPercents;
            set
            {
                _columnWidthPercents = value;
                if (value != null && Contents != null && TextGravities != null)
                {
                    InitContent(Contents, TextGravities, value);
                }
            }
        }

        public OrderItemLineItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId, int itemHeight) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            // item_layout must exist in the inflated template. Its height is set before binding,
            // so cells are added to a row that already has its size.
            _itemLayout = Content.FindViewById<LinearLayout>(Resource.Id.item_layout);

            SetItemHeight(itemHeight);

            CreateBinding();
        }

        private void SetItemHeight(int height)
        {
            var layoutParams =
                new LinearLayout.LayoutParams(
                    ViewGroup.LayoutParams.MatchParent,
                    height);

            _itemLayout.LayoutParameters = layoutParams;
        }

        private void InitContent(string[] items, GravityFlags[] textGravities, float[] columnWidthPercents)
        {
            // Old cells are cleared so each rebuild starts from an empty row. textGravities and
            // columnWidthPercents are read with the same index as items, so both must be at least
            // as long as items or indexing throws.
            _itemLayout.RemoveAllViews();

            int itemsLength = items.Length;
            var textViews = new CustomTextView[itemsLength];

            //Create and add all TextViews
            for (int i = 0; i < itemsLength; i++)
            {
                // The fraction applies to the screen width minus a margin on each side. With Width
                // 1080, LayoutMargin 16 and fraction 0.25, the cell is (1080 - 32) * 0.25 = 262
                // pixels, truncated by the int cast.
                var columnWidth =
                        (ResolutionHelper.Width - DimensionHelper.LayoutMargin * 2) * columnWidthPercents[i];

                var layoutParams =
                    new LinearLayout.LayoutParams(
                        (int)columnWidth,
                        ViewGroup.LayoutParams.WrapContent);

                layoutParams.Gravity = GravityFlags.CenterVertical;

                textViews[i] = new CustomTextView(Content.Context, null);
                textViews[i].SetTextAppearance(Resource.Style.InfoRowTextStyle);
                textViews[i].LayoutParameters = layoutParams;
                textViews[i].Gravity = textGravities[i];
                textViews[i].Text = items[i];

                // The comparison is exact, so only plain Right or plain Left gets the
                // double-margin inner padding. Center or combined flags get no padding.
                if (textGravities[i] == GravityFlags.Right)
                {
                    textViews[i].SetPadding(0, 0, DimensionHelper.DoubleLayoutMargin, 0);
                }
                else if (textGravities[i] == GravityFlags.Left)
                {
                    textViews[i].SetPadding(DimensionHelper.DoubleLayoutMargin, 0, 0, 0);
                }

                _itemLayout.AddView(textViews[i]);
            }
        }

        private void CreateBinding()
        {
            var set = this.CreateBindingSet<OrderItemLineItemView, OrderItemLineForTableViewModel>();

            set.Bind<OrderItemLineItemView>(this)
                .For(v => v.Contents)
                .To(vm => vm.Contents);

            // The converter turns TextAlignments into GravityFlags before they reach
            // TextGravities.
            set.Bind<OrderItemLineItemView>(this)
                .For(v => v.TextGravities)
                .To(vm => vm.TextAlignments)
                .WithConversion<TextAlignmentsToTextGravitiesValueConverter>(null);

            set.Bind<OrderItemLineItemView>(this)
                .For(v => v.ColumnWidthPercents)
                .To(vm => vm.ColumnWidthPercents);

            set.Apply();
        }
    }
}
