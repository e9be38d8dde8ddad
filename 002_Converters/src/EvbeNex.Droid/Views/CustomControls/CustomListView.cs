/*
 * A bindable list view that sizes its own height to its content: the first item's measured height
 * times the item count, capped at a maximum from a layout attribute. It registers itself as a
 * global layout listener in InitView and recomputes the height after every layout pass. A cached
 * last height stops it from resetting unchanged layout params.
 */
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Controls
{
    public class CustomListView : CustomMvxListView
    {
        /// <summary>
        /// From custom_list_view attribute index 0. 0 means no cap.
        /// </summary>
        private int _maximumVisibleItem;
        /// <summary>
        /// Measured once from the first item and reused while it stays nonzero. A subclass that
        /// sets it skips the measurement.
        /// </summary>
        protected int _itemHeight;
        /// <summary>
        /// The height last written to LayoutParameters, compared to skip needless updates.
        /// </summary>
        private int _listViewHeight;

        public CustomListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitView(context, attrs);
        }

        public CustomListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
            InitView(context, attrs);
        }

        public override void OnGlobalLayout()
        {
            base.OnGlobalLayout();
            UpdateLayout();
        }

        /// <summary>
        /// Registering the listener here means OnGlobalLayout keeps firing for the view's lifetime.
        /// Assigning LayoutParameters requests another layout, which triggers OnGlobalLayout again.
        /// </summary>
        protected virtual void InitView(Context context, IAttributeSet attrs)
        {
            TypedArray styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.custom_list_view);
            _maximumVisibleItem = styledAttributes.GetInteger(0, 0);
            ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        private void UpdateLayout()
        {
            if (LayoutParameters == null)
            {
                return;
            }

            ViewGroup.LayoutParams parameters = LayoutParameters;
            if (Adapter != null && Adapter.Count > 0)
            {
                int itemCounter = Adapter.Count;
                if (_itemHeight == 0)
                {
                    UpdateItemHeight();
                }

                if (_maximumVisibleItem > 0 && itemCounter > _maximumVisibleItem)
                {
                    itemCounter = _maximumVisibleItem;
                }

                int totalListViewHeight = GetTotalListViewHeight(itemCounter);
                // Returning early when nothing changed keeps the listener from requesting layout
                // on every pass.
                if (totalListViewHeight == _listViewHeight)
                {
                    return;
                }

                parameters.Height = totalListViewHeight;
            }
            else
            {
                // An empty or missing adapter collapses the view to zero height. This runs on
                // every pass because this branch has no equality check.
                parameters.Height = 0;
            }

            _listViewHeight = parameters.Height;
            LayoutParameters = parameters;
        }

        private void UpdateItemHeight()
        {
            if (Adapter.Count > 0)
            {
                View view = Adapter.GetView(0, null, this);
                if (view != null)
                {
                    // Unspecified specs let the row report its natural height regardless of the
                    // list's current size.
                    view.Measure(MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                    _itemHeight = view.MeasuredHeight;
                }
            }
        }

        /// <summary>
        /// For example, item height 100, maximum 3, divider 2 and 5 items gives 3 × 100 + (3 − 2) ×
        /// 2 = 302. With maximum 0 and 4 items it gives 400 + (−2) × 2 = 396.
        /// </summary>
        private int GetTotalListViewHeight(int visibleItemNumber)
        {
            return (visibleItemNumber * _itemHeight) + ((_maximumVisibleItem - 2) * DividerHeight);
        }
    }
}
