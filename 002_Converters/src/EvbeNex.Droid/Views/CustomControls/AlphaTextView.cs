/*
 * Gives pressed feedback on a clickable, enabled text by halving its opacity on touch down and
 * restoring it on release or cancel; every event still goes on to the base handler, so clicks fire
 * as usual.
 */
using Android.Content;
using Android.Util;
using Android.Views;

namespace EvbeNex.Droid.Controls
{
    /// <summary>A text that dims while it is pressed, like the other Alpha controls.</summary>
    public class AlphaTextView : CustomTextView
    {
        public AlphaTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // A disabled or non-clickable text keeps its opacity whatever the touch.
            if (Clickable && Enabled)
            {
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        Alpha = 0.5f;
                        break;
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
