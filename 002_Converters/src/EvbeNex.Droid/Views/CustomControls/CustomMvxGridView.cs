/*
 * An MvxGridView whose ColumnAmount setter sets the column count and, for two GridViewId values,
 * also widens the grid to the item width from DimensionHelper times the number of columns.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using EvbeNex.Droid.Helpers;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Controls
{
    public class CustomMvxGridView : MvxGridView
    {
        private int _columnAmount;

        public CustomMvxGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CustomMvxGridView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
        }

        protected CustomMvxGridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Must be set before ColumnAmount, because the setter reads it to choose an item width.
        /// Values other than 1 and 2 leave the width alone.
        /// </summary>
        public int GridViewId { get; set; }

        public int ColumnAmount
        {
            get => _columnAmount;
            set
            {
                _columnAmount = value;
                // Zero is stored but changes neither NumColumns nor width.
                if (value != 0)
                {
                    NumColumns = value;
                    if (GridViewId == 1)
                    {
                        // For example, 4 columns gives four times NewsWarningItemWidth.
                        // LayoutParameters must already exist, so this only works once the view
                        // has layout params.
                        LayoutParameters.Width = DimensionHelper.NewsWarningItemWidth * value;
                    }
                    else if (GridViewId == 2)
                    {
                        int imageWidth = DimensionHelper.NewsMainImageWidth;
                        LayoutParameters.Width = imageWidth * value;
                    }
                }
            }
        }
    }
}
