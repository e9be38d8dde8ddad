// Stand-in for the Android Support widgets (Android.Support.V4.Widget / .View, Android.Support.V7.Widget): they hold their state.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    public static class ViewCompat
    {
        public static void SetTranslationZ(Android.Views.View view, float translationZ)
        {
            view.TranslationZ = translationZ;
        }
    }
}

namespace Android.Support.V4.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class AppCompatEditText : Android.Widget.EditText
    {
        public AppCompatEditText(Context context) : base(context)
        {
        }

        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public LayoutManager Layout { get; private set; }

        public void SetLayoutManager(LayoutManager layout)
        {
            // This only stores the manager, whereas the support RecyclerView also attaches it and
            // requests a new layout.
            Layout = layout;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    public class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;

        public StaggeredGridLayoutManager(int spanCount, int orientation)
        {
            SpanCount = spanCount;
            // Any orientation is kept here, whereas the support class accepts only HORIZONTAL (0)
            // or VERTICAL (1) and throws IllegalArgumentException otherwise.
            Orientation = orientation;
        }

        public int SpanCount { get; }

        public int Orientation { get; }
    }
}
