using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Core.InputArgumentModels
{
    /// <summary>
    /// The images of a support question, sent to the web api as base64 strings
    /// </summary>
    [DataContract]
    public class SupportRequestImage
    {
        [DataMember(Name = "SupportRequestId")]
        public Guid SupportRequestId { get; set; }

        [DataMember(Name = "Attachments")]
        public List<string> Attachments { get; set; }
    }
}
