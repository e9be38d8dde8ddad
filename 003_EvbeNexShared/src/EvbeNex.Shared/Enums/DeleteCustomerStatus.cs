/*
 * Outcome of deleting a customer: Success, which is 0, or Error.
 */
namespace EvbeNex.Shared.Enums
{
    public enum DeleteCustomerStatus
    {
        Success,
        Error
    }
}
