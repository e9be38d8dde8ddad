/*
 * Two-way binding between a NumberInputView's string NumberValue and a view-model property. The
 * view-model side arrives through SetValueImpl. The view side is reported by handling
 * NumberValueChanged once SubscribeToEvents has run, and FireValueChanged forwards the current
 * NumberValue. The _subscribed flag ties that subscription to its teardown in Dispose.
 */
using System;
using System.Reflection;
using EvbeNex.Droid.Controls;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace EvbeNex.Droid.Bindings
{
    public class NumberInputViewTargetBinding : MvxPropertyInfoTargetBinding<NumberInputView>
    {
        private bool _subscribed;

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public NumberInputViewTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target, targetPropertyInfo)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            base.SetValueImpl(target, value);
            var numberInputView = target as NumberInputView;

            if (numberInputView is null)
                return;

            // NumberValue is set from the value cast to string, so the bound view-model value must
            // already be text or null.
            numberInputView.NumberValue = (string)value;
        }

        public override void SubscribeToEvents()
        {
            var numberInputView = View;

            if (numberInputView is null)
            {
                return;
            }

            _subscribed = true;
            numberInputView.NumberValueChanged += HandlePropertyChanged;
        }

        private void HandlePropertyChanged(object sender, EventArgs e)
        {
            var numberInputView = View;

            if (numberInputView is null)
                return;

            FireValueChanged(numberInputView.NumberValue);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                var numberInputView = View;
                if (numberInputView != null && _subscribed)
                {
                    // Only when isDisposing is true and a handler was attached does this call
                    // Unsubscribe on the view, then remove the handler.
                    numberInputView.Unsubscribe();
                    numberInputView.NumberValueChanged -= HandlePropertyChanged;
                    _subscribed = false;
                }
            }
            base.Dispose(isDisposing);
        }
    }
}
