// Stand-in for WPF's PresentationCore imaging on this Mono machine: the pixel formats, colour contexts
// and transforms that the program uses, mapped onto System.Drawing.
using GdiFormat = System.Drawing.Imaging.PixelFormat;

namespace System.Windows.Media
{
    /// <summary>
    /// A pixel layout, held as the System.Drawing format with the same bytes in memory.
    /// </summary>
    public struct PixelFormat
    {
        internal readonly GdiFormat Gdi;

        internal PixelFormat(GdiFormat gdi)
        {
            Gdi = gdi;
        }

        public static bool operator ==(PixelFormat left, PixelFormat right) { return left.Gdi == right.Gdi; }
        public static bool operator !=(PixelFormat left, PixelFormat right) { return left.Gdi != right.Gdi; }
        public override bool Equals(object obj) { return obj is PixelFormat && ((PixelFormat)obj).Gdi == Gdi; }
        public override int GetHashCode() { return (int)Gdi; }
    }

    /// <summary>
    /// GDI's 24 and 32 bit formats keep blue, green, red (and alpha) in this byte order, as WPF's do.
    /// </summary>
    public static class PixelFormats
    {
        public static PixelFormat Bgr24 { get { return new PixelFormat(GdiFormat.Format24bppRgb); } }
        public static PixelFormat Bgra32 { get { return new PixelFormat(GdiFormat.Format32bppArgb); } }
        public static PixelFormat Pbgra32 { get { return new PixelFormat(GdiFormat.Format32bppPArgb); } }
    }

    /// <summary>
    /// A colour space: an embedded ICC profile, or the one that goes with a pixel format.
    /// </summary>
    public class ColorContext
    {
        internal readonly byte[] Profile;
        internal readonly PixelFormat Format = PixelFormats.Bgra32;

        public ColorContext(PixelFormat pixelFormat)
        {
            Format = pixelFormat;
        }

        internal ColorContext(byte[] profile)
        {
            Profile = profile;
        }
    }

    public abstract class ImageSource
    {
        internal ImageSource()
        {
        }

        public abstract ImageMetadata Metadata { get; }
    }

    public abstract class ImageMetadata
    {
        internal ImageMetadata()
        {
        }
    }

    public abstract class Transform
    {
        internal Transform()
        {
        }
    }

    public sealed class ScaleTransform : Transform
    {
        internal readonly double ScaleX;
        internal readonly double ScaleY;

        public ScaleTransform(double scaleX, double scaleY)
        {
            ScaleX = scaleX;
            ScaleY = scaleY;
        }
    }
}
