/*
 * A CalendarView that, at the start of each touch, tells its parent chain not to intercept the
 * gesture, so an enclosing scroll container doesn't take swipes meant for the calendar.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvbeNex.Droid.Controls
{
    internal class CustomCalendarView : CalendarView
    {
        public CustomCalendarView(Context context) : base(context)
        {
        }

        public CustomCalendarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (ev.ActionMasked == MotionEventActions.Down)
            {
                Parent?.RequestDisallowInterceptTouchEvent(true);
            }

            // It never intercepts, so touches still reach the calendar's own child views.
            return false;
        }
    }
}
