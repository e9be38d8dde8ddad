/*
 * Plain view with the same press feedback as the image variant: opacity drops to half on touch
 * down, returns to full on up or cancel, and an up also runs the bindable command; disabling it
 * does not dim it.
 */
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;

namespace EvbeNex.Droid.Controls
{
    public class AlphaView : View
    {
        public ICommand OnClickCommand { get; set; }

        public AlphaView(Context context) : base(context)
        {
        }

        public AlphaView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AlphaView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public AlphaView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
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

            // Repeats the Clickable and Enabled check so the command fires only for touches that
            // also drove the feedback above.
            if (Clickable && Enabled && e.Action == MotionEventActions.Up)
                OnClickCommand?.Execute(null);
            // Every event still goes to the base handler, so standard View click handling runs
            // alongside the command.
            return base.OnTouchEvent(e);
        }
    }
}
