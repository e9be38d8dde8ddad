/*
 * Units a weight can be given in: Kg or Tan.
 */
namespace EvbeNex.Shared.Enums
{
    public enum WeightUnit
    {
        Kg,
        Tan
    }
}
