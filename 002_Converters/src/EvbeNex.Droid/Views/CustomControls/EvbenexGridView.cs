/*
 * An MvxGridView that sets its own width to a fixed column width times a column count when Update
 * is called.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Controls
{
    public class EvbenexGridView : MvxGridView
    {
        private int _customColumnWidth;
        
        public EvbenexGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public EvbenexGridView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
        }

        protected EvbenexGridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// CustomColumnWidth must be set first. Both the column width and the total width use it,
        /// so with the default 0 the grid gets zero width. For example, 3 columns at 200 px gives
        /// width 600.
        /// </summary>
        public void Update(int numberOfColumn)
        {
            SetColumnWidth(CustomColumnWidth);
            // The layout params are read, changed and assigned back, so the new width triggers a
            // layout request.
            ViewGroup.LayoutParams parameters = LayoutParameters;
            parameters.Width = numberOfColumn * CustomColumnWidth;
            LayoutParameters = parameters;
        }

        public int CustomColumnWidth
        {
            get => _customColumnWidth;
            set => _customColumnWidth = value;
        }
    }
}
