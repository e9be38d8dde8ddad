// Stand-in for I18NPortable: localized strings from the "key = value" locale files embedded in an assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace I18NPortable
{
    public interface II18N
    {
        string this[string key] { get; }

        /// <summary>
        /// The current locale (a locale file's name without extension); setting it loads that locale
        /// </summary>
        string Locale { get; set; }

        II18N SetNotFoundSymbol(string symbol);

        II18N SetFallbackLocale(string locale);

        II18N SetThrowWhenKeyNotFound(bool enabled);

        II18N SetLogger(Action<string> output);

        II18N Init(Assembly hostAssembly);

        string Translate(string key, params object[] args);
    }

    public class I18N : II18N
    {
        private const string LocalesFolder = ".Locales.";
        private const string LocaleFileExtension = ".txt";

        private static readonly Lazy<I18N> Instance = new Lazy<I18N>(() => new I18N());

        private readonly Dictionary<string, string> _resourceNamesByLocale = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Dictionary<string, string>> _loadedLocales = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        private Assembly _hostAssembly;
        private string _locale;
        private string _fallbackLocale;
        private string _notFoundSymbol = "?";
        private bool _throwWhenKeyNotFound;
        private Action<string> _logger = text => { };

        public static II18N Current => Instance.Value;

        public string this[string key] => Translate(key);

        public string Locale
        {
            get => _locale;
            set
            {
                if (_hostAssembly != null && !_resourceNamesByLocale.ContainsKey(value ?? string.Empty))
                {
                    _logger($"I18N: locale '{value}' not found, keeping '{_locale}'");
                    return;
                }

                _locale = value;
                LoadLocale(value);
                _logger($"I18N: locale set to '{value}'");
            }
        }

        public II18N SetNotFoundSymbol(string symbol)
        {
            _notFoundSymbol = symbol ?? string.Empty;
            return this;
        }

        public II18N SetFallbackLocale(string locale)
        {
            _fallbackLocale = locale;
            return this;
        }

        public II18N SetThrowWhenKeyNotFound(bool enabled)
        {
            _throwWhenKeyNotFound = enabled;
            return this;
        }

        public II18N SetLogger(Action<string> output)
        {
            _logger = output ?? (text => { });
            return this;
        }

        /// <summary>
        /// Finds the locale files embedded under a Locales folder of the assembly and selects the fallback locale
        /// (or the first one found)
        /// </summary>
        public II18N Init(Assembly hostAssembly)
        {
            _hostAssembly = hostAssembly;
            _resourceNamesByLocale.Clear();
            _loadedLocales.Clear();
            foreach (var resourceName in hostAssembly.GetManifestResourceNames())
            {
                var folderIndex = resourceName.LastIndexOf(LocalesFolder, StringComparison.Ordinal);
                if (folderIndex >= 0 && resourceName.EndsWith(LocaleFileExtension, StringComparison.OrdinalIgnoreCase))
                {
                    var start = folderIndex + LocalesFolder.Length;
                    var locale = resourceName.Substring(start, resourceName.Length - start - LocaleFileExtension.Length);
                    _resourceNamesByLocale[locale] = resourceName;
                }
            }

            _logger($"I18N: found locales {string.Join(", ", _resourceNamesByLocale.Keys)}");
            // Picks the fallback locale if it was found, else the first locale found, and never
            // looks at the system's culture, unlike I18NPortable, whose Init first tries the
            // locale of the current UI culture and falls back only when that locale is not
            // supported.
            _locale = _fallbackLocale != null && _resourceNamesByLocale.ContainsKey(_fallbackLocale)
                ? _fallbackLocale
                : _resourceNamesByLocale.Keys.FirstOrDefault();
            return this;
        }

        /// <summary>
        /// The key's text in the current locale, else in the fallback locale, else the key between not-found symbols
        /// </summary>
        public string Translate(string key, params object[] args)
        {
            if (TryGetText(_locale, key, out var text) || TryGetText(_fallbackLocale, key, out text))
            {
                return args != null && args.Length > 0 ? string.Format(text, args) : text;
            }

            _logger($"I18N: key '{key}' not found in '{_locale}'");
            if (_throwWhenKeyNotFound)
            {
                throw new KeyNotFoundException($"[I18N] key '{key}' not found in the current locale '{_locale}'");
            }

            return $"{_notFoundSymbol}{key}{_notFoundSymbol}";
        }

        private bool TryGetText(string locale, string key, out string text)
        {
            text = null;
            var strings = LoadLocale(locale);
            return key != null && strings != null && strings.TryGetValue(key, out text);
        }

        private Dictionary<string, string> LoadLocale(string locale)
        {
            if (locale == null || !_resourceNamesByLocale.TryGetValue(locale, out var resourceName))
            {
                return null;
            }

            lock (_loadedLocales)
            {
                if (!_loadedLocales.TryGetValue(locale, out var strings))
                {
                    strings = new Dictionary<string, string>();
                    using (var stream = _hostAssembly.GetManifestResourceStream(resourceName))
                    using (var reader = new StreamReader(stream))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            line = line.Trim();
                            var separatorIndex = line.IndexOf('=');
                            if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal) || separatorIndex <= 0)
                            {
                                continue;
                            }

                            strings[line.Substring(0, separatorIndex).Trim()] = line.Substring(separatorIndex + 1).Trim();
                        }
                    }

                    _loadedLocales[locale] = strings;
                }

                return strings;
            }
        }
    }

    public static class I18NExtensions
    {
        public static string Translate(this string key, params object[] args) => I18N.Current.Translate(key, args);
    }
}
