/*
 * Named app colors: three grays, a placeholder, green, blue and red.
 */
namespace EvbeNex.Core.Enums
{
    public enum AppColor
    {
        LightGray, DarkGray,  DarkerGray, PlaceHolder, Green, Blue, Red
    }
}
