/*
 * Extends an MvvmCross list view so it listens to its own scrolling and runs a bindable command
 * when the end of the list becomes visible.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Views;
using ScrollState = Android.Widget.ScrollState;

namespace EvbeNex.Droid.Controls
{
    public class CustomMvxListView : MvxListView, AbsListView.IOnScrollListener
    {
        /// <summary>
        /// Latch that limits the command to one run per arrival at the end; it is cleared whenever
        /// the end leaves view.
        /// </summary>
        private bool _scrolledToBottom;

        public ICommand ScrollToBottom { get; set; }

        public CustomMvxListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DefineScrolling();
        }

        public CustomMvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
            DefineScrolling();
        }

        protected CustomMvxListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            DefineScrolling();
        }

        private void DefineScrolling()
        {
            SetOnScrollListener(this);
        }
        
        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            int total = firstVisibleItem + visibleItemCount;
            int condition = totalItemCount;

            // Example: first visible index 5 plus 5 visible items reaches 10 of 10 items, so the
            // command fires; lists with fewer than ten items never fire it.
            if (total >= condition && totalItemCount >= 10)
            {
                if (!_scrolledToBottom)
                {
                    ScrollToBottom?.Execute(null);
                    _scrolledToBottom = true;
                }
            }
            else
            {
                _scrolledToBottom = false;
            }
        }

        /// <summary>
        /// Left empty; only OnScroll drives the command, but the interface requires this member.
        /// </summary>
        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
        }
    }
}
