/*
 * A SwipeRefreshLayout that stops intercepting a gesture once the finger has moved sideways beyond
 * the system touch slop. Horizontal swipes inside it reach child views instead of starting a
 * pull-to-refresh.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using static Android.Views.MotionEventActions;

namespace EvbeNex.Droid.Controls
{
    public class CustomRefreshLayout : SwipeRefreshLayout
    {
        private int _touchSlop;
        private float _prevX;
        private bool _declined;

        public CustomRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        public CustomRefreshLayout(Context context) : base(context)
        {
            Init();
        }

        public CustomRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        private void Init()
        {
            // The platform's scaled touch slop, read through the application context.
            _touchSlop = ViewConfiguration.Get(Android.App.Application.Context).ScaledTouchSlop;
        }

        public override bool OnInterceptTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case Down:
                    _prevX = MotionEvent.Obtain(e).GetX();
                    // Each new gesture starts undeclined.
                    _declined = false;
                    break;

                case Move:
                    float eventX = e.GetX();
                    // Only horizontal distance from the Down point counts. Vertical movement never
                    // sets the declined flag.
                    float xDiff = Math.Abs(eventX - _prevX);

                    // Once set, the flag keeps every later Move of the gesture out of the base
                    // handler until the next Down. For example, with slop 16 a move 20 px sideways
                    // declines, even if the finger comes back.
                    if (_declined || xDiff > _touchSlop)
                    {
                        _declined = true;
                        return false;
                    }
                    break;
            }

            return base.OnInterceptTouchEvent(e);
        }
    }
}
