// Stand-in for WPF's PresentationCore imaging on this Mono machine: frames are decoded by System.Drawing
// (libgdiplus); format conversion and scaling work on the GDI bitmap, and pixels are read through LockBits.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using GdiFormat = System.Drawing.Imaging.PixelFormat;
using PixelFormat = System.Windows.Media.PixelFormat;

namespace System.Windows.Media.Imaging
{
    [Flags]
    public enum BitmapCreateOptions
    {
        None = 0,
        DelayCreation = 2,
        IgnoreColorProfile = 4,
    }

    public enum BitmapCacheOption
    {
        None = 2,
    }

    /// <summary>
    /// A GDI bitmap and the format its pixels are read out in. LockBits converts from the bitmap's own
    /// format, so converted sources share the bitmap of their source.
    /// </summary>
    public abstract class BitmapSource : ImageSource
    {
        internal Bitmap bitmap;
        internal GdiFormat format;
        internal BitmapMetadata metadata;

        internal virtual Bitmap Gdi { get { return bitmap; } }
        public virtual int PixelWidth { get { return Gdi.Width; } }
        public virtual int PixelHeight { get { return Gdi.Height; } }
        public virtual PixelFormat Format { get { Bitmap gdi = Gdi; return new PixelFormat(format); } }
        public override ImageMetadata Metadata { get { return metadata; } }

        /// <summary>
        /// Copies the rectangle's rows into a byte array, row y at offset + y * stride.
        /// </summary>
        public virtual void CopyPixels(Int32Rect sourceRect, Array pixels, int stride, int offset)
        {
            Bitmap gdi = Gdi;
            Rectangle rect = new Rectangle(sourceRect.X, sourceRect.Y, sourceRect.Width, sourceRect.Height);
            int rowBytes = (rect.Width * Image.GetPixelFormatSize(format) + 7) / 8;
            BitmapData data = gdi.LockBits(rect, ImageLockMode.ReadOnly, format);
            try
            {
                for (int y = 0; y < rect.Height; y++)
                    Marshal.Copy(data.Scan0 + y * data.Stride, (byte[])pixels, offset + y * stride, rowBytes);
            }
            finally
            {
                gdi.UnlockBits(data);
            }
        }
    }

    public class BitmapFrame : BitmapSource
    {
        Stream stream;
        bool useColorProfile;

        BitmapFrame()
        {
        }

        /// <summary>
        /// Reads the metadata, then decodes the image, which throws for a stream that holds none.
        /// With DelayCreation the image is only decoded when first needed, from the still open stream.
        /// </summary>
        public static BitmapFrame Create(Stream bitmapStream, BitmapCreateOptions createOptions, BitmapCacheOption cacheOption)
        {
            BitmapFrame frame = new BitmapFrame();
            frame.stream = bitmapStream;
            frame.useColorProfile = (createOptions & BitmapCreateOptions.IgnoreColorProfile) == 0;
            frame.metadata = new BitmapMetadata(BitmapMetadata.ReadTiff(bitmapStream));
            if ((createOptions & BitmapCreateOptions.DelayCreation) == 0)
                frame.Decode();
            return frame;
        }

        public static BitmapFrame Create(BitmapSource source)
        {
            BitmapFrame frame = new BitmapFrame();
            frame.bitmap = source.Gdi;
            frame.format = source.format;
            return frame;
        }

        internal override Bitmap Gdi { get { return bitmap ?? Decode(); } }

        Bitmap Decode()
        {
            stream.Position = 0;
            bitmap = (Bitmap)Image.FromStream(stream, useColorProfile);
            format = bitmap.PixelFormat;
            return bitmap;
        }

        /// <summary>
        /// The embedded ICC profile (tag 0x8773), or null when the file has none.
        /// </summary>
        public virtual ReadOnlyCollection<ColorContext> ColorContexts
        {
            get
            {
                if (Array.IndexOf(Gdi.PropertyIdList, 0x8773) < 0)
                    return null;
                return new ReadOnlyCollection<ColorContext>(new[] { new ColorContext(bitmap.GetPropertyItem(0x8773).Value) });
            }
        }
    }

