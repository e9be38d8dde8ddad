/*
 * A mutable pair of product code and quantity. OrderModel.AddStockItem changes Quantity in place
 * for an existing code.
 */
namespace EvbeNex.Core.Models
{
    public class Stock
    {
        public string ProductCode { get; set; }

        public int Quantity { get; set; }

        public Stock(string productCode, int quantity)
        {
            ProductCode = productCode;
            Quantity = quantity;
        }
    }
}
