/*
 * Kinds of deep link target; News is the zero default.
 */
namespace EvbeNex.Core.Enums
{
    public enum DeeplinkType
    {
        News,
        Products,
        Tutorials,
        ProPage,
        MyCustomers
    }
}
