/*
 * Decodes image files into Android Bitmaps on the thread pool for the request-collapsing loader
 * base.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using QuasaDex.LazyLoading.Core;

namespace QuasaDex.LazyLoading.Droid
{
    /// <summary>
    /// Decodes image files into Bitmaps, shrunk to fit the requested size when it is valid.
    /// </summary>
    public class NMImageLoadingService : NMLoadRequestCollapsingImageLoadingService<Bitmap>
    {
        protected override Task<Bitmap> DoLoadImage(string filePath, NMImageSize size, CancellationToken cancellationToken)
        {
            // The token only keeps a not-yet-started decode from running; a running decode
            // finishes.
            return Task.Run(() => DecodeFile(filePath, size), cancellationToken);
        }

        internal static Bitmap DecodeFile(string filePath, NMImageSize size)
        {
            var bitmap = BitmapFactory.DecodeFile(filePath);
            // BitmapFactory returns null for unreadable or non-image files; this becomes an
            // IOException for the caller.
            if (bitmap == null)
                throw new IOException("Image file could not be decoded: " + filePath);
            if (!size.IsValid)
                return bitmap;

            // Keeps the aspect ratio and never enlarges.
            var scale = Math.Min(1.0, Math.Min((double)size.Width / bitmap.Width, (double)size.Height / bitmap.Height));
            if (scale >= 1.0)
                return bitmap;
            // Math.Max keeps very thin images at one pixel: 1000x1 at scale 0.1 rounds the height
            // to 0, which becomes 1.
            var width = Math.Max(1, (int)Math.Round(bitmap.Width * scale));
            var height = Math.Max(1, (int)Math.Round(bitmap.Height * scale));
            return Bitmap.CreateScaledBitmap(bitmap, width, height, true);
        }
    }
}
