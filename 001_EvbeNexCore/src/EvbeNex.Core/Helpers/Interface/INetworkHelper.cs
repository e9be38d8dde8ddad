/*
 * A read-only connectivity flag to check before making a network call.
 */
namespace EvbeNex.Core.Helpers.Interface
{
    public interface INetworkHelper
    {
        bool IsConnected { get; }
    }
}
