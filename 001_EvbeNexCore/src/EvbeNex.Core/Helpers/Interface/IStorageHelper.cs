/*
 * Saves photo bytes under a file name and returns a string, and stores and reads back a
 * launched-once flag.
 */
namespace EvbeNex.Core.Helpers.Interface
{
    public interface IStorageHelper
    {
        string SavePhoto(byte[] data, string filename);

        void SaveIsAppAlreadyLaunchedOnce(bool isAlreadyLaunched);

        bool IsAppAlreadyLaunchedOnce();
    }
}
