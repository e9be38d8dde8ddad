/*
 * A TextView that takes its typeface from an integer style attribute mapped to bundled Roboto font
 * assets and can show HTML markup. HTML is converted to a spanned string through the platform Html
 * parser. The parser call depends on the running API level.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using Java.Lang;

namespace EvbeNex.Droid.Controls
{
    public class CustomTextView : global::Android.Widget.TextView
    {
        private const int Regular = 0;
        private const int Bold = 1;
        private const int Italic = 2;
        private const int Light = 3;
        private const int Medium = 4;
        private const int Thin = 5;

        /// <summary>
        /// Only the XML constructor exists, so the typeface is always chosen from attributes.
        /// </summary>
        public CustomTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomTextView, 0, 0);
            // A missing attribute gives 0, which selects roboto-regular. Values outside 0–5 leave
            // the default typeface.
            var typeStyle = styledAttributes.GetInteger(0, 0);
            switch (typeStyle)
            {
                case Regular:
                    // Each asset typeface is set with a Normal style flag, so the weight comes
                    // from the font file itself.
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-regular.ttf"), TypefaceStyle.Normal);
                    break;
                case Bold:
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-bold.ttf"), TypefaceStyle.Normal);
                    break;
                case Italic:
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-italic.ttf"), TypefaceStyle.Normal);
                    break;
                case Light:
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-light.ttf"), TypefaceStyle.Normal);
                    break;
                case Medium:
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-medium.ttf"), TypefaceStyle.Normal);
                    break;
                case Thin:
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-thin.ttf"), TypefaceStyle.Normal);
                    break;
            }
        }

        /// <summary>
        /// Write-only. Binding null is ignored and keeps the current text.
        /// </summary>
        public string HtmlText
        {
            set
            {
                if (value != null)
                {
                    // API 24 and later take the overload with FromHtmlOptions. ModeLegacy keeps
                    // block elements separated as they are with the older single-argument call.
                    ISpanned result = (int)Build.VERSION.SdkInt >= 24
                        ? Html.FromHtml(value, FromHtmlOptions.ModeLegacy)
                        : Html.FromHtml(value);
                    // Spannable buffer type lets the spans from the parsed HTML stay on the text.
                    base.SetText(result, BufferType.Spannable);
                }
            }
        }
    }
}
