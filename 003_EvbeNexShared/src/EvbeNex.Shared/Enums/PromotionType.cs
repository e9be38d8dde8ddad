/*
 * The two kinds of promotion, PROMOTION and DISCOUNT_DEBT, numbered 0 and 1.
 */
namespace EvbeNex.Shared.Enums
{
    public enum PromotionType
    {
        PROMOTION,
        DISCOUNT_DEBT
    }
}
