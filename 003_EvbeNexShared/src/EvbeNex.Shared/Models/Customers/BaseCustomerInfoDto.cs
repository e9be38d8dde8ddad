/*
 * Adds an optional customer code string to the Id from BaseDto; CustomerInfoDto extends it.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class BaseCustomerInfoDto : BaseDto
    {
        [DataMember(Name = "CustomerCode", IsRequired = false)]
        public string CustomerCode { get; set; }
    }
}
