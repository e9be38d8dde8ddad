using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class DiscountDeptTaCs : BaseDto
    {
        /// <summary>
        /// Terms and condittion content. Html as plain text
        /// </summary>
        [DataMember(Name = "Content", IsRequired = true)]
        public string Content { get; set; }

        /// <summary>
        /// Terms and condittion title
        /// </summary>
        [DataMember(Name = "Title", IsRequired = true)]
        public string Title { get; set; }
    }
}
