/*
 * Icon shown in the search box; Search is the zero default.
 */
namespace EvbeNex.Core.Enums
{
    public enum SearchBoxIconType
    {
        Search,
        Clear,
        Tick
    }
}
