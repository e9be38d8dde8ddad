/*
 * Read-only device token, device name and OS type, with no setters.
 */
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.Helpers.Interface
{
    public interface INotificationHelper
    {
        string DeviceToken { get; }
        string DeviceName { get; }
        OsType OsType { get; }
    }
}
