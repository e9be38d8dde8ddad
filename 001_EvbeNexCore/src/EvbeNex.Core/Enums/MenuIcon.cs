/*
 * Icon shown in the menu slot; Hamburger is the zero default.
 */
namespace EvbeNex.Core.Enums
{
    public enum MenuIcon
    {
        Hamburger,
        Back,
        Share,
        Calendar
    }
}
