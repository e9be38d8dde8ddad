/*
 * Defines two tutorial filter kinds, Topic and Period, with implicit values zero and one.
 */
namespace EvbeNex.Core.Enums
{
    public enum TutorialFilterType
    {
        Topic,Period
    }
}
