// Stand-in for Android.Graphics of Mono.Android: colours, bitmaps holding their pixels, and drawing types that draw nothing.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb)
        {
            A = (byte)(argb >> 24);
            R = (byte)(argb >> 16);
            G = (byte)(argb >> 8);
            B = (byte)argb;
        }

        public Color(byte r, byte g, byte b, byte a = 255)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color Black => new Color(0, 0, 0);

        public static Color White => new Color(255, 255, 255);

        public static Color Transparent => new Color(0, 0, 0, 0);

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        public static explicit operator int(Color color) => color.ToArgb();

        // #RGB, #ARGB, #RRGGBB or #AARRGGBB
        public static Color ParseColor(string colorString)
        {
            // Unlike Android, which needs a leading '#' and also accepts colour names such as
            // "red", this stub trims spaces, does not need the '#', accepts the short #RGB and
            // #ARGB forms, and throws ArgumentException for any colour name.
            var hex = colorString.Trim().TrimStart('#');
            if (hex.Length <= 4)
            {
                hex = string.Concat(Array.ConvertAll(hex.ToCharArray(), c => new string(c, 2)));
            }
            if (hex.Length == 6)
            {
                hex = "FF" + hex;
            }
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb))
            {
                throw new ArgumentException("Unknown color " + colorString);
            }
            return new Color(unchecked((int)argb));
        }

        public override string ToString() => $"#{ToArgb():X8}";
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }

    public class Typeface : Java.Lang.Object
    {
        Typeface(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static Typeface Default { get; } = new Typeface("sans-serif");

        // The font file must be in the app's Assets folder, as on the device.
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            mgr.Open(path).Dispose();
            return new Typeface(path);
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        readonly int[] _pixels;

        Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
            _pixels = new int[width * height];
        }

        public int Width { get; }

        public int Height { get; }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        /// <summary>
        /// The matrix and the filter flag are ignored, so this only crops, where Android would also
        /// transform the cropped pixels by the matrix.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var bitmap = new Bitmap(width, height);
            for (var row = 0; row < height; row++)
            {
                Array.Copy(source._pixels, (y + row) * source.Width + x, bitmap._pixels, row * width, width);
            }
            return bitmap;
        }

        // Nearest-pixel scaling
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var bitmap = new Bitmap(dstWidth, dstHeight);
            for (var y = 0; y < dstHeight; y++)
            {
                for (var x = 0; x < dstWidth; x++)
                {
                    // Unlike Android, the filter flag is not used here, so every scale takes the
                    // nearest source pixel.
                    bitmap._pixels[y * dstWidth + x] = src._pixels[y * src.Height / dstHeight * src.Width + x * src.Width / dstWidth];
                }
            }
            return bitmap;
        }

        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (var row = 0; row < height; row++)
            {
                Array.Copy(pixels, offset + row * stride, _pixels, (y + row) * Width + x, width);
            }
        }

        public int GetPixel(int x, int y) => _pixels[y * Width + x];

        internal static Bitmap FromRgba(byte[] rgba, int width, int height)
        {
            var bitmap = new Bitmap(width, height);
            for (var i = 0; i < bitmap._pixels.Length; i++)
            {
                bitmap._pixels[i] = (rgba[4 * i + 3] << 24) | (rgba[4 * i] << 16) | (rgba[4 * i + 1] << 8) | rgba[4 * i + 2];
            }
            return bitmap;
        }

        // Writes the bitmap as PNG or JPEG (WEBP is written as PNG).
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var rgba = new byte[_pixels.Length * 4];
            for (var i = 0; i < _pixels.Length; i++)
            {
                var color = new Color(_pixels[i]);
                rgba[4 * i] = color.R;
                rgba[4 * i + 1] = color.G;
                rgba[4 * i + 2] = color.B;
                rgba[4 * i + 3] = color.A;
            }
            var writer = new StbImageWriteSharp.ImageWriter();
            if (format == CompressFormat.Jpeg)
            {
                writer.WriteJpg(rgba, Width, Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
            }
            else
            {
                writer.WritePng(rgba, Width, Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            }
            return true;
        }

        public class Config : Java.Lang.Object
        {
            public static Config Argb8888 { get; } = new Config();
        }

        public class CompressFormat : Java.Lang.Object
        {
            public static CompressFormat Png { get; } = new CompressFormat();

            public static CompressFormat Jpeg { get; } = new CompressFormat();

            public static CompressFormat Webp { get; } = new CompressFormat();
        }
    }

    public static class BitmapFactory
    {
        // Decodes PNG, JPEG, GIF or BMP data; null when it is none of them, as on the device.
        public static Bitmap DecodeStream(Stream stream)
        {
            try
            {
                var image = StbImageSharp.ImageResult.FromStream(stream, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                return Bitmap.FromRgba(image.Data, image.Width, image.Height);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Bitmap DecodeFile(string pathName)
        {
            if (!File.Exists(pathName)) return null;
            using (var stream = File.OpenRead(pathName))
            {
                return DecodeStream(stream);
            }
        }

        // A drawable image file of the app; drawables written as XML give a 1x1 bitmap.
        public static Bitmap DecodeResource(Resources res, int id)
        {
            var folder = System.IO.Path.Combine(App.AndroidDevice.AppDirectory, "Resources", "drawable");
            var name = res.NameOf(id).Name;
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => string.Equals(System.IO.Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) : null;
            return (file == null ? null : DecodeFile(file)) ?? Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888);
        }
    }

    public class Matrix : Java.Lang.Object
    {
        /// <summary>
        /// This stub's matrix keeps no values, so the scale is dropped, unlike Android, where it is
        /// post-multiplied into the matrix.
        /// </summary>
        public bool PostScale(float sx, float sy) => true;
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1
    }

    public class Paint : Java.Lang.Object
    {
        /// <summary>
        /// The flags are ignored here, and SetStyle below stores nothing, unlike Android's Paint,
        /// which keeps both.
        /// </summary>
        public Paint(PaintFlags flags)
        {
        }

        public Color Color { get; set; }

        public void SetStyle(Style style)
        {
        }

        public class Style : Java.Lang.Object
        {
            public static Style Fill { get; } = new Style();
        }
    }

    public class Path : Java.Lang.Object
    {
        public void AddOval(RectF oval, Direction dir)
        {
        }

        public class Direction : Java.Lang.Object
        {
            public static Direction Cw { get; } = new Direction();
        }
    }

    public class RectF : Java.Lang.Object
    {
        /// <summary>
        /// The four coordinates are discarded, unlike Android's RectF, which keeps them as Left,
        /// Top, Right and Bottom.
        /// </summary>
        public RectF(float left, float top, float right, float bottom)
        {
        }
    }

    public class Point : Java.Lang.Object
    {
        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }

        public void Set(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public class Canvas : Java.Lang.Object
    {
        public virtual int Width { get; set; }

        public virtual int Height { get; set; }

        /// <summary>
        /// This gives a fixed 1 and keeps no saved state, while Android returns the growing save
        /// count and Restore pops it.
        /// </summary>
        public int Save() => 1;

        public void Restore()
        {
        }

        public bool ClipPath(Path path) => true;

        /// <summary>
        /// Nothing is drawn here, unlike Android, and ClipPath above clips nothing.
        /// </summary>
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        // The drawable resource it was loaded from, if any
        public string ResourceName { get; internal set; }
    }
}
