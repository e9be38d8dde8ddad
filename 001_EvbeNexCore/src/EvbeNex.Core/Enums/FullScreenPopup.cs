/*
 * Which full-screen popup is shown; Close is the zero default.
 */
namespace EvbeNex.Core.Enums
{
    public enum FullScreenPopup
    {
        Close,
        Filter,
        FullImage
    }
}
