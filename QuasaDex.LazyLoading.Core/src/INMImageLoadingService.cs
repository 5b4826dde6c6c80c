/*
 * Declares cancellable asynchronous loading of an image from a file path at a requested size.
 */
using System.Threading.Tasks;
using System.Threading;

namespace QuasaDex.LazyLoading.Core
{
    public interface INMImageLoadingService<TImage>
        where TImage : class
    {
        Task<TImage> LoadImage (string filePath, NMImageSize size, CancellationToken cancellationToken);       
    }
}
