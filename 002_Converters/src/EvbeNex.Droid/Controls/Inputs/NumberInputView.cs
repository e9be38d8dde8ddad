/*
 * A layout holding a number edit box and a sum label, both inflated from the NumberInputView
 * layout. Each constructor runs Init, which inflates the layout, finds both views and subscribes
 * to the number's text changes. Those changes are raised as NumberValueChanged until Unsubscribe
 * is called.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvbeNex.Droid.Controls
{
    public class NumberInputView : LinearLayout
    {
        private EditText _numberEditText;
        private TextView _sumTextView;

        public event EventHandler NumberValueChanged;

        public NumberInputView(Context context) : base(context)
        {
            Init();
        }

        public NumberInputView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public string NumberValue
        {
            get => _numberEditText.Text;
            // Setting NumberValue from code also raises NumberValueChanged, since any text change
            // fires TextChanged.
            set => _numberEditText.Text = value;
        }

        public string SumValue
        {
            get => _sumTextView.Text;
            // SumValue is for display only, and setting it raises no event.
            set => _sumTextView.Text = value;
        }

        public void Unsubscribe()
        {
            _numberEditText.TextChanged -= OnNumberTextChanged;
        }

        private void Init()
        {
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.NumberInputView, this);
            _numberEditText = FindViewById<EditText>(Resource.Id.numberinputview_number);
            _sumTextView = FindViewById<TextView>(Resource.Id.numberinputview_sum);
            // The subscription comes after both views are found; if numberinputview_number is
            // absent from the layout, it fails on null.
            _numberEditText.TextChanged += OnNumberTextChanged;
        }

        private void OnNumberTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            NumberValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
