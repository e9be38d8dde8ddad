/*
 * Declares one call that maps an icon string to a path string.
 */
namespace EvbeNex.Core.Helpers.Interface
{
    public interface IResourceHelper
    {
        string IconPath(string icon);
    }
}
