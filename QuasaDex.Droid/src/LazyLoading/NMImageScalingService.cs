/*
 * Decodes an image, shrinks it to the target size and saves the result as a PNG file.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using QuasaDex.LazyLoading.Core;

namespace QuasaDex.LazyLoading.Droid
{
    /// <summary>
    /// Writes the image shrunk to fit the size as a PNG, which keeps transparency.
    /// </summary>
    public class NMImageScalingService : INMImageScalingService
    {
        public Task ScaleImage(string inAbsoluteFilePath, string outAbsoluteFilePath, NMImageSize outSize,
            CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                var bitmap = NMImageLoadingService.DecodeFile(inAbsoluteFilePath, outSize);
                // Checked after the decode so a cancelled request writes no output file.
                cancellationToken.ThrowIfCancellationRequested();
                // File.Create overwrites an existing output file; PNG is lossless, so the quality
                // value has no effect.
                using (var stream = File.Create(outAbsoluteFilePath))
                    bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            }, cancellationToken);
        }
    }
}
