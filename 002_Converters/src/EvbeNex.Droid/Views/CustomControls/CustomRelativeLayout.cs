/*
 * A RelativeLayout that watches every touch passing through it and turns horizontal swipes into
 * commands. A left swipe works from anywhere. A right swipe must start near the left edge.
 * Detection runs in DispatchTouchEvent, so it sees touches meant for child views and never
 * consumes them.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using static Android.Views.MotionEventActions;
using Math = System.Math;

namespace EvbeNex.Droid.Controls
{
    public class CustomRelativeLayout : RelativeLayout
    {
        /// <summary>
        /// Minimum horizontal travel, and maximum vertical drift, in pixels.
        /// </summary>
        private const int Sensitivity = 100;
        private float _downX;
        private float _downY;
        private float _upX;
        private float _upY;

        public ICommand SwipeLeftCommand { get; set; }

        public ICommand SwipeRightCommand { get; set; }

        public CustomRelativeLayout(Context context) : base(context)
        {
            Init();
        }

        public CustomRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        private void Init()
        {
        }
        
        private void CheckSwipe(MotionEvent e)
        {
            switch (e.Action)
            {
                case Down:
                    _downX = e.GetX();
                    _downY = e.GetY();
                    break;

                case Up:
                    _upX = e.GetX();
                    _upY = e.GetY();

                    float deltaX = _downX - _upX;
                    float deltaY = _downY - _upY;

                    // Leftward: start x minus end x over 100 with vertical drift under 100. When
                    // it fires, the right-swipe check is skipped.
                    if (deltaX > Sensitivity && Math.Abs(deltaY) < Sensitivity)
                    {
                        SwipeLeftCommand?.Execute(null);
                        return;
                    }

                    // Rightward swipes count only when they start within 60 px of the left edge.
                    // For example, Down (40, 300) and Up (200, 320) gives 160 px right with 20 px
                    // drift, so SwipeRightCommand runs.
                    if (_upX - _downX > Sensitivity && Math.Abs(deltaY) < Sensitivity && _downX < 60)
                    {
                        SwipeRightCommand?.Execute(null);
                    }

                    break;
            }
        }

        /// <summary>
        /// Runs the check before normal dispatch and returns base's result, so children still get
        /// every event.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            CheckSwipe(e);
            return base.DispatchTouchEvent(e);
        }
    }
}
