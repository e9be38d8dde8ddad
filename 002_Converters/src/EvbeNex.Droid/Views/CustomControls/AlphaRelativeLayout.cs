/*
 * A RelativeLayout that dims itself to half opacity while a finger is pressed on it and restores
 * full opacity when the touch ends, giving clickable rows visual press feedback.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvbeNex.Droid.Controls
{
    public class AlphaRelativeLayout : RelativeLayout
    {
        public AlphaRelativeLayout(Context context) : base(context)
        {
        }

        public AlphaRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Only changes Alpha; the event is always passed on to the base handler, so click and
        /// long-click handling keep working as usual.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            // A layout that is not clickable, or is disabled, never dims. Touches on it then leave
            // Alpha untouched.
            if (Clickable && Enabled)
            {
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        Alpha = 0.5f;
                        break;
                    // Cancel is handled with Up so the view never stays dimmed when a parent takes
                    // over the gesture, for example when a scroll starts.
                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel:
                        Alpha = 1.0f;
                        break;
                }
            }

            return base.OnTouchEvent(e);
        }
    }
}
