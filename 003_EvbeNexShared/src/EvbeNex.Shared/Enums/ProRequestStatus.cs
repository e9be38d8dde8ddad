/*
 * States of a request: Normal, Pending or Approved; Normal is 0.
 */
namespace EvbeNex.Shared.Enums
{
    public enum ProRequestStatus
    {
        Normal,
        Pending,
        Approved
    }
}
