/*
 * Vote filter choices; All is zero, so unset reads as All.
 */
namespace EvbeNex.Core.Enums
{
    public enum FilterVote
    {
        All,
        FilterVoteNone,
        FilterVote12,
        FilterVote34,
        FilterVote5
    }
}
