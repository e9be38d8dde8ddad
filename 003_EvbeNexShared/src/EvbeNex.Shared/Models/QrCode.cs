/*
 * QR code request record holding the customer details it was issued for, its request status, the
 * image URL, the encoded QR string and a security code.
 */
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class QrCode : BaseDto
    {
        /// <summary>
        /// CustomerName is the only optional member here; every other member must be present when
        /// deserializing.
        /// </summary>
        [DataMember(IsRequired = false, Name = "CustomerName")]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true, Name = "CustomerCode")]
        public string CustomerCode { get; set; }

        [DataMember(IsRequired = true, Name = "PhoneNumber")]
        public string PhoneNumber { get; set; }
        
        [DataMember(IsRequired = true, Name = "IdNumber")]
        public string IdNumber { get; set; }

        [DataMember(IsRequired = true, Name = "Status")]
        public QrCodeRequestStatus Status { get; set; }

        [DataMember(IsRequired = true, Name = "ImageUrl")]
        public string ImageUrl { get; set; }

        [DataMember(IsRequired = true, Name = "QrCodeString")]
        public string QrCodeString { get; set; }

        [DataMember(IsRequired = true, Name = "QrSecurityCode")]
        public string QrSecurityCode { get; set; }
    }
}
