/*
 * The same control as its base, built from the InputRowView layout with inputrow_content as its
 * edit box.
 */
using Android.Content;
using Android.Util;

namespace EvbeNex.Droid.Controls
{
    public class InputRow : ContentInputView
    {
        public InputRow(Context context) : this(context, null)
        {
        }

        public InputRow(Context context, IAttributeSet attrs)
            : base(context, attrs, Resource.Layout.InputRowView, Resource.Id.inputrow_content)
        {
        }
    }
}
