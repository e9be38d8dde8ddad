/*
 * Stages of an order: processing, picking and delivery, the blocked states, and the cancelled or
 * voided ones. Values run from 0 upward in declared order, so inserting a member shifts every
 * later value.
 */
namespace EvbeNex.Shared.Enums
{
    public enum ERPOrderStatus
    {
        Processing,
        ConfirmedByCompany,
        Picking,
        InDelivery,
        PartiallyInDelivery,
        Delivering,
        DeliveringNotConfirmed,
        Delivered,
        Blocked,
        CreditBlocked,
        DeliveryBlocked,
        BillingBlocked,
        CancelledByCustomer,
        CancelledByCompany,
        CancelledForOnHoldBySystem,
        VoidedByCrm
    }
}
