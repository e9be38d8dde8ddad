/*
 * A LinearLayout that inflates SelectRowView into itself from both constructors. It keeps the
 * content TextView so that its text alignment can be changed.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvbeNex.Droid.Controls
{
    /// <summary>A row of a form that opens a choice: its title and the chosen content.</summary>
    public class SelectRow : LinearLayout
    {
        private TextView _contentTextView;

        public SelectRow(Context context) : base(context)
        {
            Init();
        }

        public SelectRow(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        /// <summary>
        /// Relies on Init having run, which both constructors do first.
        /// </summary>
        public void SetContentAlignment(GravityFlags gravity)
        {
            _contentTextView.Gravity = gravity;
        }

        private void Init()
        {
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // Passing this as the root attaches the inflated views to the row, so FindViewById on
            // the row can find the content view.
            inflater.Inflate(Resource.Layout.SelectRowView, this);
            _contentTextView = FindViewById<TextView>(Resource.Id.selectrow_content);
        }
    }
}
