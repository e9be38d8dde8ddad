/*
 * Marker for the view that led to visit creation; None is the default.
 */
namespace EvbeNex.Core.Enums
{
    public enum JumpFromToCreateVisit
    {
        None,
        DashboardView,
        ListVisitView
    }
}
