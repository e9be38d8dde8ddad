using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvbeNex.Droid.Controls
{
    public class InputFieldWithTitle : LinearLayout
    {
        private EditText _contentEditText;

        public event EventHandler ContentChanged;

        public InputFieldWithTitle(Context context) : base(context)
        {
            Init();
        }

        public InputFieldWithTitle(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public string Content
        {
            get => _contentEditText.Text;
            set => _contentEditText.Text = value;
        }

        public void Unsubscribe()
        {
            _contentEditText.TextChanged -= OnContentTextChanged;
        }

        private void Init()
        {
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.InputFieldWithTitle, this);
            _contentEditText = FindViewById<EditText>(Resource.Id.inputfieldwithtitle_content);
            _contentEditText.TextChanged += OnContentTextChanged;
        }

        private void OnContentTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            ContentChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
