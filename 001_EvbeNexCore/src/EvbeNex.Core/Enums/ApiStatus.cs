/*
 * API result codes returned by UpdateUser and passed to the RaiseDataReceived members.
 */
namespace EvbeNex.Core.Enums
{
    public enum ApiStatus
    {
        Success,
        Fail,
        Exception,
        Forbiden,
        Unauthorized,
        BadRequest
    }
}
