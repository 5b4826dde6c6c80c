/*
 * Base image loader that merges concurrent loads of the same file and size into one run of the
 * subclass's DoLoadImage, through a task collapser keyed by path and size.
 */
using System.Threading.Tasks;
using System.Threading;
using QuasaDex.Misc.Core;

namespace QuasaDex.LazyLoading.Core
{  
    public abstract class NMLoadRequestCollapsingImageLoadingService<TImage> : INMImageLoadingService<TImage>
        where TImage : class
    {
        private readonly NMTaskCollapser<TImage> _taskCollapser = new NMTaskCollapser<TImage>("NMLoadRequestCollapser");

        protected abstract Task<TImage> DoLoadImage (string filePath, NMImageSize size, CancellationToken cancellationToken);

        public Task<TImage> LoadImage (string filePath, NMImageSize size, CancellationToken cancellationToken)
        {
            // DoLoadImage receives a default token, so the shared load is not bound to any single
            // caller's token; the caller's token goes only to the collapser.
            return _taskCollapser.RunCollapsed (GetCollapseKey (filePath, size), () => DoLoadImage (filePath, size, default(CancellationToken)), cancellationToken);
        }

        protected virtual string GetCollapseKey (string filePath, NMImageSize size)
        {
            // For example, "/img/a.png" at 100 by 50 yields "/img/a.png_100-50".
            return filePath + "_" + size.Width + "-" + size.Height;
        }
    }
}
