/*
 * An input control built from the InputFieldWithTitle layout, whose edit box has the id
 * inputfieldwithtitle_content.
 */
using Android.Content;
using Android.Util;

namespace EvbeNex.Droid.Controls
{
    public class InputFieldWithTitle : ContentInputView
    {
        /// <summary>
        /// Passes a null attribute set, for creation from code.
        /// </summary>
        public InputFieldWithTitle(Context context) : this(context, null)
        {
        }

        public InputFieldWithTitle(Context context, IAttributeSet attrs)
            : base(context, attrs, Resource.Layout.InputFieldWithTitle, Resource.Id.inputfieldwithtitle_content)
        {
        }
    }
}
