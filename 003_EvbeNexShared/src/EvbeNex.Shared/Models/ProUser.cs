/*
 * A user record linked to a UserDto by UserId. It holds customer code, identity number, phone,
 * activation state and join date, plus an optional QR code, competitors text and an area.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class ProUser : BaseDto
    {
        [DataMember(IsRequired = true, Name = "UserId")]
        public string UserId { get; set; }

        [DataMember(IsRequired = true, Name = "IsActivated")]
        public bool IsActivated { get; set; }

        [DataMember(IsRequired = true, Name = "User")]
        public virtual UserDto User { get; set; }

        [DataMember(IsRequired = false, Name = "CustomerName")]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true, Name = "CustomerCode")]
        public string CustomerCode { get; set; }

        [DataMember(IsRequired = true, Name = "PhoneNumber")]
        public string PhoneNumber { get; set; }

        [DataMember(IsRequired = true, Name = "JoinedDay")]
        public DateTime JoinedDay { get; set; }

        [DataMember(IsRequired = true, Name = "IdNumber")]
        public string IdNumber { get; set; }

        /// <summary>
        /// The wire name is QrCodeId, although the member holds the whole QrCode object.
        /// </summary>
        [DataMember(IsRequired = false, Name = "QrCodeId")]
        public virtual QrCode QrCode { get; set; }

        [DataMember(IsRequired = false, Name = "Competitors")]
        public virtual string Competitors { get; set; }

        /// <summary>
        /// AreaId and Area have no DataMember, so a serializer that follows the DataContract opt-in
        /// leaves them out of the payload.
        /// </summary>
        public Guid? AreaId { get; set; }
        public virtual Area Area { get; set; }
    }
}