    public sealed class FormatConvertedBitmap : BitmapSource, ISupportInitialize
    {
        public BitmapSource Source { get; set; }
        public PixelFormat DestinationFormat { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            bitmap = Source.Gdi;
            format = DestinationFormat.Gdi;
        }
    }

    /// <summary>
    /// System.Drawing offers no colour management here, so the pixels are only brought into the
    /// destination context's format; the profiles are not applied.
    /// </summary>
    public sealed class ColorConvertedBitmap : BitmapSource, ISupportInitialize
    {
        public BitmapSource Source { get; set; }
        public ColorContext SourceColorContext { get; set; }
        public ColorContext DestinationColorContext { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            bitmap = Source.Gdi;
            format = DestinationColorContext.Format.Gdi;
        }
    }

    /// <summary>
    /// Scales its source into a new 32 bit bitmap; only ScaleTransform is handled.
    /// </summary>
    public sealed class TransformedBitmap : BitmapSource
    {
        public TransformedBitmap(BitmapSource source, Transform newTransform)
        {
            ScaleTransform scale = (ScaleTransform)newTransform;
            int width = Math.Max(1, (int)Math.Round(source.PixelWidth * scale.ScaleX));
            int height = Math.Max(1, (int)Math.Round(source.PixelHeight * scale.ScaleY));
            bitmap = new Bitmap(source.Gdi, width, height);
            format = GdiFormat.Format32bppArgb;
        }
    }

    /// <summary>
    /// The EXIF tags of a JPEG's APP1 block or a TIFF file's first IFD and its EXIF IFD, read from the
    /// file's bytes (System.Drawing drops the rating tag and reads no tags from a stream).
    /// </summary>
    public class BitmapMetadata : ImageMetadata
    {
        readonly byte[] tiff;
        readonly bool motorola;
        readonly Dictionary<int, int> entries = new Dictionary<int, int>();

        internal BitmapMetadata(byte[] tiff)
        {
            this.tiff = tiff;
            if (tiff == null)
                return;
            try
            {
                motorola = tiff[0] == 'M';
                ReadIfd(Number(4, 4), true);
            }
            catch (IndexOutOfRangeException)
            {
                // A broken block keeps the entries read so far.
            }
        }

        /// <summary>
        /// The TIFF block of the stream: a whole TIFF file, or the one after a JPEG's "Exif" APP1
        /// marker; null for other files. Leaves the stream at its start.
        /// </summary>
        internal static byte[] ReadTiff(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            byte[] block = null;
            stream.Position = 0;
            byte[] head = reader.ReadBytes(4);
            if (head.Length == 4 && (head[0] == 'I' && head[1] == 'I' || head[0] == 'M' && head[1] == 'M'))
            {
                stream.Position = 0;
                block = reader.ReadBytes((int)stream.Length);
            }
            else if (head.Length == 4 && head[0] == 0xFF && head[1] == 0xD8)
            {
                stream.Position = 2;
                int marker;
                while (reader.ReadByte() == 0xFF && (marker = reader.ReadByte()) != 0xDA && marker != 0xD9)
                {
                    int length = reader.ReadByte() << 8 | reader.ReadByte();
                    byte[] segment = reader.ReadBytes(length - 2);
                    if (marker == 0xE1 && segment.Length > 14 && Encoding.ASCII.GetString(segment, 0, 6) == "Exif\0\0")
                    {
                        block = new byte[segment.Length - 6];
                        Array.Copy(segment, 6, block, 0, block.Length);
                        break;
                    }
                }
            }
            stream.Position = 0;
            return block;
        }

