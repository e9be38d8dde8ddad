/*
 * Time window filter choices; All is zero, so unset reads as All.
 */
namespace EvbeNex.Core.Enums
{
    public enum FilterTime
    {
        All,
        Filter7Days,
        Filter30Days,
        Filter60Days,
        Filter90Days
    }
}
