// Stand-in for MvvmCross.Plugins.File.IMvxFileStore: files on the local disk below a root folder
using System;
using System.IO;

namespace MvvmCross.Plugins.File
{
    public interface IMvxFileStore
    {
        string NativePath(string path);
        void EnsureFolderExists(string folderPath);
        void WriteFile(string path, Action<Stream> writeMethod);
    }

    public class MvxFileStore : IMvxFileStore
    {
        public MvxFileStore(string rootFolder)
        {
            RootFolder = rootFolder;
        }

        public string RootFolder { get; }

        public string NativePath(string path)
            => path.StartsWith(RootFolder, StringComparison.Ordinal) ? path : Path.Combine(RootFolder, path.TrimStart('/', '\\'));

        public void EnsureFolderExists(string folderPath) => Directory.CreateDirectory(NativePath(folderPath));

        public void WriteFile(string path, Action<Stream> writeMethod)
        {
            var fullPath = NativePath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            using (var stream = new FileStream(fullPath, FileMode.Create, FileAccess.Write))
                writeMethod(stream);
        }
    }
}
