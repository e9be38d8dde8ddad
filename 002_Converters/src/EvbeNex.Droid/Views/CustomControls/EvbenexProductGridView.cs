/*
 * An MvxGridView that caps its visible column count at five. It defers resizing its width to the
 * next global layout pass, then stops listening. Setting ColumnAmount registers the listener.
 * OnGlobalLayout applies the width once LayoutParameters exist.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using EvbeNex.Droid.Helpers;
using MvvmCross.Platforms.Android.Binding.Views;
using Object = Java.Lang.Object;
using View = Android.Views.View;

namespace EvbeNex.Droid.Controls
{
    public class EvbenexProductGridView : MvxGridView, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private int _columnAmount;

        public EvbenexProductGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public EvbenexProductGridView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
        }

        protected EvbenexProductGridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// If LayoutParameters is still null, the listener stays registered and tries again on the
        /// next pass.
        /// </summary>
        public override void OnGlobalLayout()
        {
            base.OnGlobalLayout();
            if (LayoutParameters != null)
            {
                ViewGroup.LayoutParams parameters = LayoutParameters;
                // Uses the uncapped ColumnAmount. For example, 7 gives NumColumns 5 but a width of
                // 7 × ProductMainImageWidth.
                parameters.Width = _columnAmount * DimensionHelper.ProductMainImageWidth;
                LayoutParameters = parameters;
                // Removing the listener here means the width is applied once for each positive
                // ColumnAmount set.
                ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            }
        }

        public int ColumnAmount
        {
            get => _columnAmount; 
            set
            {
                _columnAmount = value;
                // Zero or negative values are stored but neither register the listener nor change
                // NumColumns.
                if (value > 0)
                {
                    ViewTreeObserver.AddOnGlobalLayoutListener(this);
                    NumColumns = value < 5 ? value : 5;
                }
            }
        }
    }
}
