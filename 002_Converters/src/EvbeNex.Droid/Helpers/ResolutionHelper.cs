/*
 * Caches screen metrics as static values. InitStaticVariable must run first: it sets Density,
 * which ToPixel depends on, reads the system bar heights and decides IsTablet.
 * RefreshStaticVariable later updates width, height and orientation without changing the tablet
 * flag.
 */
using Android.Content.Res;

namespace EvbeNex.Droid.Helpers
{
    public static class ResolutionHelper
    {
        // minimum dp width to consider current device is tablet or not
        private const int DeviceSizeThreshold = 600;

        public static bool HasInitAlready { get; private set; }

        public static int Width { get; private set; }

        public static int Height { get; private set; }

        public static int NavigationHeight { get; private set; }

        public static int StatusHeight { get; private set; }

        public static bool IsTablet { get; private set; }

        public static float Density { get; private set; }

        public static bool IsPortrait { get; private set; }

        public static void InitStaticVariable(Android.App.Activity activity)
        {
            Density = activity.Resources.DisplayMetrics.Density;
            // A missing system dimension resource has id 0, and its height is then taken as 0.
            var statusBarHeightResId = activity.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            var navBarResourceId = activity.Resources.GetIdentifier("navigation_bar_height", "dimen", "android");

            NavigationHeight = navBarResourceId > 0
                ? activity.Resources.GetDimensionPixelSize(navBarResourceId)
                : 0;

            StatusHeight = statusBarHeightResId > 0
                ? activity.Resources.GetDimensionPixelSize(statusBarHeightResId)
                : 0;

            RefreshStaticVariable(activity);

            // In landscape the navigation bar height is added back before comparing with 600 dp.
            // For example, a 2000 by 1080 screen at density 2.625 with a 126-pixel bar gives 1206,
            // which is below 1575, so the device is not a tablet.
            var smallestSide = Width < Height ? Width : Height;
            if (activity.Resources.Configuration.Orientation == Orientation.Landscape)
            {
                smallestSide += NavigationHeight;
            }

            IsTablet = smallestSide >= ToPixel(DeviceSizeThreshold);
            HasInitAlready = true;
        }

        public static void RefreshStaticVariable(Android.App.Activity activity)
        {
            var display = activity.WindowManager.DefaultDisplay;
            var point = new Android.Graphics.Point();
            display.GetSize(point);

            Width = point.X;
            Height = point.Y;
            IsPortrait = Height > Width;
        }

        // convert dp to pixel
        public static int ToPixel(float dp)
        {
            // Adding 0.5 before truncating rounds positive values to the nearest pixel, so 3 dp at
            // density 1.5 gives 5; before Density is set the result is 0.
            return (int)(dp * Density + 0.5);
        }
    }
}
