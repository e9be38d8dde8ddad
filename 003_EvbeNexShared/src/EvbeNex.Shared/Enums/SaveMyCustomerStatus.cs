/*
 * Outcome of saving a customer: success, a duplicated id or phone number, or failure.
 */
namespace EvbeNex.Shared.Enums
{
    public enum SaveMyCustomerStatus
    {
        Success,
        IdDuplicated,
        PhoneNumberDuplicated,
        Failed
    }
}
