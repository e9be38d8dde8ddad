using System.Drawing;

namespace EvbeNex.Core.Helpers
{
    /// <summary>
    /// The app's colors for the view models (the Android part has its own from its resources)
    /// </summary>
    public static class ColorHelper
    {
        public static Color MainBlue { get; } = Color.FromArgb(0x00, 0x5B, 0xAA);

        public static Color LightBlue { get; } = Color.FromArgb(0x29, 0xA8, 0xE0);

        public static Color Green { get; } = Color.FromArgb(0x3A, 0xA6, 0x4C);

        public static Color Red { get; } = Color.FromArgb(0xE5, 0x39, 0x35);

        public static Color Orange { get; } = Color.FromArgb(0xF5, 0x8A, 0x1F);

        public static Color DarkGray { get; } = Color.FromArgb(0x75, 0x75, 0x75);

        public static Color DarkerGray { get; } = Color.FromArgb(0x4A, 0x4A, 0x4A);
    }
}
