// Stand-in for MvvmCross.Binding: the registry that makes the target binding for a target and a target name.
using System;
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterPropertyInfoBindingFactory(Type bindingType, Type targetType, string targetName);

        void RegisterCustomBindingFactory<TTarget>(string targetName, Func<TTarget, IMvxTargetBinding> creator) where TTarget : class;

        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
    }

    /// <summary>
    /// Registered factories first (by the target's type or its base types), then: an event runs a command,
    /// a property with a "{Name}Changed"/"{Name}Change" event binds two ways, any other property one way.
    /// </summary>
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly Dictionary<(Type, string), Func<object, IMvxTargetBinding>> _factories =
            new Dictionary<(Type, string), Func<object, IMvxTargetBinding>>();

        public void RegisterPropertyInfoBindingFactory(Type bindingType, Type targetType, string targetName)
        {
            _factories[(targetType, targetName)] = target =>
                (IMvxTargetBinding)Activator.CreateInstance(bindingType, target, target.GetType().GetProperty(targetName));
        }

        public void RegisterCustomBindingFactory<TTarget>(string targetName, Func<TTarget, IMvxTargetBinding> creator) where TTarget : class
        {
            _factories[(typeof(TTarget), targetName)] = target => creator((TTarget)target);
        }

        public bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
        {
            binding = null;
            if (target == null || string.IsNullOrEmpty(targetName))
            {
                return false;
            }

            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                if (_factories.TryGetValue((type, targetName), out var factory))
                {
                    binding = factory(target);
                    return binding != null;
                }
            }

            var targetType = target.GetType();
            var targetEvent = targetType.GetEvent(targetName, BindingFlags.Public | BindingFlags.Instance);
            if (targetEvent != null)
            {
                binding = new MvxEventCommandTargetBinding(target, targetEvent);
                return true;
            }

            var property = targetType.GetProperty(targetName, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                return false;
            }

            var changed = targetType.GetEvent(targetName + "Changed") ?? targetType.GetEvent(targetName + "Change");
            binding = changed != null && property.CanRead
                ? new MvxPropertyWithChangedEventTargetBinding(target, property, changed)
                : new MvxPropertyInfoTargetBinding(target, property);
            return true;
        }
    }
}
