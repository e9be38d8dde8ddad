/*
 * Ways a price is set: normal, by quotation, condition, location or customer.
 */
namespace EvbeNex.Shared.Enums
{
    public enum PricingStrategy
    {
        NormalPricing,
        QuotationPricing,
        Condition,
        Location,
        Customer
    }
}
