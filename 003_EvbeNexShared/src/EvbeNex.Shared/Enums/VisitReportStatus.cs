/*
 * Visit report states, from not created through draft and sent to approved or rejected, plus All.
 */
namespace EvbeNex.Shared.Enums
{
    public enum VisitReportStatus
    {
        All,
        NotCreated,
        Draft,
        Sent,
        Approved,
        Rejected
    }
}
