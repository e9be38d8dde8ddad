// Stand-in for MvvmCross (core): a working IoC container with constructor injection and lazy singletons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Exceptions;

namespace MvvmCross.IoC
{
    public class MvxIoCContainer : IMvxIoCProvider
    {
        private readonly object _lock = new object();
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();
        private readonly Dictionary<Type, LazySingleton> _lazySingletonsByType = new Dictionary<Type, LazySingleton>();

        #region resolve

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool CanResolve(Type type)
        {
            lock (_lock)
            {
                return _resolvers.ContainsKey(type);
            }
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (!TryGetResolver(type, out var resolver))
            {
                throw new MvxIoCResolveException($"Failed to resolve type {type.FullName}");
            }

            return resolver();
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var found = TryResolve(typeof(T), out var result);
            resolved = result as T;
            return found;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            resolved = null;
            if (!TryGetResolver(type, out var resolver))
            {
                return false;
            }

            resolved = resolver();
            return true;
        }

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        /// <summary>
        /// Creates the type with the public constructor that has the most parameters the container can supply
        /// </summary>
        public object IoCConstruct(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                                   .OrderByDescending(c => c.GetParameters().Length);
            // Moves on to shorter constructors when a longer one's parameters can't all be
            // supplied, whereas MvvmCross's container takes only the constructor with the most
            // parameters and throws if it cannot fill them.
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                if (parameters.All(p => p.HasDefaultValue || CanResolve(p.ParameterType)))
                {
                    var arguments = parameters.Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue)
                                              .ToArray();
                    try
                    {
                        return constructor.Invoke(arguments);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw new MvxIoCResolveException($"Failed to construct {type.FullName}: {e.InnerException?.Message}", e.InnerException);
                    }
                }
            }

            throw new MvxIoCResolveException($"Failed to construct {type.FullName}: no public constructor whose parameters can all be resolved");
        }

        #endregion

        #region register

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
            => RegisterSingleton(typeof(TInterface), theObject);

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            var lazy = new LazySingleton(() => theConstructor());
            SetResolver(typeof(TInterface), lazy.GetValue);
        }

        public void RegisterSingleton(Type interfaceType, object theObject)
            => SetResolver(interfaceType, () => theObject);

        public void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => RegisterType(typeof(TInterface), typeof(TType));

        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
            => SetResolver(typeof(TInterface), () => constructor());

        public void RegisterType(Type interfaceType, Type constructedType)
            => SetResolver(interfaceType, () => IoCConstruct(constructedType));

        public void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => LazyConstructAndRegisterSingleton(typeof(TInterface), typeof(TType));

        /// <summary>
        /// One instance per implementation type, built on first use, shared by all the interfaces it is registered for
        /// </summary>
        public void LazyConstructAndRegisterSingleton(Type interfaceType, Type type)
        {
            LazySingleton lazy;
            lock (_lock)
            {
                if (!_lazySingletonsByType.TryGetValue(type, out lazy))
                {
                    lazy = new LazySingleton(() => IoCConstruct(type));
                    _lazySingletonsByType[type] = lazy;
                }
            }

            SetResolver(interfaceType, lazy.GetValue);
        }

        #endregion

        #region private methods

        private void SetResolver(Type type, Func<object> resolver)
        {
            lock (_lock)
            {
                _resolvers[type] = resolver;
            }
        }

        private bool TryGetResolver(Type type, out Func<object> resolver)
        {
            lock (_lock)
            {
                return _resolvers.TryGetValue(type, out resolver);
            }
        }

        #endregion

        /// <summary>
        /// Built once on first use; a failed construction is not kept, so a later resolve tries again
        /// </summary>
        private sealed class LazySingleton
        {
            private readonly object _lock = new object();
            private readonly Func<object> _factory;
            private object _value;
            private bool _isCreated;

            public LazySingleton(Func<object> factory)
            {
                _factory = factory;
            }

            public object GetValue()
            {
                lock (_lock)
                {
                    if (!_isCreated)
                    {
                        _value = _factory();
                        _isCreated = true;
                    }

                    return _value;
                }
            }
        }
    }
}
