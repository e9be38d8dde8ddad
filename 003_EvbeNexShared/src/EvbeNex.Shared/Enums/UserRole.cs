/*
 * Roles a user can have, from Customer, which is 0, to EndUser.
 */
namespace EvbeNex.Shared.Enums
{
    public enum UserRole
    {
        Customer,
        Sales,
        SubAdmin,
        Rep,
        SalesAccountant,
        BelowDealer,
        EndUser
    }
}
