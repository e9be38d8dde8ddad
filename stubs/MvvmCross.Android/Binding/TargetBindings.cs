// Stand-in for MvvmCross.Binding: target bindings (what a binding sets on a view, and what the view reports back).
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }

        MvxBindingMode DefaultMode { get; }

        void SetValue(object value);

        void SubscribeToEvents();

        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target)
        {
            Target = target;
        }

        protected object Target { get; }

        public abstract Type TargetType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        public abstract void SetValue(object value);

        public virtual void SubscribeToEvents()
        {
        }

        protected void FireValueChanged(object newValue)
        {
            ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));
        }

        /// <summary>
        /// Only Dispose(true) runs here. This stub has no finalizer and does not call
        /// GC.SuppressFinalize, unlike the real MvxBinding base, whose finalizer calls
        /// Dispose(false).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool isDisposing)
        {
        }
    }

    /// <summary>Sets a property of the target.</summary>
    public class MvxPropertyInfoTargetBinding : MvxTargetBinding
    {
        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target)
        {
            TargetPropertyInfo = targetPropertyInfo;
        }

        public PropertyInfo TargetPropertyInfo { get; }

        public override Type TargetType => TargetPropertyInfo.PropertyType;

        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null)
            {
                return;
            }

            SetValueImpl(target, MvxValueConversion.ToType(value, TargetType));
        }

        protected virtual void SetValueImpl(object target, object value)
        {
            if (TargetPropertyInfo.CanWrite)
            {
                TargetPropertyInfo.SetValue(target, value);
            }
        }
    }

    public class MvxPropertyInfoTargetBinding<TView> : MvxPropertyInfoTargetBinding where TView : class
    {
        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target, targetPropertyInfo)
        {
        }

        protected TView View => Target as TView;
    }

    /// <summary>A property whose change the target announces by an event named after it ("Text" by TextChanged, "Checked" by CheckedChange...): two-way.</summary>
    public class MvxPropertyWithChangedEventTargetBinding : MvxPropertyInfoTargetBinding
    {
        private readonly EventInfo _changedEvent;
        private Delegate _handler;

        public MvxPropertyWithChangedEventTargetBinding(object target, PropertyInfo targetPropertyInfo, EventInfo changedEvent)
            : base(target, targetPropertyInfo)
        {
            _changedEvent = changedEvent;
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public override void SubscribeToEvents()
        {
            var method = GetType().GetMethod(nameof(OnChanged), BindingFlags.NonPublic | BindingFlags.Instance);
            _handler = MvxEventHandlers.Create(_changedEvent.EventHandlerType, this, method);
            _changedEvent.AddEventHandler(Target, _handler);
        }

        private void OnChanged()
        {
            FireValueChanged(TargetPropertyInfo.GetValue(Target));
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _handler != null)
            {
                _changedEvent.RemoveEventHandler(Target, _handler);
                _handler = null;
            }

            base.Dispose(isDisposing);
        }
    }

    /// <summary>Runs the bound command when the target raises the event (Click, LongClick, ItemClick...).</summary>
    public class MvxEventCommandTargetBinding : MvxTargetBinding
    {
        private readonly EventInfo _event;
        private Delegate _handler;
        private ICommand _command;

        public MvxEventCommandTargetBinding(object target, EventInfo targetEvent) : base(target)
        {
            _event = targetEvent;
            var method = GetType().GetMethod(nameof(OnRaised), BindingFlags.NonPublic | BindingFlags.Instance);
            _handler = MvxEventHandlers.Create(_event.EventHandlerType, this, method);
            _event.AddEventHandler(target, _handler);
        }

        public override Type TargetType => typeof(ICommand);

        public override void SetValue(object value)
        {
            _command = value as ICommand;
        }

        private void OnRaised(object argument)
        {
            var command = _command;
            if (command != null && command.CanExecute(argument))
            {
                command.Execute(argument);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _handler != null)
            {
                _event.RemoveEventHandler(Target, _handler);
                _handler = null;
            }

            base.Dispose(isDisposing);
        }
    }

    internal static class MvxEventHandlers
    {
        /// <summary>A delegate of the event's handler type that calls method (with the event args' item for item clicks, else null).</summary>
        public static Delegate Create(Type handlerType, object owner, MethodInfo method)
        {
            var invoke = handlerType.GetMethod("Invoke");
            var parameters = Array.ConvertAll(invoke.GetParameters(), p => System.Linq.Expressions.Expression.Parameter(p.ParameterType, p.Name));
            var call = method.GetParameters().Length == 0
                ? System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(owner), method)
                : System.Linq.Expressions.Expression.Call(
                    System.Linq.Expressions.Expression.Constant(owner),
                    method,
                    System.Linq.Expressions.Expression.Call(typeof(MvxEventHandlers).GetMethod(nameof(Argument), BindingFlags.NonPublic | BindingFlags.Static),
                        parameters.Length > 1 ? (System.Linq.Expressions.Expression)System.Linq.Expressions.Expression.Convert(parameters[1], typeof(object)) : System.Linq.Expressions.Expression.Constant(null)));
            return System.Linq.Expressions.Expression.Lambda(handlerType, call, parameters).Compile();
        }

        private static object Argument(object eventArgs)
        {
            var item = eventArgs?.GetType().GetProperty("Item");
            return item?.GetValue(eventArgs);
        }
    }

    internal static class MvxValueConversion
    {
        /// <summary>The value made fit for a property of this type (null to default, numbers and strings converted).</summary>
        public static object ToType(object value, Type type)
        {
            if (type == null || type == typeof(object))
            {
                return value;
            }

            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }

            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            if (underlying == typeof(string))
            {
                return System.Convert.ToString(value, CultureInfo.CurrentCulture);
            }

            try
            {
                if (underlying.IsEnum)
                {
                    return value is string text ? Enum.Parse(underlying, text) : Enum.ToObject(underlying, value);
                }

                return System.Convert.ChangeType(value, underlying, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }
    }
}
