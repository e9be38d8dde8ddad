/*
 * Status filter choices for FilterStatus and TempFilterStatus; All is value zero.
 */
namespace EvbeNex.Core.Enums
{
    public enum FilterStatus
    {
        All,
        New,
        FilterReceived,
        FilterAnswered
    }
}
