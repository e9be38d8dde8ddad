/*
 * Base for input controls that inflate a layout given by id into themselves and find their edit
 * box by a second id. Text changes in that box are forwarded as ContentChanged until Unsubscribe
 * is called.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvbeNex.Droid.Controls
{
    /// <summary>
    /// A layout with one edit box whose text is the Content; ContentChanged is raised as it is typed
    /// </summary>
    public abstract class ContentInputView : LinearLayout
    {
        private EditText _contentEditText;

        public event EventHandler ContentChanged;

        protected ContentInputView(Context context, IAttributeSet attrs, int layoutId, int contentId) : base(context, attrs)
        {
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // Inflating with this as root attaches the layout's views here, so the lookup below
            // can reach the edit box; if contentId is absent from the layout, subscribing fails on
            // null.
            inflater.Inflate(layoutId, this);
            _contentEditText = FindViewById<EditText>(contentId);
            _contentEditText.TextChanged += OnContentTextChanged;
        }

        public string Content
        {
            get => _contentEditText.Text;
            // Setting Content from code also raises ContentChanged, because TextChanged fires for
            // any change of text.
            set => _contentEditText.Text = value;
        }

        public void Unsubscribe()
        {
            _contentEditText.TextChanged -= OnContentTextChanged;
        }

        private void OnContentTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            ContentChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
