/*
 * Adds an ERP customer code string and an integer day count to the Id from BaseDto;
 * CustomerCodeDto builds on it.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class BaseCustomerCodeDto : BaseDto
    {
        [DataMember(Name = "ERPCustomerCode")]
        public string ERPCustomerCode { get; set; }

        [DataMember(Name = "AddedDaysForRDD")]
        public int AddedDaysForRDD { get; set; }
    }
}
