/*
 * Whether sales volumes are grouped by month or by quarter.
 */
namespace EvbeNex.Shared.Enums.SalesVolumes
{
    public enum SalesVolumesDisplayType
    {
        ByMonth,
        ByQuarter
    }
}
