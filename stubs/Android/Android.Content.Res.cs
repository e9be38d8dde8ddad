// Stand-in for Mono.Android's Android.Content.Res: resources (the app's values files), styled attributes, assets, configuration.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        public Java.Util.Locale Locale { get; set; }

        public void SetLocale(Java.Util.Locale locale)
        {
            Locale = locale;
        }
    }

    /// <summary>The app's resources: colours and dimensions from its values files (Resources/values/*.xml beside the app), ids by name from its Resource class.</summary>
    public class Resources : Java.Lang.Object
    {
        public Resources()
        {
            DisplayMetrics = new DisplayMetrics();
            Configuration = new Configuration();
        }

        internal Resources(Configuration configuration, DisplayMetrics metrics)
        {
            Configuration = configuration;
            DisplayMetrics = metrics;
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        public DisplayMetrics DisplayMetrics { get; }

        public Configuration Configuration { get; }

        /// <summary>A dimension of dimens.xml in pixels: dp and sp scaled by the screen's density.</summary>
        public float GetDimension(int id) => ToPixels(Value("Dimension", "dimen", id));

        /// <summary>A size in px, or in dp, dip or sp scaled by the screen's density, in pixels.</summary>
        internal float ToPixels(string size)
        {
            var number = float.Parse(size.TrimEnd('d', 'i', 'p', 's', 'x'), System.Globalization.CultureInfo.InvariantCulture);
            return size.EndsWith("px") ? number : number * DisplayMetrics.Density;
        }

        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));

        /// <summary>A colour of colors.xml (#RGB, #ARGB, #RRGGBB or #AARRGGBB) as an ARGB integer.</summary>
        public int GetColor(int id)
        {
            var hex = Value("Color", "color", id).TrimStart('#');
            hex = hex.Length <= 4 ? string.Concat(hex.Select(c => new string(c, 2))) : hex;
            return unchecked((int)Convert.ToUInt32(hex.Length == 6 ? "FF" + hex : hex, 16));
        }

        /// <summary>The id of the app's resource of this name and type ("layout", "id", "dimen" …), or 0 (the system's own are not here).</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var kind = defType == "dimen" ? "Dimension" : char.ToUpperInvariant(defType[0]) + defType.Substring(1);
            return defPackage == "android" ? 0 : (int?)Android.Views.LayoutInflater.ResourceField(kind, f => f.Name == name)?.GetValue(null) ?? 0;
        }

        /// <summary>The app's values files, read once: each value by its element (color, dimen) and name.</summary>
        private static readonly Lazy<ILookup<(string Element, string Name), string>> Values = new Lazy<ILookup<(string, string), string>>(() =>
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", "values");
            return (Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml") : Array.Empty<string>())
                .SelectMany(f => System.Xml.Linq.XElement.Load(f).Elements())
                .ToLookup(x => (x.Name.LocalName, (string)x.Attribute("name")), x => x.Value.Trim());
        });

        private static string Value(string kind, string element, int id)
        {
            var name = Android.Views.LayoutInflater.ResourceField(kind, f => (int)f.GetValue(null) == id)?.Name;
            return Values.Value[(element, name)].FirstOrDefault() ?? throw new NotFoundException($"{element} {name ?? id.ToString()} is not in the app");
        }
    }

    /// <summary>Attribute values of a view's xml (no layout xml is read here: each reads as its default).</summary>
    public class TypedArray : Java.Lang.Object
    {
        internal TypedArray(int[] attrs)
        {
            Attributes = attrs;
        }

        public int[] Attributes { get; }

        public int GetInt(int index, int defValue) => defValue;

        public int GetInteger(int index, int defValue) => defValue;

        public float GetDimension(int index, float defValue) => defValue;

        public Android.Graphics.Color GetColor(int index, int defValue) => new Android.Graphics.Color(defValue);

        public bool GetBoolean(int index, bool defValue) => defValue;

        public string GetString(int index) => null;

        public void Recycle()
        {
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
