// Stand-in for MvvmCross.Plugin.Color: a platform-neutral ARGB color.
namespace MvvmCross.Plugin.Color
{
    public class MvxColor
    {
        public MvxColor(int red, int green, int blue, int alpha = 255)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }

        public int R { get; }

        public int G { get; }

        public int B { get; }

        public int A { get; }

        public int ARGB => (A << 24) | (R << 16) | (G << 8) | B;
    }
}
