/*
 * Detects a double tap from the times of successive touch-up events and switches the view's scale
 * between 1 and MaxScale; every event is still passed on to the base handling.
 */
using Android.Content;
using Android.Util;
using Android.Views;

namespace EvbeNex.Droid.Controls
{
    /// <summary>A full-screen image that zooms: a double tap switches between 1x and 2x.</summary>
    public class ZoomableImageView : GlideImageView
    {
        private const float MaxScale = 2f;
        private long _lastTapTime;

        public ZoomableImageView(Context context) : base(context)
        {
        }

        public ZoomableImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public float Scale { get; private set; } = 1f;

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up)
            {
                var now = Java.Lang.JavaSystem.CurrentTimeMillis();
                // Two ups less than 300 ms apart count as a double tap, e.g. ups at 1000 and 1250
                // ms switch the scale.
                if (now - _lastTapTime < 300)
                {
                    Scale = Scale > 1f ? 1f : MaxScale;
                    ScaleX = Scale;
                    ScaleY = Scale;
                    // Resetting the time means a third quick tap, say at 1400 ms, starts a new
                    // pair instead of switching back at once.
                    now = 0;
                }

                _lastTapTime = now;
            }

            return base.OnTouchEvent(e);
        }
    }
}
