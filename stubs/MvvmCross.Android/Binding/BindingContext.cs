// Stand-in for MvvmCross.Binding.BindingContext: binding contexts and fluent binding sets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }

    public interface IMvxBindingContext : IMvxDataConsumer
    {
        event EventHandler DataContextChanged;

        void RegisterBinding(object target, IMvxUpdateableBinding binding);

        void DelayBind(Action action);

        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<(object Target, IMvxUpdateableBinding Binding)> _bindings = new List<(object, IMvxUpdateableBinding)>();
        private readonly List<Action> _delayedActions = new List<Action>();
        private object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            _dataContext = dataContext;
        }

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get => _dataContext;
            set
            {
                if (ReferenceEquals(_dataContext, value))
                {
                    return;
                }

                _dataContext = value;
                foreach (var entry in _bindings.ToList())
                {
                    entry.Binding.DataContext = value;
                }

                if (value != null)
                {
                    RunDelayedActions();
                }

                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public IReadOnlyList<IMvxUpdateableBinding> Bindings => _bindings.Select(b => b.Binding).ToList();

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            _bindings.Add((target, binding));
            if (_dataContext != null)
            {
                binding.DataContext = _dataContext;
            }
        }

        /// <summary>Runs the action once there is a data context (now, if there is one).</summary>
        public void DelayBind(Action action)
        {
            _delayedActions.Add(action);
            if (_dataContext != null)
            {
                RunDelayedActions();
            }
        }

        public void ClearAllBindings()
        {
            foreach (var entry in _bindings)
            {
                entry.Binding.Dispose();
            }

            _bindings.Clear();
        }

        private void RunDelayedActions()
        {
            var actions = _delayedActions.ToList();
            _delayedActions.Clear();
            foreach (var action in actions)
            {
                action();
            }
        }
    }

    /// <summary>Makes the context the current one while inflating; one context is current here at a time, so it only marks the scope.</summary>
    public sealed class MvxBindingContextStackRegistration<TBindingContext> : IDisposable
    {
        public MvxBindingContextStackRegistration(TBindingContext toRegister)
        {
            Current = toRegister;
        }

        public TBindingContext Current { get; private set; }

        public void Dispose()
        {
            Current = default;
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwningTarget, TSource> CreateBindingSet<TOwningTarget, TSource>(this TOwningTarget view)
            where TOwningTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TOwningTarget, TSource>(view);
        }

        public static void DelayBind(this IMvxBindingContextOwner owner, Action action)
        {
            owner.BindingContext.DelayBind(action);
        }

        public static void ClearAllBindings(this IMvxBindingContextOwner owner)
        {
            owner.BindingContext.ClearAllBindings();
        }
    }

    /// <summary>Collects bindings of targets to the owner's view model (TSource); Apply makes them and registers them in the owner's binding context.</summary>
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _owner;
        private readonly List<IMvxApplicable> _descriptions = new List<IMvxApplicable>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind()
        {
            return Bind(_owner);
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(_owner, childTarget);
            _descriptions.Add(description);
            return description;
        }

        public void Apply()
        {
            foreach (var description in _descriptions)
            {
                description.Apply();
            }

            _descriptions.Clear();
        }
    }

    public interface IMvxApplicable
    {
        void Apply();
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : IMvxApplicable where TTarget : class
    {
        private readonly IMvxBindingContextOwner _owner;
        private readonly TTarget _target;
        private readonly MvxBindingDescription _description = new MvxBindingDescription();

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            _description.TargetName = targetPropertyName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            _description.TargetName = MvxPropertyPath.From(targetPropertyPath.Body);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            _description.SourcePath = sourcePropertyPath;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            _description.SourcePath = MvxPropertyPath.From(sourceProperty.Body);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TValueConverter>(object converterParameter = null)
            where TValueConverter : IMvxValueConverter, new()
        {
            return WithConversion(new TValueConverter(), converterParameter);
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            _description.Converter = converter;
            _description.ConverterParameter = converterParameter;
            return this;
        }

        /// <summary>A converter registered by name (the converter's class name less "ValueConverter").</summary>
        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            var registry = Mvx.IoCProvider.Resolve<IMvxValueConverterRegistry>();
            var converter = registry.Find(converterName) ?? throw new InvalidOperationException($"No value converter named {converterName}");
            return WithConversion(converter, converterParameter);
        }

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            _description.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => Mode(MvxBindingMode.TwoWay);

        public void Apply()
        {
            var registry = Mvx.IoCProvider.CanResolve<IMvxTargetBindingFactoryRegistry>()
                ? Mvx.IoCProvider.Resolve<IMvxTargetBindingFactoryRegistry>()
                : new MvxTargetBindingFactoryRegistry();
            var targetName = _description.TargetName ?? MvxDefaultBindingNames.For(_target);
            if (!registry.TryCreateBinding(_target, targetName, out var targetBinding))
            {
                // An unbindable target throws here; MvvmCross instead logs a warning that it
                // failed to create the target binding and leaves that binding inactive.
                throw new InvalidOperationException($"{_target.GetType().Name} has no target '{targetName}' to bind");
            }

            _owner.BindingContext.RegisterBinding(_target, new MvxFullBinding(_description, targetBinding));
        }
    }

    internal static class MvxDefaultBindingNames
    {
        /// <summary>What a binding without For() binds: a view's click, text or items; otherwise the target's DataContext.</summary>
        public static string For(object target)
        {
            foreach (var name in new[] { "ItemsSource", "Text", "Click" })
            {
                if (target.GetType().GetProperty(name) != null || target.GetType().GetEvent(name) != null)
                {
                    return name;
                }
            }

            return "DataContext";
        }
    }

    internal static class MvxPropertyPath
    {
        /// <summary>The path of a lambda's body: vm => vm.A.B[2].C gives "A.B[2].C".</summary>
        public static string From(Expression expression)
        {
            var parts = new List<string>();
            var current = expression;
            while (true)
            {
                switch (current)
                {
                    case UnaryExpression unary when unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked:
                        current = unary.Operand;
                        continue;
                    case MemberExpression member:
                        parts.Insert(0, member.Member.Name);
                        current = member.Expression;
                        continue;
                    case MethodCallExpression call when call.Method.Name == "get_Item" && call.Arguments.Count == 1:
                        parts.Insert(0, "[" + Evaluate(call.Arguments[0]) + "]");
                        current = call.Object;
                        continue;
                    case BinaryExpression binary when binary.NodeType == ExpressionType.ArrayIndex:
                        parts.Insert(0, "[" + Evaluate(binary.Right) + "]");
                        current = binary.Left;
                        continue;
                    case ParameterExpression _:
                    case null:
                        return string.Join(".", parts).Replace(".[", "[");
                    default:
                        throw new ArgumentException($"Cannot bind to {expression}");
                }
            }
        }

        private static object Evaluate(Expression expression)
        {
            return Expression.Lambda(expression).Compile().DynamicInvoke();
        }
    }
}

namespace MvvmCross.Base
{
    public static class MvxObjectExtensions
    {
        /// <summary>Disposes the object if it is IDisposable (for an array: each item).</summary>
        public static void DisposeIfDisposable(this object thing)
        {
            // Array items are disposed one by one here; MvvmCross's DisposeIfDisposable only
            // disposes the object itself when it is IDisposable.
            if (thing is Array items)
            {
                foreach (var item in items)
                {
                    item.DisposeIfDisposable();
                }

                return;
            }

            (thing as IDisposable)?.Dispose();
        }
    }
}
