using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    /// <summary>
    ///     About information object
    /// </summary>
    [DataContract]
    public class AboutInformation
    {
        /// <summary>
        ///     release day 
        /// </summary>
        [DataMember(Name = "ReleaseDay")]
        public DateTime ReleaseDay { get; set; }

        /// <summary>
        ///     contact information 
        /// </summary>
        [DataMember(Name = "ContactInformation")]
        public string ContactInformation { get; set; }

        /// <summary>
        ///     phone 
        /// </summary>
        [DataMember(Name = "Phone")]
        public string Phone { get; set; }

        /// <summary>
        ///     fax 
        /// </summary>
        [DataMember(Name = "Fax")]
        public string Fax { get; set; }

        /// <summary>
        ///     email 
        /// </summary>
        [DataMember(Name = "Email")]
        public string Email { get; set; }

        /// <summary>
        ///     app name 
        /// </summary>
        [DataMember(Name = "NameApp")]
        public string NameApp { get; set; }

        /// <summary>
        ///     logo 
        /// </summary>
        [DataMember(Name = "LogoPathOfProduction")]
        public string LogoPathOfProduction { get; set; }

        /// <summary>
        ///     latest version
        /// </summary>
        [DataMember(Name = "LatestVersion")]
        public string LatestVersion { get; set; }

        /// <summary>
        ///     visible flag
        /// </summary>
        [DataMember(Name = "IsShow")]
        public bool IsShow { get; set; }

        /// <summary>
        ///     release notes
        /// </summary>
        [DataMember(Name = "ReleaseNotes")]
        public string ReleaseNotes { get; set; }
    }
}
