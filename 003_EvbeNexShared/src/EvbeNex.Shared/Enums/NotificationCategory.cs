/*
 * Categories of notification; NewPromotion, with value 0, is the only member.
 */
namespace EvbeNex.Shared.Enums
{
    public enum NotificationCategory
    {
        NewPromotion
    }
}
