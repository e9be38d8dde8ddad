/*
 * Which customer codes to list: all, current ones or potential ones.
 */
namespace EvbeNex.Shared.Enums
{
    public enum CustomerCodeType
    {
        All,
        Current,
        Potential
    }
}
