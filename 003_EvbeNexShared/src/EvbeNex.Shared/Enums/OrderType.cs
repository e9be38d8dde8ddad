/*
 * Whether an order is counted by quantity or by weight.
 */
namespace EvbeNex.Shared.Enums
{
    public enum OrderType
    {
        Quantity,
        Weight
    }
}
