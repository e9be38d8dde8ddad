// Stand-in for MvvmCross.Binding: reading and writing a source path ("Product.Name", "Items[2].Title", "Strings[Key]") on the data context, following its changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Bindings.Source
{
    public class MvxSourcePath : IDisposable
    {
        private static readonly Regex Segment = new Regex(@"^(?<name>[^\[\]]*)(\[(?<index>[^\]]*)\])*$");
        private readonly List<(string Name, string[] Indexes)> _steps = new List<(string, string[])>();
        private readonly List<(INotifyPropertyChanged Source, int Step)> _subscribed = new List<(INotifyPropertyChanged, int)>();
        private object _root;

        public MvxSourcePath(string path)
        {
            Path = path ?? string.Empty;
            foreach (var part in SplitPath(Path))
            {
                var match = Segment.Match(part);
                var indexes = match.Groups["index"].Captures.Cast<Capture>().Select(c => c.Value.Trim().Trim('\'', '"')).ToArray();
                _steps.Add((match.Groups["name"].Value.Trim(), indexes));
            }
        }

        public string Path { get; }

        /// <summary>Raised when any object along the path announces a change of the property the path reads.</summary>
        public event EventHandler Changed;

        public object Root
        {
            get => _root;
            set
            {
                _root = value;
                Resubscribe();
            }
        }

        public bool TryGetValue(out object value)
        {
            value = _root;
            foreach (var step in _steps)
            {
                if (!TryStep(value, step, out value))
                {
                    return false;
                }
            }

            return true;
        }

        public void SetValue(object value)
        {
            if (_steps.Count == 0)
            {
                return;
            }

            var owner = _root;
            for (var i = 0; i < _steps.Count - 1; i++)
            {
                if (!TryStep(owner, _steps[i], out owner))
                {
                    return;
                }
            }

            var last = _steps[_steps.Count - 1];
            if (owner == null)
            {
                return;
            }

            if (last.Indexes.Length == 0)
            {
                var property = owner.GetType().GetProperty(last.Name);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(owner, MvxValueConversion.ToType(value, property.PropertyType));
                }

                return;
            }

            if (!string.IsNullOrEmpty(last.Name) && !TryStep(owner, (last.Name, new string[0]), out owner))
            {
                return;
            }

            for (var i = 0; i < last.Indexes.Length - 1; i++)
            {
                owner = Index(owner, last.Indexes[i]);
            }

            var indexer = FindIndexer(owner);
            if (indexer != null && indexer.CanWrite)
            {
                var key = MvxValueConversion.ToType(last.Indexes[last.Indexes.Length - 1], indexer.GetIndexParameters()[0].ParameterType);
                indexer.SetValue(owner, MvxValueConversion.ToType(value, indexer.PropertyType), new[] { key });
            }
        }

        public void Dispose()
        {
            Unsubscribe();
            _root = null;
        }

        private static IEnumerable<string> SplitPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.Trim() == ".")
            {
                yield break;
            }

            var depth = 0;
            var start = 0;
            for (var i = 0; i < path.Length; i++)
            {
                if (path[i] == '[')
                {
                    depth++;
                }
                else if (path[i] == ']')
                {
                    depth--;
                }
                else if (path[i] == '.' && depth == 0)
                {
                    yield return path.Substring(start, i - start);
                    start = i + 1;
                }
            }

            yield return path.Substring(start);
        }

        private static bool TryStep(object owner, (string Name, string[] Indexes) step, out object value)
        {
            value = null;
            if (owner == null)
            {
                return false;
            }

            value = owner;
            if (!string.IsNullOrEmpty(step.Name))
            {
                var property = owner.GetType().GetProperty(step.Name, BindingFlags.Public | BindingFlags.Instance);
                if (property == null)
                {
                    return false;
                }

                value = property.GetValue(owner);
            }

            foreach (var index in step.Indexes)
            {
                if (value == null)
                {
                    return false;
                }

                value = Index(value, index);
            }

            return true;
        }

        private static object Index(object owner, string index)
        {
            var indexer = FindIndexer(owner);
            if (indexer == null)
            {
                return owner is System.Collections.IEnumerable items && int.TryParse(index, out var position)
                    ? items.Cast<object>().ElementAtOrDefault(position)
                    : null;
            }

            var key = MvxValueConversion.ToType(index, indexer.GetIndexParameters()[0].ParameterType);
            if (owner is System.Collections.IList list && key is int i && (i < 0 || i >= list.Count))
            {
                return null;
            }

            return indexer.GetValue(owner, new[] { key });
        }

        private static PropertyInfo FindIndexer(object owner)
        {
            var type = owner.GetType();
            var candidates = type.GetProperties().Where(p => p.GetIndexParameters().Length == 1).ToList();
            if (candidates.Count == 0)
            {
                candidates = type.GetInterfaces().SelectMany(i => i.GetProperties()).Where(p => p.GetIndexParameters().Length == 1).ToList();
            }

            return candidates.FirstOrDefault(p => p.GetIndexParameters()[0].ParameterType == typeof(string))
                   ?? candidates.FirstOrDefault(p => p.GetIndexParameters()[0].ParameterType == typeof(int))
                   ?? candidates.FirstOrDefault();
        }

        private void Resubscribe()
        {
            Unsubscribe();
            var owner = _root;
            for (var i = 0; i < _steps.Count; i++)
            {
                if (owner is INotifyPropertyChanged notifying)
                {
                    notifying.PropertyChanged += OnPropertyChanged;
                    _subscribed.Add((notifying, i));
                }

                if (!TryStep(owner, _steps[i], out owner))
                {
                    break;
                }
            }
        }

        private void Unsubscribe()
        {
            foreach (var subscription in _subscribed)
            {
                subscription.Source.PropertyChanged -= OnPropertyChanged;
            }

            _subscribed.Clear();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var index = _subscribed.FindIndex(subscription => ReferenceEquals(subscription.Source, sender));
            if (index < 0)
            {
                return;
            }

            var name = _steps[_subscribed[index].Step].Name;
            var matches = string.IsNullOrEmpty(e.PropertyName)
                          || e.PropertyName == name
                          || (string.IsNullOrEmpty(name) && e.PropertyName == "Item[]");
            if (!matches)
            {
                return;
            }

            Resubscribe();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
