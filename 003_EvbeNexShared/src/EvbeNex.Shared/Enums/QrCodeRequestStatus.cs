/*
 * States of a QR code request: pending, approved or rejected.
 */
namespace EvbeNex.Shared.Enums
{
    public enum QrCodeRequestStatus
    {
        Pending,
        Approved,
        Rejected
    }
}
