// Stand-in for the Android device (stubs/AndroidHost): part of the console host that starts the app and plays taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace AndroidHost
{
    /// <summary>
    /// Reads view models by reflection: prints their readable properties, lists and commands; follows property
    /// paths with indexes (Items[2].ClickCommand); turns typed text into a property's type
    /// </summary>
    public static class ViewModelPrinter
    {
        private const int MaxItems = 40;
        private const int MaxItemProperties = 8;
        private const int MaxText = 60;
        private const string BaseViewModelNamespace = "EvbeNex.Core.ViewModels.Base";
        private static readonly Regex Segment = new Regex(@"^(\w+)((?:\[\d+\])*)$");

        #region printing

        public static void Print(object viewModel, string kind)
        {
            Console.WriteLine($"== {viewModel.GetType().Name} ({kind}) ==");
            var commands = new List<string>();
            foreach (var property in ReadableProperties(viewModel.GetType()))
            {
                if (typeof(ICommand).IsAssignableFrom(property.PropertyType))
                {
                    commands.Add(property.Name);
                    continue;
                }

                PrintProperty(viewModel, property);
            }

            Console.WriteLine("  commands: " + string.Join(", ", commands));
        }

        /// <summary>
        /// The named properties only (e.g. those that changed), under the heading if one is given and any is printed
        /// </summary>
        public static void PrintProperties(object viewModel, IEnumerable<string> names, string heading = null)
        {
            foreach (var name in names)
            {
                var property = ReadableProperties(viewModel.GetType()).FirstOrDefault(x => x.Name == name);
                if (property != null && !typeof(ICommand).IsAssignableFrom(property.PropertyType))
                {
                    if (heading != null)
                    {
                        Console.WriteLine(heading);
                        heading = null;
                    }

                    PrintProperty(viewModel, property);
                }
            }
        }

        private static void PrintProperty(object owner, PropertyInfo property)
        {
            var value = Get(owner, property, out var error);
            if (error != null)
            {
                Console.WriteLine($"  {property.Name} = <{error}>");
            }
            else if (IsSimple(property.PropertyType) || value == null && !property.PropertyType.IsInterface)
            {
                Console.WriteLine($"  {property.Name} = {Format(value)}");
            }
            else if (value is IEnumerable items && !(value is string))
            {
                var list = items.Cast<object>().ToList();
                Console.WriteLine($"  {property.Name}: {list.Count} item(s)");
                for (var i = 0; i < list.Count && i < MaxItems; i++)
                {
                    Console.WriteLine($"    [{i}] {Brief(list[i])}");
                }

                if (list.Count > MaxItems)
                {
                    Console.WriteLine($"    … {list.Count - MaxItems} more");
                }
            }
            else if (value != null && IsAppType(value.GetType()) && !property.PropertyType.IsInterface)
            {
                Console.WriteLine($"  {property.Name} = {value.GetType().Name} {{ {Brief(value)} }}");
            }
        }

        /// <summary>
        /// One line: the item's own simple properties (not the labels of the view model bases), then its command names
        /// </summary>
        private static string Brief(object item)
        {
            if (item == null || IsSimple(item.GetType()))
            {
                return Format(item);
            }

            var properties = ReadableProperties(item.GetType())
                .Where(x => x.DeclaringType.Namespace != BaseViewModelNamespace && !(x.DeclaringType.Namespace ?? string.Empty).StartsWith("MvvmCross"))
                .ToList();
            var values = properties.Where(x => IsSimple(x.PropertyType))
                .Select(x => $"{x.Name}={Format(Get(item, x, out var error) ?? (error != null ? $"<{error}>" : null))}")
                .Take(MaxItemProperties);
            var commands = properties.Where(x => typeof(ICommand).IsAssignableFrom(x.PropertyType)).Select(x => x.Name).ToList();
            return string.Join(", ", values) + (commands.Count > 0 ? " | " + string.Join(", ", commands) : string.Empty);
        }

        internal static string Format(object value)
        {
            switch (value)
            {
                case null:
                    return "null";
                case DateTime dateTime:
                    return dateTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    var text = value.ToString().Replace("\r", "").Replace("\n", "\\n");
                    return text.Length > MaxText ? text.Substring(0, MaxText) + "…" : text;
            }
        }

        #endregion

        #region reading

        public static object Read(object owner, string propertyName)
        {
            var property = owner.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            return property == null ? null : Get(owner, property, out var error);
        }

        public static bool ReadBool(object owner, string propertyName) => Read(owner, propertyName) is bool value && value;

        private static IEnumerable<PropertyInfo> ReadableProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.CanRead && x.GetMethod.IsPublic && x.GetIndexParameters().Length == 0)
                .GroupBy(x => x.Name)
                .Select(x => x.First());
        }

        private static object Get(object owner, PropertyInfo property, out string error)
        {
            error = null;
            try
            {
                return property.GetValue(owner);
            }
            catch (TargetInvocationException e)
            {
                error = e.InnerException?.GetType().Name ?? e.GetType().Name;
                return null;
            }
        }

        internal static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type.IsValueType || type == typeof(string);
        }

        private static bool IsAppType(Type type) => type.Namespace != null && type.Namespace.StartsWith("EvbeNex");

        #endregion

        #region paths and values

        /// <summary>
        /// Follows "A.B[2].C" from root; throws with a readable message when a step is missing
        /// </summary>
        public static object Resolve(object root, string path)
        {
            var current = root;
            foreach (var part in path.Split('.'))
            {
                current = Step(current, part, out var unused1, out var unused2);
            }

            return current;
        }

        /// <summary>
        /// The object that holds the last property of the path, and that property
        /// </summary>
        public static PropertyInfo ResolveProperty(object root, string path, out object owner)
        {
            var parts = path.Split('.');
            owner = root;
            for (var i = 0; i < parts.Length - 1; i++)
            {
                owner = Step(owner, parts[i], out var unused1, out var unused2);
            }

            var property = owner.GetType().GetProperty(parts.Last(), BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                throw new InvalidOperationException($"{owner.GetType().Name} has no property {parts.Last()}");
            }

            return property;
        }

        private static object Step(object current, string part, out string name, out PropertyInfo property)
        {
            var match = Segment.Match(part);
            if (current == null || !match.Success)
            {
                throw new InvalidOperationException(current == null ? $"null before {part}" : $"cannot read '{part}'");
            }

            name = match.Groups[1].Value;
            property = current.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                throw new InvalidOperationException($"{current.GetType().Name} has no property {name}");
            }

            var value = property.GetValue(current);
            foreach (Match index in Regex.Matches(match.Groups[2].Value, @"\[(\d+)\]"))
            {
                var position = int.Parse(index.Groups[1].Value);
                var items = (value as IEnumerable)?.Cast<object>().ToList() ?? throw new InvalidOperationException($"{name} is not a list");
                if (position >= items.Count)
                {
                    throw new InvalidOperationException($"{name} has {items.Count} item(s), no [{position}]");
                }

                value = items[position];
            }

            return value;
        }

        /// <summary>
        /// Typed text as the given type: text, numbers, booleans, enums, dates, Guids; empty text is null for nullable types
        /// </summary>
        public static object Convert(string text, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null && string.IsNullOrEmpty(text))
            {
                return null;
            }

            type = underlying ?? type;
            if (type == typeof(string) || type == typeof(object))
            {
                return text;
            }

            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }

            if (type == typeof(Guid))
            {
                return Guid.Parse(text);
            }

            if (type == typeof(DateTime))
            {
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            }

            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
