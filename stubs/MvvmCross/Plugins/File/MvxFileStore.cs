// Stand-in for MvvmCross.Plugin.File: a file store whose relative paths live under a real root folder.
using System;
using System.IO;

namespace MvvmCross.Plugin.File
{
    /// <summary>
    /// MvvmCross's IMvxFileStore has more members than this stub, including deleting, moving and
    /// listing files and folders, and async reads and writes.
    /// </summary>
    public interface IMvxFileStore
    {
        bool TryReadTextFile(string path, out string contents);

        bool TryReadBinaryFile(string path, Func<Stream, bool> readMethod);

        void WriteFile(string path, string contents);

        bool Exists(string path);

        void EnsureFolderExists(string folderPath);

        string PathCombine(string items0, string items1);
    }

    public class MvxFileStore : IMvxFileStore
    {
        private readonly string _rootFolder;

        public MvxFileStore(string rootFolder)
        {
            _rootFolder = rootFolder;
            Directory.CreateDirectory(rootFolder);
        }

        public bool TryReadTextFile(string path, out string contents)
        {
            var fullPath = FullPath(path);
            contents = System.IO.File.Exists(fullPath) ? System.IO.File.ReadAllText(fullPath) : null;
            return contents != null;
        }

        public bool TryReadBinaryFile(string path, Func<Stream, bool> readMethod)
        {
            var fullPath = FullPath(path);
            if (!System.IO.File.Exists(fullPath))
            {
                return false;
            }

            using (var stream = System.IO.File.OpenRead(fullPath))
            {
                return readMethod(stream);
            }
        }

        public void WriteFile(string path, string contents)
        {
            var fullPath = FullPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            System.IO.File.WriteAllText(fullPath, contents);
        }

        public bool Exists(string path) => System.IO.File.Exists(FullPath(path));

        public void EnsureFolderExists(string folderPath)
        {
            Directory.CreateDirectory(FullPath(folderPath));
        }

        public string PathCombine(string items0, string items1) => Path.Combine(items0, items1);

        private string FullPath(string path) => Path.Combine(_rootFolder, path);
    }
}
