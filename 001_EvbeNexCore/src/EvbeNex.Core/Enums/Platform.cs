/*
 * Platform value returned by IVersionHelper.PlatformIs; Android is value zero.
 */
namespace EvbeNex.Core.Enums
{
    public enum Platform
    {
         Android, iOS
    }
}
