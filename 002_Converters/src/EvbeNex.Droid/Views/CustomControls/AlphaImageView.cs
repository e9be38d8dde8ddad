/*
 * Image view that dims to half opacity while pressed or disabled and runs a bindable command when
 * a touch ends; the Enabled setter and the touch handler both write Alpha, so whichever runs last
 * decides what shows.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Windows.Input;

namespace EvbeNex.Droid.Controls
{
    public class AlphaImageView : ImageView
    {
        public ICommand ClickCommand { get; set; }

        public AlphaImageView(Context context) : base(context)
        {
        }

        public AlphaImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            // Disabling dims the view to 0.5 so it reads as inactive; enabling restores full
            // opacity.
            set
            {
                base.Enabled = value;
                if (value)
                {
                    Alpha = 1.0f;
                }
                else
                {
                    Alpha = 0.5f;
                }
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Touches on a disabled or non-clickable view change nothing here but still reach the
            // base handler below.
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

                if (e.Action == MotionEventActions.Up)
                {
                    // Fires on every Up event, with a null parameter and without consulting
                    // CanExecute.
                    ClickCommand?.Execute(null);
                }
            }

            return base.OnTouchEvent(e);
        }
    }
}
