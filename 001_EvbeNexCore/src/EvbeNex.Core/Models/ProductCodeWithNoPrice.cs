/*
 * A settable list of product codes together with a PricingStrategy.
 */
namespace EvbeNex.Core.Models
{
    using EvbeNex.Shared.Enums;
    using System.Collections.Generic;

    public class ProductCodeWithNoPrice
    {
        public List<string> ProductCodes { get; set; }

        public PricingStrategy PricingStrategy { get; set; }
    }
}
