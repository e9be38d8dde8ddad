namespace EvbeNex.Shared.Enums
{
    public enum PromotionType
    {
        DISCOUNT_DEBT
    }
}
