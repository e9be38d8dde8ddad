/*
 * The three support filter kinds, matching IDataModel's FilterStatus, FilterTime and FilterVote
 * pairs.
 */
namespace EvbeNex.Core.Enums
{
    public enum SupportFilter
    {
        Status,
        Time,
        Vote
    }
}
