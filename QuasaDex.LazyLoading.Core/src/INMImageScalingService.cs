/*
 * Declares writing a scaled copy of an image file to another path at the given size.
 */
using System.Threading.Tasks;
using System.Threading;

namespace QuasaDex.LazyLoading.Core
{
    public interface INMImageScalingService
    {        
        Task ScaleImage (string inAbsoluteFilePath, string outAbsoluteFilePath, NMImageSize outSize, CancellationToken cancellationToken);
    }
}
