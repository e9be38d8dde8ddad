/*
 * User role; Supporter is value zero, so unset reads as Supporter.
 */
namespace EvbeNex.Core.Enums
{
    public enum UserLevel
    {
        Supporter, User
    }
}
