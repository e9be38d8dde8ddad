/*
 * A note's text, the sales accountant's name and the time of the last update, under the camelCase
 * keys note, saleAccountantName and updatedTime.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class NoteDto
    {
        [DataMember(Name = "note")]
        public string Note { get; set; }

        [DataMember(Name = "saleAccountantName")]
        public string SaleAccountantName { get; set; }

        [DataMember(Name = "updatedTime")]
        public DateTime UpdatedTime { get; set; }
    }
}
