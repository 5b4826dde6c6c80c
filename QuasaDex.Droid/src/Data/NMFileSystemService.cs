/*
 * Android implementation that reads the write time directly from the file system.
 */
using System;
using System.IO;
using QuasaDex.Data.Core.FileSystem;

namespace QuasaDex.Data.Droid.FileSystem
{
    public class NMFileSystemService : INMFileSystemService
    {
        public DateTime GetLastWriteTime(string absolutePath)
        {
            // Returns local time, not UTC.
            return File.GetLastWriteTime(absolutePath);
        }
    }
}
