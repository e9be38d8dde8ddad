/*
 * Builds a RelativeLayout whose background is a GradientDrawable with rounded corners chosen by a
 * layout attribute, a one-pixel white stroke and a fill colour. The attribute constructor reads
 * the corner position, radius and colour before Init uses them. The context-only constructor
 * leaves all three at default values.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace EvbeNex.Droid.Controls
{
    public class CustomButton : RelativeLayout
    {
        private GradientDrawable _shape;
        /// <summary>
        /// Selector read from styled attribute index 0. Init recognises 0, 5, 10 and 15.
        /// </summary>
        private int _cornerPosition;
        private float _cornerRadius;
        private Color _groundColor;

        /// <summary>
        /// Write-only. It recolours the drawable built by Init, so it must not be used before a
        /// constructor has run.
        /// </summary>
        public Color GroundColor
        {
            set
            {
                _shape.SetColor((int)value);
                Background = _shape;
            }
        }

        public CustomButton(Context context) : base(context)
        {
            Init(context);
        }

        public CustomButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Indices 0, 1 and 2 map to the entries of the custom_button styleable in declaration
            // order.
            TypedArray styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.custom_button);
            _cornerPosition = styledAttributes.GetInt(0, 0);
            _cornerRadius = styledAttributes.GetDimension(1, 0);
            _groundColor = styledAttributes.GetColor(2, (int)Color.Transparent);
            Init(context);
        }

        private void Init(Context context)
        {
            _shape = new GradientDrawable();

            // Each radii array holds x/y pairs for top-left, top-right, bottom-right and
            // bottom-left. For example, 5 rounds only the left two corners by 10 px, and 10 rounds
            // only the right two. Any value not listed keeps the drawable's default corners.
            switch (_cornerPosition)
            {
                // An array of zeros, so no corner is rounded.
                case 0:
                    _shape.SetCornerRadii(new float[10]);
                    break;
                case 5:
                    _shape.SetCornerRadius(_cornerRadius);
                    _shape.SetCornerRadii(new[] { 10f, 10f, 0f, 0f, 0f, 0f, 10f, 10f });
                    break;
                case 10:
                    _shape.SetCornerRadius(_cornerRadius);
                    _shape.SetCornerRadii(new[] { 0f, 0f, 10f, 10f, 10f, 10f, 0f, 0f });
                    break;
                case 15:
                    _shape.SetCornerRadii(new[] { 10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f });
                    break;
            }

            // The stroke and fill are applied whatever corner case was chosen.
            _shape.SetStroke(1, Color.White);
            _shape.SetColor((int)_groundColor);
            Background = _shape;
        }
    }
}
