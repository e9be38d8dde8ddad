// Stand-in for MvvmCross (core): reads the app's bundled resources (Android assets) from a folder.
using System;
using System.IO;

namespace MvvmCross.Base
{
    public interface IMvxResourceLoader
    {
        void GetResourceStream(string resourcePath, Action<Stream> streamAction);
    }

    public class MvxResourceLoader : IMvxResourceLoader
    {
        private readonly string _rootFolder;

        public MvxResourceLoader(string rootFolder)
        {
            _rootFolder = rootFolder;
        }

        public void GetResourceStream(string resourcePath, Action<Stream> streamAction)
        {
            // Opens a file under the root folder, whereas MvvmCross's Android loader opens the
            // path as an app asset.
            var fullPath = Path.Combine(_rootFolder, resourcePath);
            if (!File.Exists(fullPath))
            {
                throw new FileNotFoundException($"Resource not found: {resourcePath}", fullPath);
            }

            using (var stream = File.OpenRead(fullPath))
            {
                streamAction(stream);
            }
        }
    }
}
