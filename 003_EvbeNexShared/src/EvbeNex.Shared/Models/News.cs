/*
 * News article that extends Article with expiry, featured-image, language and video details, plus
 * creator and updater ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class News : Article
    {
        /// <summary>
        /// Nullable, so a news item can carry no expiry time.
        /// </summary>
        [DataMember(Name = "ExpiredTime")]
        public DateTime? ExpiredTime { get; set; }

        [DataMember(IsRequired = true, Name = "CreatedUserId")]
        public Guid CreatedUserId { get; set; }

        [DataMember(IsRequired = true, Name = "UpdateUserId")]
        public Guid UpdateUserId { get; set; }

        /// <summary>
        /// Required on the wire even though false is the default; deserialization fails if the
        /// member is absent.
        /// </summary>
        [DataMember(IsRequired = true, Name = "IsFeatured")]
        public bool IsFeatured { get; set; }

        [DataMember(Name = "FeaturedImagePath")]
        public string FeaturedImagePath { get; set; }

        [DataMember(Name = "LanguageId")]
        public string LanguageId { get; set; }

        [DataMember(Name = "YoutubeUrl")]
        public string YoutubeUrl { get; set; }
    }
}
