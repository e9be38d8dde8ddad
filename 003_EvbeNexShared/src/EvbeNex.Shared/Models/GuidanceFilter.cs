using System;
using System.Runtime.Serialization;
using EvbeNex.Core.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class GuidanceFilter
    {
        [DataMember(Name = "Title")]
        public string Title { get; set; }

        [DataMember(Name = "TopicId")]
        public Guid TopicId { get; set; }

        [DataMember(Name = "OnlyFavourited")]
        public bool OnlyFavourited { get; set; }

        [DataMember(Name = "Period")]
        public FilterTime Period { get; set; }

        /// <summary>
        /// The title shown above the filtered list; not sent to the server.
        /// </summary>
        public string TitleText { get; set; }
    }
}
