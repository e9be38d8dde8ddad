/*
 * Links an id to a list of attachment strings; Attachments is a public field that starts out null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class UploadFileData
    {
        [DataMember(Name = "Id")]
        public Guid id { get; set; }

        [DataMember(Name = "Attachments")]
        public List<string> Attachments = null;
    }
}
