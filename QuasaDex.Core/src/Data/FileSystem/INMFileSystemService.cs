/*
 * Reads a file's last write time from an absolute path.
 */
using System;

namespace QuasaDex.Data.Core.FileSystem
{
    public interface INMFileSystemService
    {
        DateTime GetLastWriteTime(string absolutePath);
    }
}
