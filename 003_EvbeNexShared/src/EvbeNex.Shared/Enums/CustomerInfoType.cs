/*
 * Filter on customers by whether their info was updated or not.
 */
namespace EvbeNex.Shared.Enums
{
    public enum CustomerInfoType
    {
        All,
        UpdatedInfo,
        NotUpdatedInfo
    }
}
