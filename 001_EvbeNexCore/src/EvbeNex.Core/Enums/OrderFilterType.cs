/*
 * Lists two order filter kinds, Status and Creator, as enum values.
 */
namespace EvbeNex.Core.Enums
{
    public enum OrderFilterType
    {
        Status,
        Creator
    }
}
