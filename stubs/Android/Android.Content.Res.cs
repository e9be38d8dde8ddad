// Stand-in for Mono.Android's Android.Content.Res: resources (no compiled values are there), styled attributes, assets, configuration.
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

        public Java.Util.Locale Locale { get; set; }

        public void SetLocale(Java.Util.Locale locale)
        {
            Locale = locale;
        }
    }

    /// <summary>The app's resources: no compiled values are there, so a dimension reads as 0 and a colour as opaque black.</summary>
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

        public DisplayMetrics DisplayMetrics { get; }

        public Configuration Configuration { get; }

        public float GetDimension(int id) => 0f;

        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));

        public int GetColor(int id) => unchecked((int)0xFF000000);

        /// <summary>Ids by name are not known here (0: not found, as on a device for a name it lacks).</summary>
        public int GetIdentifier(string name, string defType, string defPackage) => 0;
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
