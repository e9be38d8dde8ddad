// Stand-in for Mono.Android's Java namespaces (Java.Lang, Java.IO) as called by the Android part.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>A Java string (e.g. a view's tag read from its layout).</summary>
    public sealed class String : Object
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value;
        }

        public override string ToString() => _value;
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// GetFullPath also collapses "." and ".." segments, which Java's getAbsolutePath keeps.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public string Name => System.IO.Path.GetFileName(Path);

        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language, string country)
        {
            Language = language;
            Country = country;
        }

        public string Language { get; }

        public string Country { get; }

        /// <summary>The default locale: setting it sets the process's culture.</summary>
        public static Locale Default
        {
            get
            {
                var culture = System.Globalization.CultureInfo.CurrentCulture;
                var parts = culture.Name.Split('-');
                return new Locale(parts[0], parts.Length > 1 ? parts[1] : string.Empty);
            }

            set
            {
                var name = string.IsNullOrEmpty(value.Country) ? value.Language : value.Language + "-" + value.Country;
                // Java's Locale.setDefault is JVM-wide, but setting CultureInfo.CurrentCulture
                // changes only the calling thread and its async flow. An unknown name throws
                // CultureNotFoundException.
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(name);
            }
        }
    }
}
