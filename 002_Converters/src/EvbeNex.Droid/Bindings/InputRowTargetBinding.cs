/*
 * Keeps an InputRow's Content in two-way sync with a view-model string. SetValueImpl pushes the
 * bound value into the row. Once SubscribeToEvents attaches to ContentChanged, each change is
 * reported back with the row's current Content. Dispose detaches the handler only if it was
 * attached.
 */
using System;
using System.Reflection;
using EvbeNex.Droid.Controls;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace EvbeNex.Droid.Bindings
{
    public class InputRowTargetBinding : MvxPropertyInfoTargetBinding<InputRow>
    {
        private bool _subscribed;

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public InputRowTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target, targetPropertyInfo)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            base.SetValueImpl(target, value);
            var inputRow = target as InputRow;

            if (inputRow is null)
                return;

            // The cast needs a string or null value; any other type throws InvalidCastException
            // here.
            inputRow.Content = (string)value;
        }

        public override void SubscribeToEvents()
        {
            var inputRow = View;

            if (inputRow is null)
            {
                return;
            }

            // The flag tells Dispose there is a handler to remove. If View is null, nothing is
            // attached and the flag stays false.
            _subscribed = true;
            inputRow.ContentChanged += HandlePropertyChanged;
        }

        private void HandlePropertyChanged(object sender, EventArgs e)
        {
            var inputRow = View;

            if (inputRow is null)
                return;

            FireValueChanged(inputRow.Content);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                var inputRow = View;
                if (inputRow != null && _subscribed)
                {
                    inputRow.Unsubscribe();
                    inputRow.ContentChanged -= HandlePropertyChanged;
                    _subscribed = false;
                }
            }
            base.Dispose(isDisposing);
        }
    }
}
