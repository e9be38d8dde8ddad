/*
 * Named text colors; Black is the zero default value.
 */
namespace EvbeNex.Core.Enums
{
    public enum TextColor
    {
          Black, White, Gray, LightGray, LighterGray, Blue,  Green, Red,  Yellow, GrayForStatus
    }
}
