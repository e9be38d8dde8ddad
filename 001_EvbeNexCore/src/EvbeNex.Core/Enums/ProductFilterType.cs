/*
 * Product filter levels matching IDataModel's brand, category, subcategory and lower subcategory
 * lookups.
 */
namespace EvbeNex.Core.Enums
{
    public enum ProductFilterType
    {
        Brand,
        Category,
        SubCategory,
        LowerSubCategory
    }
}
