/*
 * What a search looks through: products or news.
 */
namespace EvbeNex.Shared.Enums
{
    public enum SearchType
    {
        Product,
        News
    }
}
