/*
 * The two states an e-invoice can be in: new_issue or after_paid.
 */
namespace EvbeNex.Shared.Enums
{
    public enum EInvoiceStatus
    {
        new_issue,
        after_paid
    }
}
