/*
 * Guidance article that extends Article with a tag, creator and updater ids, and a favourite flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class Guidance : Article
    {
        [DataMember(IsRequired = true, Name = "Tag")]
        public string Tag { get; set; }

        [DataMember(IsRequired = true, Name = "CreatedUserId")]
        public Guid CreatedUserId { get; set; }

        [DataMember(IsRequired = true, Name = "UpdateUserId")]
        public Guid UpdateUserId { get; set; }

        /// <summary>
        /// Unlike the other members this one is not required, so it defaults to false when absent.
        /// </summary>
        [DataMember(Name = "IsFavourited")]
        public bool IsFavourited { get; set; }
    }
}
