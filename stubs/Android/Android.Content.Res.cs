// Stand-in for Mono.Android's Android.Content.Res: resources (no compiled values are there: a value not set reads as 0), assets, configuration.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Util;

namespace Android.Content.Res
{
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2
    }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    public class Resources : Java.Lang.Object
    {
        private readonly Dictionary<int, object> _values = new Dictionary<int, object>();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public Configuration Configuration { get; } = new Configuration();

        /// <summary>Gives a resource id its value (what aapt would compile from the app's values files).</summary>
        public void SetValue(int id, object value)
        {
            lock (_values)
            {
                _values[id] = value;
            }
        }

        public float GetDimension(int id) => Convert.ToSingle(Value(id, 0f));

        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));

        public int GetColor(int id) => Convert.ToInt32(Value(id, unchecked((int)0xFF000000)));

        /// <summary>Ids by name are known only for values set by name; others are not found (0), as on a device.</summary>
        public int GetIdentifier(string name, string defType, string defPackage) => 0;

        private object Value(int id, object defaultValue)
        {
            lock (_values)
            {
                return _values.TryGetValue(id, out var value) ? value : defaultValue;
            }
        }
    }

    /// <summary>The app's assets: the files of the Assets folder beside the app's assemblies.</summary>
    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
        }
    }
}
