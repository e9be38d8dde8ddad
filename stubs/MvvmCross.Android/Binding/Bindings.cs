// Stand-in for MvvmCross.Binding: a binding between a source path on the data context and a target binding, with its converter, and the named converters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using MvvmCross.Binding.Bindings.Source;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Converters;

namespace MvvmCross.Binding.Binders
{
    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);

        IMvxValueConverter Find(string name);
    }

    public class MvxValueConverterRegistry : IMvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>();

        public void AddOrOverwrite(string name, IMvxValueConverter converter)
        {
            lock (_converters)
            {
                _converters[name] = converter;
            }
        }

        public IMvxValueConverter Find(string name)
        {
            lock (_converters)
            {
                return name != null && _converters.TryGetValue(name, out var converter) ? converter : null;
            }
        }

        /// <summary>Adds every value converter class of the assembly by its name less "ValueConverter" or "Converter".</summary>
        public void Fill(Assembly assembly)
        {
            var types = assembly.GetTypes().Where(t => typeof(IMvxValueConverter).IsAssignableFrom(t)
                                                       && !t.IsAbstract && !t.IsGenericTypeDefinition
                                                       && t.GetConstructor(Type.EmptyTypes) != null);
            foreach (var type in types)
            {
                var name = type.Name;
                foreach (var suffix in new[] { "ValueConverter", "Converter" })
                {
                    if (name.EndsWith(suffix, StringComparison.Ordinal))
                    {
                        name = name.Substring(0, name.Length - suffix.Length);
                        break;
                    }
                }

                AddOrOverwrite(name, (IMvxValueConverter)Activator.CreateInstance(type));
            }
        }
    }
}

namespace MvvmCross.Binding.Bindings
{
    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { get; set; }
    }

    public class MvxBindingDescription
    {
        public string SourcePath { get; set; }

        public string TargetName { get; set; }

        public IMvxValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public object FallbackValue { get; set; }

        public MvxBindingMode Mode { get; set; }
    }

    /// <summary>Source to target (on the data context and each change along the source path), target to source (when the target reports a change), by the mode.</summary>
    public class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly MvxBindingDescription _description;
        private readonly IMvxTargetBinding _targetBinding;
        private readonly MvxSourcePath _source;
        private readonly MvxBindingMode _mode;
        private bool _updatingTarget;

        public MvxFullBinding(MvxBindingDescription description, IMvxTargetBinding targetBinding)
        {
            _description = description;
            _targetBinding = targetBinding;
            _mode = description.Mode == MvxBindingMode.Default ? targetBinding.DefaultMode : description.Mode;
            _source = new MvxSourcePath(description.SourcePath);
            if (_mode == MvxBindingMode.OneWay || _mode == MvxBindingMode.TwoWay)
            {
                _source.Changed += (sender, e) => UpdateTarget();
            }

            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
            {
                _targetBinding.SubscribeToEvents();
                _targetBinding.ValueChanged += OnTargetValueChanged;
            }
        }

        public object DataContext
        {
            get => _source.Root;
            set
            {
                _source.Root = value;
                if (_mode == MvxBindingMode.OneWayToSource)
                {
                    return;
                }

                UpdateTarget();
            }
        }

        public void Dispose()
        {
            _source.Dispose();
            _targetBinding.ValueChanged -= OnTargetValueChanged;
            _targetBinding.Dispose();
        }

        private void UpdateTarget()
        {
            var value = _source.TryGetValue(out var sourceValue) ? Convert(sourceValue) : _description.FallbackValue;
            // the view gets the change on its own thread, posted out of the context that raised it (a command's):
            // what the view starts then is not that context's work
            var raisingContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            _updatingTarget = true;
            try
            {
                _targetBinding.SetValue(value);
            }
            finally
            {
                _updatingTarget = false;
                SynchronizationContext.SetSynchronizationContext(raisingContext);
            }
        }

        private object Convert(object sourceValue)
        {
            var converter = _description.Converter;
            return converter == null
                ? sourceValue
                : converter.Convert(sourceValue, _targetBinding.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
        }

        private void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (_updatingTarget || _source.Root == null)
            {
                return;
            }

            var value = e.Value;
            if (_description.Converter != null)
            {
                value = _description.Converter.ConvertBack(value, typeof(object), _description.ConverterParameter, CultureInfo.CurrentUICulture);
            }

            _source.SetValue(value);
        }
    }
}
