/*
 * Registration outcomes carried by RegisterReceivedDelegate; Success is zero and PhoneExists is 3.
 */
namespace EvbeNex.Core.Enums
{
    public enum RegisterStatus
    {
        Success,
        EmailExists,
        Failed, 
        PhoneExists
    } 
}
