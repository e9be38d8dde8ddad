/*
 * Phone or tablet, using byte as the underlying storage type.
 */
namespace EvbeNex.Core.Enums
{
    public enum DeviceType:byte
    {
        Phone, Tablet
    }
}
