/*
 * Holds a device identifier as a readable and writable string.
 */
namespace EvbeNex.Core.Helpers.Interface
{
    public interface IDeviceInfo
    {
        string DeviceId { get; set; }
    }
}
