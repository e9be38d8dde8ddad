/*
 * Named string constants, each equal to its own member name, so callers use a checked name instead
 * of a literal. Changing a constant's value changes the key every caller passes on, while the
 * member name stays the same.
 */
namespace EvbeNex.Shared.Enums
{
    public static class StringKey
    {
        public const string AccountReceivable = "AccountReceivable";
        public const string New = "New";
        public const string NotUpdatedYet = "NotUpdatedYet";
        public const string PostfixForPlural = "PostfixForPlural";
        public const string SalesVolumesQuantity = "SalesVolumesQuantity";
        public const string SeeMore = "SeeMore";
        public const string Topic = "Topic";
        public const string VisitReportApproved = "VisitReportApproved";
        public const string VisitReportRejected = "VisitReportRejected";
        public const string VisitReportSent = "VisitReportSent";
    }
}
