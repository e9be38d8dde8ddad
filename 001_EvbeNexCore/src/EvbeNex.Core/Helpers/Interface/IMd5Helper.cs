/*
 * Returns a string form of the MD5 hash of the given password.
 */
namespace EvbeNex.Core.Helpers.Interface
{
    public interface IMd5Helper
    {
        string HashMd5(string password);
    }
}
