/*
 * Horizontal text alignment; Left is zero, so unset means Left.
 */
namespace EvbeNex.Core.Enums
{
    public enum TextAlignment
    {
        Left, Right, Center
    }
}
