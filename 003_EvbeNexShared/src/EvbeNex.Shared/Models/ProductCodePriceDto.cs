/*
 * Groups per-product-code prices with a pricing strategy; ProductCodePriceDtoOld instead holds a
 * single code and price.
 */
using EvbeNex.Shared.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class ProductCodePriceDto
    {
        /// <summary>
        /// Starts with an empty list so a new instance has a non-null collection; serializers that
        /// skip constructors can still leave it null.
        /// </summary>
        public ProductCodePriceDto()
        {
            ProductCodePrices = new List<ProductCodePrice>();
        }

        [DataMember(Name = "ProductCodePrices")]
        public IEnumerable<ProductCodePrice> ProductCodePrices { get; set; }

        [DataMember(Name = "PricingStrategy")]
        public PricingStrategy PricingStrategy { get; set; }
    }
    public class ProductCodePrice
    {
        public string ProductCode { get; set; }

        public double? Price { get; set; }
    }
    [DataContract]
    public class ProductCodePriceDtoOld
    {

        /// <summary>
        /// Wire name is "ProductCodeCode" even though the property is ProductCode.
        /// </summary>
        [DataMember(Name = "ProductCodeCode")]
        public string ProductCode { get; set; }

        [DataMember(Name = "Price")]
        public double? Price { get; set; }
    }
}
