/*
 * Input validation results; None is zero, so unset reads as None.
 */
namespace EvbeNex.Core.Enums
{
    public enum ValidationError
    {
        None,
        Blank,
        Length,
        Character,
        NotSame,
        NotMatchRegex
    }
}
