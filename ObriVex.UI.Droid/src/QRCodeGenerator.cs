/*
 * Renders a string as a square QR code bitmap: ZXing encodes it into a bit matrix, and each set
 * cell becomes a black pixel and each clear cell a white one.
 */
using System;
using Android.Graphics;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace ObriVex.UI.Droid
{
    public class QRCodeGenerator : IQRCodeGenerator
    {
        int WHITE = Color.White.ToArgb();
        int BLACK = Color.Black.ToArgb();

        public QRCodeGenerator ()
        {
        }

        public Bitmap EncodeAsBitmap (String str, int width)
        {
            var writer = new MultiFormatWriter ();
            // The width is used for both sides; the loop reads the matrix's own Width and Height
            // instead of assuming them.
            BitMatrix matrix = writer.encode (str, BarcodeFormat.QR_CODE, width, width, null);

            int w = matrix.Width;
            int h = matrix.Height;
            int[] pixels = new int[w * h];
            for (int y = 0; y < h; y++) {
                // Row-major order: for example, with w = 200 the cell (3, 2) lands at index
                // 2*200+3 = 403.
                int offset = y * w;
                for (int x = 0; x < w; x++) {
                    pixels [offset + x] = matrix [x, y] ? BLACK : WHITE;
                }
            }
            Bitmap bitmap = Bitmap.CreateBitmap (w, h, Bitmap.Config.Argb8888);
            bitmap.SetPixels (pixels, 0, w, 0, 0, w, h);
            return bitmap;
        }
    }
}
