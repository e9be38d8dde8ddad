/*
 * Network outcome carried by NetworkErrorDelegate and RaiseNetworkError; Success is zero.
 */
namespace EvbeNex.Core.Enums
{
    public enum NetworkStatus
    {
        Success,
        NoWifi,
        Timeout,
        Exception
    }
}
