/*
 * A HorizontalScrollView that ignores drag and fling and moves in whole ResolutionHelper.Width
 * steps instead. OnInterceptTouchEvent and OnTouchEvent both record where a touch starts. Move
 * events decide whether the finger stayed within a small slop (a tap) or travelled (a swipe). On
 * Up a swipe scrolls one step against the finger's direction, and ScrollStateChanged reports
 * whether the gesture was a tap. Key handlers return false, so keys do not scroll it.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using EvbeNex.Droid.Helpers;
using static Android.Views.View;
using Math = System.Math;

namespace EvbeNex.Droid.Controls
{
    public class CustomHorizontalScrollView : HorizontalScrollView
    {
        /// <summary>
        /// True while the touch has not left the slop square around its start point.
        /// </summary>
        private bool _isClicked;
        private float _initialX;
        private float _finalX;
        private float _initialY;

        public delegate void ScrollState(bool isClicked);

        public event ScrollState ScrollStateChanged;

        public event EventHandler ScrollChanged;

        public CustomHorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CustomHorizontalScrollView(Context context) : base(context)
        {
        }

        public CustomHorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Always returns true, so the base scroll view never handles the touch. Content only moves
        /// through SmoothScrollBy.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // Stops parent containers from taking over the gesture. It is released on Up
                    // and Cancel.
                    Parent?.RequestDisallowInterceptTouchEvent(true);
                    _isClicked = true;
                    _initialX = e.GetX();
                    _initialY = e.GetY();
                    break;
                case MotionEventActions.Move:
                    var x = e.GetX();
                    var y = e.GetY();
                    int touchSlop = ResolutionHelper.ToPixel(5);
                    // Recomputed on every Move, so a finger that wanders out and back inside 5 px
                    // counts as a tap again. Both axes must stay under
                    // ResolutionHelper.ToPixel(5).
                    _isClicked = Math.Abs(_initialX - x) < touchSlop && Math.Abs(_initialY - y) < touchSlop;
                    break;
                case MotionEventActions.Up:
                    Parent?.RequestDisallowInterceptTouchEvent(false);
                    if (!_isClicked)
                    {
                        _finalX = e.GetX();
                        // Finger moved right, so the content steps left by one width. For example,
                        // with width 1080, Down at x 200 and Up at x 500 gives
                        // SmoothScrollBy(-1080, 0). Equal start and end positions scroll nowhere.
                        if (_initialX < _finalX)
                        {
                            SmoothScrollBy(-ResolutionHelper.Width, 0);
                        }

                        if (_initialX > _finalX)
                        {
                            SmoothScrollBy(ResolutionHelper.Width, 0);
                        }
                    }

                    // Raised on every Up, for taps and swipes alike.
                    ScrollStateChanged?.Invoke(_isClicked);
                    break;
                case MotionEventActions.Cancel:
                    Parent?.RequestDisallowInterceptTouchEvent(false);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Records the start point here too, because when a child receives the Down, OnTouchEvent
        /// may only see later events.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent e)
        {
            MotionEventActions action = e.Action;

            if (action == MotionEventActions.Down)
            {
                _initialX = e.GetX();
                _initialY = e.GetY();
            }

            return base.OnInterceptTouchEvent(e);
        }

        /// <summary>
        /// Declared with new semantics rather than override. Calls through a HorizontalScrollView
        /// reference reach only the base method. After starting the animated scroll it also adds dx
        /// to ScrollX directly, which moves the position at once.
        /// </summary>
        public void SmoothScrollBy(int dx, int dy)
        {
            base.SmoothScrollBy(dx, dy);
            ScrollX += dx;
        }

        /// <summary>
        /// Raises ScrollChanged with the given args. This is a separate overload from the Android
        /// scroll callback.
        /// </summary>
        protected virtual void OnScrollChanged(EventArgs e)
        {
            ScrollChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Returning false and skipping base means key presses, including arrow keys, never scroll
        /// this view.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            return false;
        }

        public override bool OnKeyLongPress(Keycode keyCode, KeyEvent e)
        {
            return false;
        }

        public override bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            return false;
        }
    }
}
