using EvbeNex.Core.Helpers.Interface;

namespace EvbeNex.Core.Helpers
{
    /// <summary>
    /// Information of this device kept for the session
    /// </summary>
    public class DeviceInfo : IDeviceInfo
    {
        public string DeviceId { get; set; }
    }
}
