/*
 * Caches the app's palette as static Color properties. InitColors resolves each color once from
 * its resource against the given context and then sets HasInitAlready. Converters and helpers read
 * the properties directly, so a read before InitColors yields a default Color. ToHexString turns a
 * cached color into an HTML hex string, which the blue-tag converter uses for its font tag.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;

namespace EvbeNex.Droid.Helpers
{
    public static class ColorHelper
    {
        /// <summary>
        /// Lets startup code tell whether InitColors has already run. A second call simply reloads
        /// every color.
        /// </summary>
        public static bool HasInitAlready { get; private set; }

        public static Color Black { get; private set; }

        public static Color White { get; private set; }

        public static Color Blue { get; private set; }

        public static Color MainBlue { get; private set; }

        public static Color LightBlue { get; private set; }

        public static Color LighterBlue { get; private set; }

        public static Color Red { get; private set; }

        public static Color Orange { get; private set; }

        public static Color Green { get; private set; }

        public static Color Gray { get; private set; }

        public static Color DarkGray { get; private set; }

        public static Color GrayForStatus { get; private set; }

        public static Color DarkerGray { get; private set; }

        public static Color LightGray { get; private set; }

        public static Color LighterGray { get; private set; }

        public static Color ActiveCalendar { get; private set; }

        public static Color Transparent { get; private set; }

        public static Color AlternateRow { get; private set; }

        public static Color Cytatix { get; private set; }

        public static Color Windmill { get; private set; }

        public static Color Koudijs { get; private set; }

        public static Color MainBlueMenu { get; private set; }

        /// <summary>
        /// Must run with a context that can resolve the app's color resources before any converter
        /// binds a color.
        /// </summary>
        public static void InitColors(Context context)
        {
            Black = GetColorFromResource(context, Resource.Color.black);
            White = GetColorFromResource(context, Resource.Color.white);
            Blue = GetColorFromResource(context, Resource.Color.blue);
            MainBlue = GetColorFromResource(context, Resource.Color.main_blue);
            LightBlue = GetColorFromResource(context, Resource.Color.light_blue);
            LighterBlue = GetColorFromResource(context, Resource.Color.lighter_blue);
            Gray = GetColorFromResource(context, Resource.Color.gray);
            DarkGray = GetColorFromResource(context, Resource.Color.dark_gray);
            GrayForStatus = GetColorFromResource(context, Resource.Color.gray_for_status);
            DarkerGray = GetColorFromResource(context, Resource.Color.darker_gray);
            ActiveCalendar = GetColorFromResource(context, Resource.Color.active_calendar);
            Red = GetColorFromResource(context, Resource.Color.red);

            Orange = GetColorFromResource(context, Resource.Color.orange);
            Green = GetColorFromResource(context, Resource.Color.green);
            LightGray = GetColorFromResource(context, Resource.Color.light_gray);
            LighterGray = GetColorFromResource(context, Resource.Color.lighter_gray);
            // Transparent is built directly with every component, alpha included, set to zero; it
            // does not come from a resource.
            Transparent = new Color(0, 0, 0, 0);
            AlternateRow = GetColorFromResource(context, Resource.Color.alt_row);

            Cytatix = GetColorFromResource(context, Resource.Color.cytatix);
            Windmill = GetColorFromResource(context, Resource.Color.windmill);
            Koudijs = GetColorFromResource(context, Resource.Color.koudijs);
            MainBlueMenu = GetColorFromResource(context, Resource.Color.main_blue_menu);

            HasInitAlready = true;
        }

        /// <summary>
        /// ContextCompat.GetColor returns the packed ARGB integer, which is wrapped in a Color
        /// struct.
        /// </summary>
        private static Color GetColorFromResource(Context context, int id)
        {
            var colorResourceInt = ContextCompat.GetColor(context, id);
            return new Color(colorResourceInt);
        }

        /// <summary>
        /// Writes red, green and blue as two uppercase hex digits each and drops alpha, so R 26, G
        /// 115, B 232 gives "#1A73E8".
        /// </summary>
        public static string ToHexString(this Color color)
        {
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }
    }
}
