/*
 * Two-way MvvmCross target binding for an InputFieldWithTitle's Content text. Values from the view
 * model arrive through SetValueImpl. Edits in the view reach the view model only after
 * SubscribeToEvents hooks ContentChanged, whose handler passes the current Content on through
 * FireValueChanged. Dispose undoes that subscription.
 */
using System;
using System.Reflection;
using EvbeNex.Droid.Controls;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace EvbeNex.Droid.Bindings
{
    public class InputFieldWithTitleTargetBinding : MvxPropertyInfoTargetBinding<InputFieldWithTitle>
    {
        private bool _subscribed;

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public InputFieldWithTitleTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target, targetPropertyInfo)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            base.SetValueImpl(target, value);
            var view = target as InputFieldWithTitle;

            if (view is null)
                return;

            // Content is also assigned directly after the reflective base set. The value must be a
            // string or null, since any other type fails the cast.
            view.Content = (string)value;
        }

        public override void SubscribeToEvents()
        {
            var view = View;

            if (view is null)
            {
                return;
            }

            _subscribed = true;
            view.ContentChanged += HandlePropertyChanged;
        }

        private void HandlePropertyChanged(object sender, EventArgs e)
        {
            var view = View;

            if (view is null)
                return;

            FireValueChanged(view.Content);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                var view = View;
                // _subscribed stops Dispose from detaching a handler that SubscribeToEvents never
                // attached, or detaching it a second time.
                if (view != null && _subscribed)
                {
                    view.Unsubscribe();
                    view.ContentChanged -= HandlePropertyChanged;
                    _subscribed = false;
                }
            }
            base.Dispose(isDisposing);
        }
    }
}
