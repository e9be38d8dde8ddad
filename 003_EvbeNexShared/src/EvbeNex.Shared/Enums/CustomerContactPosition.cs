/*
 * The position a customer's contact person holds: owner, manager or staff.
 */
namespace EvbeNex.Shared.Enums
{
    public enum CustomerContactPosition
    {
        Owner,
        Manager,
        Staff
    }
}
