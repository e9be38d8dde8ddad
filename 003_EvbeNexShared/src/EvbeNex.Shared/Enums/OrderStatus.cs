/*
 * States an order can be in. None and All come first, and SalesStaffOrdersFilter uses All as its
 * starting and reset value.
 */
namespace EvbeNex.Shared.Enums
{
    public enum OrderStatus
    {
        None,
        All,
        Saved,
        Sent,
        Updated,
        Pending,
        Confirmed,
        Deposit,
        WaitingForResponse,
        Processing,
        InProcess,
        Partial,
        Completed,
        Cancelled,
        Rejected,
        Closed
    }
}
