/*
 * Customer codes managed directly, indirectly or both; SalesStaffOrdersFilter defaults to All.
 */
namespace EvbeNex.Shared.Enums
{
    public enum ManagedCustomerCodeType
    {
        All,
        Direct,
        Indirect
    }
}
