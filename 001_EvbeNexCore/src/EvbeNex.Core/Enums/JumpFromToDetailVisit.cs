/*
 * Marker for the view that led to visit detail; None is the default.
 */
namespace EvbeNex.Core.Enums
{
    public enum JumpFromToDetailVisit
    {
        None,
        DashboardView,
        ListVisitView
    }
}
