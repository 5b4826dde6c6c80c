/*
 * Contract for encoding a string into an Android Bitmap of a given width.
 */
using Android.Graphics;

namespace ObriVex.UI.Droid
{
    public interface IQRCodeGenerator
    {
        Bitmap EncodeAsBitmap(string str, int width);
    }
}
