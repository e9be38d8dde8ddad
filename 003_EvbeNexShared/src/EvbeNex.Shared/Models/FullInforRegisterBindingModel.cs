/*
 * Extends RegisterBindingModel with optional profile and farm details for a fuller registration
 * request. Data-annotation validation checks the MaxLength attributes, and the DataMember names
 * give the lowercase wire keys such as fullname and farmsize.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class FullInforRegisterBindingModel : RegisterBindingModel
    {
        /// <summary>
        /// A limit of 39 means a 40-character name fails, which matches the message's under-40
        /// rule; a null name passes because MaxLength accepts null.
        /// </summary>
        [MaxLength(39, ErrorMessage = "Vui lòng nhập Họ và Tên với độ dài ít hơn 40 ký tự.")]
        [DataMember(Name = "fullname", IsRequired = false)]
        public string FullName { get; set; }

        [MaxLength(200, ErrorMessage = "Vui lòng nhập Địa Chỉ với độ dài ít hơn 200 ký tự.")]
        [DataMember(Name = "address", IsRequired = false)]
        public string Address { get; set; }

        [DataMember(Name = "locationid", IsRequired = false)]
        public Guid? LocationId { get; set; }

        /// <summary>
        /// Same pattern as FullName: 49 allows up to 49 characters, so a 50-character value fails.
        /// </summary>
        [MaxLength(49, ErrorMessage = "Vui lòng nhập Kích Thước Trang Trại với độ dài ít hơn 50 ký tự.")]
        [DataMember(Name = "farmsize", IsRequired = false)]
        public string FarmSize { get; set; }

        [MaxLength(49, ErrorMessage = "Vui lòng nhập Loại Trang Trại với độ dài ít hơn 50 ký tự.")]
        [DataMember(Name = "farmtype", IsRequired = false)]
        public string FarmType { get; set; }

        [DataMember(Name = "categoryid", IsRequired = false)]
        public Guid? CategoryId { get; set; }

        /// <summary>
        /// FactoryIds is a single string, not a list of Guids.
        /// </summary>
        [DataMember(Name = "factoryIds", IsRequired = false)]
        public string FactoryIds { get; set; }
    }
}
