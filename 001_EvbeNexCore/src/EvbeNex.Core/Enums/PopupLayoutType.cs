/*
 * Popup width mode; PartialWidth, value zero, is the default.
 */
namespace EvbeNex.Core.Enums
{
    public enum PopupLayoutType
    {
        PartialWidth,
        FullWidth
    }
}
