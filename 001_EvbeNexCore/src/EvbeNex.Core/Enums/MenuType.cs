/*
 * Menu sections; Customer is value zero, so unset reads as Customer.
 */
namespace EvbeNex.Core.Enums
{
    public enum MenuType
    {
        Customer,
        News,
        Product,
        Support,
        Setting,
        MyCustomer,
        Visit,
        Report
    }
}
