/*
 * Abstract base for article records. It adds a title, content, topic Guid, optional image path,
 * public flag, view count and created and updated times to the Id from BaseDto, so only concrete
 * subclasses can be created.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public abstract class Article : BaseDto
    {
        [DataMember(Name = "Title", IsRequired = true)]
        public string Title { get; set; }

        [DataMember(Name = "Content", IsRequired = true)]
        public string Content { get; set; }

        [DataMember(Name = "TopicId", IsRequired = true)]
        public Guid TopicId { get; set; }

        [DataMember(Name = "ImagePath")]
        public string ImagePath { get; set; }

        [DataMember(Name = "IsPublic", IsRequired = true)]
        public bool IsPublic { get; set; }

        /// <summary>
        /// A plain int, so a payload that omits ViewedNo leaves the count at 0.
        /// </summary>
        [DataMember(Name = "ViewedNo")]
        public int ViewedNo { get; set; }

        [DataMember(Name = "CreatedTime")]
        public DateTime CreatedTime { get; set; }

        [DataMember(Name = "UpdatedTime")]
        public DateTime UpdatedTime { get; set; }
    }
}
