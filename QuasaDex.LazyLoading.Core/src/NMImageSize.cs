/*
 * Width and height pair in which the default 0x0 means no particular size; IsValid and ToString
 * both need both dimensions above zero.
 */
namespace QuasaDex.LazyLoading.Core
{
    public struct NMImageSize
    {
        public int Width;
        public int Height;

        public bool IsValid
        {
            get { return Width > 0 && Height > 0; }
        }

        public override string ToString()
        {
            return (Width > 0 && Height > 0) ? string.Format("{0}x{1}", Width, Height) : "<undefined>";
        }
    }
}
