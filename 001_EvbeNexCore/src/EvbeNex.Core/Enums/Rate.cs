/*
 * Rating choices; None is zero, so an unset Rate reads as None.
 */
namespace EvbeNex.Core.Enums
{
    public enum Rate
    {
        None,
        VeryGood,
        Good,
        NeedToImprove
    }
}
