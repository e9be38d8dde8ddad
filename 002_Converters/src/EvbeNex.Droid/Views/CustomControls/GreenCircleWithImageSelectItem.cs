/*
 * A RelativeLayout whose background is its own GradientDrawable. Setting IsSelected draws or
 * removes a 2 dp green stroke around the view and keeps the view's Selected state in step.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using EvbeNex.Droid.Helpers;

namespace EvbeNex.Droid.Controls
{
    /// <summary>A round choice (the country buttons of the login): a green circle around it while it is selected.</summary>
    public class GreenCircleWithImageSelectItem : RelativeLayout
    {
        private readonly GradientDrawable _circle = new GradientDrawable();
        private bool _isSelected;

        public GreenCircleWithImageSelectItem(Context context) : base(context)
        {
            Background = _circle;
        }

        public GreenCircleWithImageSelectItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Background = _circle;
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                Selected = value;
                // A width of 0 with a transparent colour hides the ring. The 2 dp width is turned
                // into pixels for the screen density.
                _circle.SetStroke(value ? (int)DimensionHelper.DpToPixels(2) : 0, value ? ColorHelper.Green : ColorHelper.Transparent);
            }
        }
    }
}
