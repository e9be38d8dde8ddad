/*
 * Device operating systems; Android, with value 0, is the only member.
 */
namespace EvbeNex.Shared.Enums
{
    public enum OsType
    {
        Android
    }
}
