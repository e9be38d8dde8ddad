/*
 * Reports the app version and OS version as strings, plus a Platform value.
 */
using EvbeNex.Core.Enums;

namespace EvbeNex.Core.Helpers.Interface
{
    public interface IVersionHelper
    {
        string GetVersion();

        string GetOsVersion();

        Platform PlatformIs { get; }
    }
}
