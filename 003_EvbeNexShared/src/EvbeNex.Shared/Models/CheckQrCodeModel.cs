/*
 * Holds a QR code's content string and a user Guid, with no serialization attributes.
 */
using System;

namespace EvbeNex.Shared.Models
{
    public class CheckQrCodeModel
    {
        public string Content { get; set; }
        public Guid UserId { get; set; }
    }
}
