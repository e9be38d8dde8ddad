/*
 * Marker held in IDataModel for update-report navigation; None is the default.
 */
namespace EvbeNex.Core.Enums
{
    public enum JumpFromUpdateReportVisitView
    {
        None,
        UpdateReport
    }
}
