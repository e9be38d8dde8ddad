/*
 * System-level popup kinds; Close is the zero default value.
 */
namespace EvbeNex.Core.Enums
{
    public enum SystemPopup
    {
        Close,
        Error,
        Success,
        NoWifi
    }
}
