/*
 * String constants naming locale texts, each set to exactly its own name, so code can refer to a
 * text key through a checked identifier instead of a literal.
 */
namespace EvbeNex.Core
{
    /// <summary>
    /// Keys of the locale texts
    /// </summary>
    public static class LanguageKey
    {
        /// <summary>
        /// These keys cover creating and updating visits: titles, success and failure messages,
        /// required-field and maximum-length validation texts, and customer labels. Changing a
        /// value, not the constant's name, changes which locale entry is looked up.
        /// </summary>
        public const string ContactPersonMaxlength = "ContactPersonMaxlength";
        public const string CreateVisit = "CreateVisit";
        public const string CreateVisitFail = "CreateVisitFail";
        public const string CreateVisitSuccess = "CreateVisitSuccess";
        public const string CusCode = "CusCode";
        public const string CustomerCodeLabel = "CustomerCodeLabel";
        public const string CustomerInfor = "CustomerInfor";
        public const string CustomerName = "CustomerName";
        public const string CustomerRequired = "CustomerRequired";
        public const string EvbeNexVideo = "EvbeNexVideo";
        public const string OtherVisit = "OtherVisit";
        public const string ParticipantMaxlength = "ParticipantMaxlength";
        public const string PotentialCode = "PotentialCode";
        public const string ReasonTypeRequired = "ReasonTypeRequired";
        public const string StartDateRequired = "StartDateRequired";
        public const string StartGreaterThanNow = "StartGreaterThanNow";
        public const string UpdateVisit = "UpdateVisit";
        public const string UpdateVisitSuccess = "UpdateVisitSuccess";
        public const string VisitGoalOtherMaxlength = "VisitGoalOtherMaxlength";
        public const string VisitInfor = "VisitInfor";
        public const string VisitLocationMaxlength = "VisitLocationMaxlength";
        public const string VisitLocationRequired = "VisitLocationRequired";
        public const string VisitTypeOtherMaxlength = "VisitTypeOtherMaxlength";
        public const string VisitTypeRequired = "VisitTypeRequired";
    }
}
