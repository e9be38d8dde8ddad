/*
 * Enumerates five edit actions on an order's products and requested delivery dates.
 */
namespace EvbeNex.Core.Enums
{
    public enum OrderUpdateAction
    {
        ReplaceOrderedProduct,
        AddOrderedProduct,
        RemoveOrderedProduct,
        AddRequestedDeliveryDate,
        RemoveRequestedDeliveryDate
    }
}
