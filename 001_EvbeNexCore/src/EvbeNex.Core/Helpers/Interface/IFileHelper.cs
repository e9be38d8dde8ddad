/*
 * Declares one call that maps a path string to a byte array.
 */
namespace EvbeNex.Core.Helpers.Interface
{
    public interface IFileHelper
    {
        byte[] GetBytes(string path);
    }
}
