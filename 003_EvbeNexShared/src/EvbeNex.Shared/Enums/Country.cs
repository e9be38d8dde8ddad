/*
 * Countries with their own price formats; CurrencyHelper formats non-CAM as VN.
 */
namespace EvbeNex.Shared.Enums
{
    public enum Country
    {
        VN,
        CAM
    }
}
