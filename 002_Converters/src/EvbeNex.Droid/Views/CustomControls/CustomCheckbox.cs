/*
 * A CheckBox whose SetOnCheckedChangeListener does nothing. Listeners passed through this override
 * are never registered with the base CheckBox.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvbeNex.Droid.Controls
{
    public class CustomCheckbox : CheckBox
    {
        public CustomCheckbox(Context context) : base(context)
        {
        }

        public CustomCheckbox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CustomCheckbox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// The empty body drops the listener, so callers that set a checked-change listener get no
        /// callbacks from it.
        /// </summary>
        public override void SetOnCheckedChangeListener(CompoundButton.IOnCheckedChangeListener listener)
        {

        }
    }
}