        void ReadIfd(int offset, bool first)
        {
            for (int i = 0, count = Number(offset, 2); i < count; i++)
            {
                int entry = offset + 2 + 12 * i;
                int tag = Number(entry, 2);
                entries[tag] = entry;
                if (first && tag == 0x8769)
                    ReadIfd(Number(entry + 8, 4), false);
            }
        }

        int Number(int offset, int size)
        {
            int n = 0;
            for (int i = 0; i < size; i++)
                n = n << 8 | tiff[offset + (motorola ? i : size - 1 - i)];
            return n;
        }

        /// <summary>
        /// The value bytes of a tag's entry; null when they lie outside the block.
        /// </summary>
        byte[] Bytes(int entry, int type)
        {
            long size = (long)(uint)Number(entry + 4, 4) * (type == 3 ? 2 : type == 4 || type == 9 ? 4 : type == 5 || type == 10 ? 8 : 1);
            long start = size <= 4 ? entry + 8 : (long)(uint)Number(entry + 8, 4);
            if (start + size > tiff.Length)
                return null;
            byte[] value = new byte[size];
            Array.Copy(tiff, start, value, 0, size);
            return value;
        }

        /// <summary>
        /// Answers a query such as "/app1/ifd/{ushort=274}" by the tag number at its end: text as string,
        /// SHORT as ushort, LONG as uint, anything else as its bytes; null when the tag is absent.
        /// </summary>
        public object GetQuery(string query)
        {
            int start = query.LastIndexOf('=') + 1;
            int entry;
            if (!entries.TryGetValue(int.Parse(query.Substring(start, query.Length - start - 1)), out entry))
                return null;
            int type = Number(entry + 2, 2);
            switch (type)
            {
                case 2: return Text(entry);
                case 3: return (ushort)Number(entry + 8, 2);
                case 4: return (uint)Number(entry + 8, 4);
                default: return Bytes(entry, type);
            }
        }

        /// <summary>XPTitle, else ImageDescription.</summary>
        public string Title { get { return TagText(0x9C9B) ?? TagText(0x010E); } }

        /// <summary>XPAuthor, else Artist, split at semicolons.</summary>
        public ReadOnlyCollection<string> Author
        {
            get
            {
                string author = TagText(0x9C9D) ?? TagText(0x013B);
                return author == null ? null : new ReadOnlyCollection<string>(author.Split(';'));
            }
        }

        /// <summary>XPComment, else the EXIF UserComment.</summary>
        public string Comment { get { return TagText(0x9C9C) ?? TagText(0x9286); } }

        /// <summary>The Windows rating tag (0x4746), 0 to 5; 0 when absent.</summary>
        public int Rating
        {
            get
            {
                int entry;
                return entries.TryGetValue(0x4746, out entry) ? Number(entry + 8, 2) : 0;
            }
        }

        /// <summary>
        /// DateTimeOriginal, written out in the current culture; null when absent or malformed.
        /// </summary>
        public string DateTaken
        {
            get
            {
                DateTime date;
                string text = TagText(0x9003);
                if (text == null || !DateTime.TryParseExact(text, "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    return null;
                return date.ToString();
            }
        }

        string TagText(int tag)
        {
            int entry;
            return entries.TryGetValue(tag, out entry) ? Text(entry) : null;
        }

        /// <summary>
        /// ASCII as UTF-8, the XP tags (BYTE) as UTF-16, UserComment (UNDEFINED) after its 8 byte
        /// character code; null when blank.
        /// </summary>
        string Text(int entry)
        {
            int type = Number(entry + 2, 2);
            byte[] value = Bytes(entry, type);
            if (value == null)
                return null;
            string text;
            if (type == 1)
                text = Encoding.Unicode.GetString(value);
            else if (type == 7 && value.Length >= 8)
                text = (value[0] == 'U' ? Encoding.Unicode : Encoding.UTF8).GetString(value, 8, value.Length - 8);
            else
                text = Encoding.UTF8.GetString(value);
            text = text.Trim('\0', ' ');
            return text.Length == 0 ? null : text;
        }
    }
}
