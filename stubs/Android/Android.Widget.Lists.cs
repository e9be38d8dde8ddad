// Stand-in for Mono.Android's list widgets (adapter views, which make their items' views) and Android.Webkit: they hold their state, nothing draws.
using System;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IListAdapter
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public event EventHandler DataSetChanged;

        public virtual void NotifyDataSetChanged()
        {
            DataSetChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
        Fling = 2
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context)
        {
        }

        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int FirstVisiblePosition { get; protected set; }
    }

    public class AbsListView : AdapterView
    {
        private IOnScrollListener _scrollListener;
        private IListAdapter _adapter;
        private bool _isLaidOut;

        public AbsListView(Context context) : base(context)
        {
        }

        public AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public interface IOnScrollListener
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);

            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }

        /// <summary>The adapter whose items the list shows: each item's view is made, as a phone makes those on screen, once the list is laid out, and anew when the adapter or its data change.</summary>
        public virtual IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter is BaseAdapter old)
                {
                    old.DataSetChanged -= OnDataSetChanged;
                }

                _adapter = value;
                if (_adapter is BaseAdapter adapter)
                {
                    adapter.DataSetChanged += OnDataSetChanged;
                }

                LayOutItems();
            }
        }

        private void OnDataSetChanged(object sender, EventArgs e) => LayOutItems();

        /// <summary>The list is laid out: its items' views are made</summary>
        internal void OnLaidOut()
        {
            _isLaidOut = true;
            LayOutItems();
        }

        /// <summary>The items' views made anew once the list is laid out (the views made before handed back for reuse), and laid out in their turn; what goes wrong is told as the device tells an error</summary>
        private void LayOutItems()
        {
            if (!_isLaidOut)
            {
                return;
            }

            try
            {
                // Every item's view is made at once here, however many items there are, and the
                // child at the same index is offered for reuse; Android's lists make views only
                // for the rows on screen and recycle those scrolled off.
                var views = Enumerable.Range(0, _adapter?.Count ?? 0).Select(i => _adapter.GetView(i, GetChildAt(i), this)).ToList();
                RemoveAllViews();
                views.ForEach(AddView);
                views.ForEach(LayOut);
            }
            catch (Exception e)
            {
                // An exception from the adapter is caught and reported through Device.Said here,
                // whereas on Android it propagates out of layout and crashes the app.
                Device.Said($"error in the items of {GetType().Name} ({_adapter.GetType().Name}): {e.GetType().Name}: {e.Message}");
            }
        }

        public void SetOnScrollListener(IOnScrollListener listener)
        {
            _scrollListener = listener;
        }

        /// <summary>Scrolls so the item at this position is the first one visible, telling the scroll listener.</summary>
        public void SmoothScrollToPosition(int position)
        {
            // Jumps at once to make the position the first visible one, with no upper bound from
            // the adapter's count, where Android animates the scroll over frames and only brings
            // the item into view.
            FirstVisiblePosition = Math.Max(0, position);
            var total = Adapter?.Count ?? 0;
            _scrollListener?.OnScroll(this, FirstVisiblePosition, Math.Max(0, total - FirstVisiblePosition), total);
            _scrollListener?.OnScrollStateChanged(this, ScrollState.Idle);
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int DividerHeight { get; set; }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context)
        {
        }

        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int NumColumns { get; set; }

        public int VerticalSpacing { get; set; }

        public int ColumnWidth { get; private set; }

        public void SetColumnWidth(int columnWidth)
        {
            ColumnWidth = columnWidth;
        }
    }
}

namespace Android.Webkit
{
    public enum CacheModes
    {
        Default = -1,
        NoCache = 2,
        CacheOnly = 3,
        CacheElseNetwork = 1
    }

    public class WebSettings : Java.Lang.Object
    {
        public CacheModes CacheMode { get; set; } = CacheModes.Default;

        public bool JavaScriptEnabled { get; set; }

        public bool LoadWithOverviewMode { get; set; }

        public bool UseWideViewPort { get; set; }

    }

    public class WebChromeClient : Java.Lang.Object
    {
    }

    public class WebViewClient : Java.Lang.Object
    {
        /// <summary>Whether the app takes the url instead of the web view loading it.</summary>
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }

    /// <summary>Keeps what it was given to show (data or url); renders nothing.</summary>
    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public WebChromeClient WebChromeClient { get; private set; }

        public WebViewClient WebViewClient { get; private set; }

        public string Data { get; private set; }

        public string BaseUrl { get; private set; }

        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;

        public void LoadData(string data, string mimeType, string encoding)
        {
            // The mime type and encoding are ignored and no page loads here, so the WebViewClient
            // set on this view is not called, unlike Android's WebView.
            Data = data;
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            BaseUrl = baseUrl;
            Data = data;
        }

    }
}
