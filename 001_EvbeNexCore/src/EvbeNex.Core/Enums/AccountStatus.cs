/*
 * Account call outcomes, carried by LoginReceivedDelegate; Success is value zero.
 */
namespace EvbeNex.Core.Enums
{
    public enum AccountStatus
    {
        Success,
        NotFound,
        UserLocked,
        RequestTimeout,
        Unauthorized,
        Failed
    } 
}
