/*
 * Holds an image together with the absolute path of its cache file and that file's last
 * modification time.
 */
using System;
using QuasaDex.Data.Core;
namespace QuasaDex.LazyLoading.Core
{
    public class NMCachedImage<TImage>
        where TImage : class
    {
        public TImage Image { get; set; }
        public string AbsoluteCacheFilePath { get; set; }
        public DateTime LastFileModificationDate { get; set; }
    }
}
