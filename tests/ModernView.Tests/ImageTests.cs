/*
 * Tests of the viewer's loading and display: per-format decoding, load failures and size limits,
 * copying pixels into power-of-two tiles, multi-frame stepping and playback, rotation by buttons,
 * keys and EXIF orientation, the metadata panel, and background preloading. Test images go into
 * fresh folders: drawn by the support helpers, decoded from the embedded base64 data, or given a
 * hand-built EXIF APP1 block by MakeExifJpeg. WithSetting confines a setting change to one body.
 * Most tests open the main form on a folder or file, then drive it with actions, key presses and
 * members reached by name through the support helpers.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static ModernView.Tests.TestSupport;

namespace ModernView.Tests
{
    public class ImageTests
    {
        // Three 8 x 6 pages: red, lime, blue.
        const string PagesTif =
            "SUkqACYAAACAP8AQOCQWDQeBwKEQuEQqGQ+ExCJQ6JQuKRWDwEARAP4ABAABAAAAAgAAAAABAwABAAAACAAAAAEBAwABAAAABgAA" +
            "AAIBAwADAAAA+AAAAAMBAwABAAAABQAAAAYBAwABAAAAAgAAAAoBAwABAAAAAQAAABEBBAABAAAACAAAABIBAwABAAAAAQAAABUB" +
            "AwABAAAAAwAAABYBAwABAAAABgAAABcBBAABAAAAHgAAABwBAwABAAAAAQAAACkBAwACAAAAAAADAD0BAwABAAAAAgAAAD4BBQAC" +
            "AAAALgEAAD8BBQAGAAAA/gAAAF4BAAAIAAgACACF61EAAACAAMP1qAAAAAACzcxMAAAAAAHNzEwAAACAAM3MTAAAAAACj8L1AAAA" +
            "ABA3GqAAAAAAAiuHCgAAACAAgAAf4AgkFg0HhEEgcJhkJhcNiEKiMTh8ThkVi0HgIAARAP4ABAABAAAAAgAAAAABAwABAAAACAAA" +
            "AAEBAwABAAAABgAAAAIBAwADAAAAMAIAAAMBAwABAAAABQAAAAYBAwABAAAAAgAAAAoBAwABAAAAAQAAABEBBAABAAAAPgEAABIB" +
            "AwABAAAAAQAAABUBAwABAAAAAwAAABYBAwABAAAABgAAABcBBAABAAAAHwAAABwBAwABAAAAAQAAACkBAwACAAAAAQADAD0BAwAB" +
            "AAAAAgAAAD4BBQACAAAAZgIAAD8BBQAGAAAANgIAAJYCAAAIAAgACACF61EAAACAAMP1qAAAAAACzcxMAAAAAAHNzEwAAACAAM3M" +
            "TAAAAAACj8L1AAAAABA3GqAAAAAAAiuHCgAAACAAgAAAD/gUFg0HhEFgkJhkJhcNiECh8RhsTikOi8MgIAARAP4ABAABAAAAAgAA" +
            "AAABAwABAAAACAAAAAEBAwABAAAABgAAAAIBAwADAAAAaAMAAAMBAwABAAAABQAAAAYBAwABAAAAAgAAAAoBAwABAAAAAQAAABEB" +
            "BAABAAAAdgIAABIBAwABAAAAAQAAABUBAwABAAAAAwAAABYBAwABAAAABgAAABcBBAABAAAAHwAAABwBAwABAAAAAQAAACkBAwAC" +
            "AAAAAgADAD0BAwABAAAAAgAAAD4BBQACAAAAngMAAD8BBQAGAAAAbgMAAAAAAAAIAAgACACF61EAAACAAMP1qAAAAAACzcxMAAAA" +
            "AAHNzEwAAACAAM3MTAAAAAACj8L1AAAAABA3GqAAAAAAAiuHCgAAACAA";

        // Three 8 x 8 frames, red, lime and blue, shown 50, 20 and 2 hundredths of a second.
        const string AnimGif =
            "R0lGODlhCAAIAPAAAP8AAAAAACH5BAAyAAAAIf8LTkVUU0NBUEUyLjADAQAAACwAAAAACAAIAAACB4SPqcvtXQAAIfkEABQAAAAs" +
            "AAAAAAgACACAAP8AAAAAAgeEj6nL7V0AACH5BAACAAAALAAAAAAIAAgAgAAA/wAAAAIHhI+py+1dAAA7";

        /// <summary>
        /// Decodes the base64 data and writes it as the named file, replacing any file already
        /// there, and returns the full path.
        /// </summary>
        static string Write(string dir, string name, string base64)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, Convert.FromBase64String(base64));
            return path;
        }

        /// <summary>
        /// A 40 x 30 JPEG with an Exif block: the orientation and, when given, the title
        /// (ImageDescription), artist, date taken, user comment and rating. Texts must be 4 characters or longer.
        /// The block is in Intel byte order, or in Motorola order when asked.
        /// </summary>
        internal static string MakeExifJpeg(string dir, string name, int orientation, string title = null, string artist = null, string date = null, string comment = null, int rating = -1, bool motorola = false)
        {
            // Lays out the low bytes of a value in the block's byte order: BitConverter gives low
            // byte first on a little-endian host, and reversing gives Motorola order. Example:
            // N(6, 2) is 06 00 in Intel order and 00 06 in Motorola order.
            byte[] N(int value, int size)
            {
                byte[] bytes = BitConverter.GetBytes(value).Take(size).ToArray();
                if (motorola) Array.Reverse(bytes);
                return bytes;
            }
            // A plain JPEG is written first; its bytes are read back below and wrapped after the
            // new APP1 segment.
            string path = MakeImage(dir, name, 40, 30, Color.Gray);
            // Orientation is always present as a SHORT, whose two bytes fit inline in the entry's
            // value field.
            var ifd0 = new List<(int tag, int type, byte[] value)> { (0x112, 3, N(orientation, 2)) };
            // The default rating of -1 leaves the rating tag out, so the reader's Rating falls
            // back to 0.
            if (rating >= 0) ifd0.Add((0x4746, 3, N(rating, 2)));
            var exif = new List<(int tag, int type, byte[] value)>();
            // Texts are stored with a closing NUL, so four or more characters make the value
            // longer than 4 bytes and put it in the data area after the IFDs.
            if (title != null) ifd0.Add((0x10E, 2, Encoding.ASCII.GetBytes(title + "\0")));
            if (artist != null) ifd0.Add((0x13B, 2, Encoding.ASCII.GetBytes(artist + "\0")));
            if (date != null) exif.Add((0x9003, 2, Encoding.ASCII.GetBytes(date + "\0")));
            // UserComment starts with an 8 byte character code; the reader skips those 8 bytes and
            // decodes the rest as UTF-8 because the code does not start with 'U'.
            if (comment != null) exif.Add((0x9286, 7, Encoding.ASCII.GetBytes("ASCII\0\0\0" + comment)));
            // Offsets count from the TIFF header, which begins after "Exif\0\0": 8 header bytes,
            // then IFD0's 2 byte count, 12 bytes per entry and a 4 byte next offset. The count
            // includes the EXIF pointer about to be added. Example: orientation, title, artist and
            // pointer give 8 + 6 + 48 = 62.
            int exifAt = 8 + 6 + 12 * (ifd0.Count + (exif.Count > 0 ? 1 : 0));
            // The pointer is a LONG holding the EXIF IFD's offset, which the reader follows only
            // from the first IFD.
            if (exif.Count > 0) ifd0.Add((0x8769, 4, N(exifAt, 4)));
            // The pointer was appended last, so sorting puts IFD0's entries back in ascending tag
            // order, as TIFF directories are laid out.
            ifd0.Sort((x, y) => x.tag.CompareTo(y.tag));
            // Data follows the EXIF IFD when there is one, else IFD0 directly. Continuing the
            // example, a date and a comment add 6 + 24, so data starts at 92.
            int dataAt = exifAt + (exif.Count > 0 ? 6 + 12 * exif.Count : 0);
            MemoryStream block = new MemoryStream(), data = new MemoryStream();
            BinaryWriter w = new BinaryWriter(block);
            // Signature, then the TIFF byte order mark and the number 42 ('*') written in that
            // order.
            w.Write(Encoding.ASCII.GetBytes(motorola ? "Exif\0\0MM\0*" : "Exif\0\0II*\0"));
            // IFD0 sits directly after the 8 byte header.
            w.Write(N(8, 4));
            // An empty EXIF list is skipped, which matches the offsets worked out above, where it
            // takes no space.
            foreach (var ifd in new[] { ifd0, exif })
            {
                if (ifd.Count == 0) continue;
                w.Write(N(ifd.Count, 2));
                foreach (var e in ifd)
                {
                    // The count is in units of the type: bytes over 2 for SHORT, over 4 for LONG,
                    // and plain bytes for ASCII and UNDEFINED.
                    w.Write(N(e.tag, 2)); w.Write(N(e.type, 2)); w.Write(N(e.value.Length / (e.type == 3 ? 2 : e.type == 4 ? 4 : 1), 4));
                    // Values of up to 4 bytes go inline, zero padded to fill the field; longer
                    // ones get an offset into the data area and are appended there in entry order.
                    if (e.value.Length <= 4) { w.Write(e.value); w.Write(new byte[4 - e.value.Length]); }
                    else { w.Write(N(dataAt + (int)data.Length, 4)); data.Write(e.value, 0, e.value.Length); }
                }
                // Writes a 4 byte zero as the next-IFD offset, ending the chain; zero reads the
                // same in either byte order.
                w.Write(0);
            }
            // Appending the data after both IFDs puts each value at the offset its entry holds.
            data.WriteTo(block);
            // The original bytes are read before File.Create below truncates the file.
            byte[] jpeg = File.ReadAllBytes(path);
            using (FileStream f = File.Create(path))
            {
                // SOI, the APP1 marker and its big-endian length, which counts the two length
                // bytes themselves and so is the block length plus 2.
                f.Write(new byte[] { 0xFF, 0xD8, 0xFF, 0xE1, (byte)((block.Length + 2) >> 8), (byte)(block.Length + 2) }, 0, 6);
                block.WriteTo(f);
                // The rest of the original JPEG without its own SOI, so its segments follow the
                // new APP1 and the file keeps a single start marker.
                f.Write(jpeg, 2, jpeg.Length - 2);
            }
            return path;
        }

        /// <summary>
        /// Looks up the settings object by type name in MainForm's assembly, sets the value for the
        /// body only, and restores the previous value in finally, so a failing assertion does not
        /// leave the change in place for later tests. Nested calls restore in reverse order.
        /// </summary>
        internal static void WithSetting(string name, object value, Action body)
        {
            var settings = (SettingsBase)typeof(MainForm).Assembly.GetType("ModernView.Properties.Settings").GetProperty("Default").GetValue(null);
            object old = settings[name];
            settings[name] = value;
            try { body(); }
            finally { settings[name] = old; }
        }



        // ---- view an image ----

        [Fact]
        public void EachFormatIsShownThroughItsDecoder()
        {
            string dir = NewFolder();
            MakeImage(dir, "a.jpg", 40, 30, Color.Red);
            MakeImage(dir, "b.png", 41, 31, Color.Green);
            MakeImage(dir, "c.bmp", 42, 32, Color.Blue);
            MakeImage(dir, "d.gif", 43, 33, Color.Yellow);
            MakeImage(dir, "e.tif", 44, 34, Color.White);
            // The icon is saved from an HICON made from a blank 24 x 16 bitmap, which gives a
            // sixth format with a known size.
            using (Bitmap bmp = new Bitmap(24, 16))
            using (FileStream f = File.Create(Path.Combine(dir, "f.ico")))
                Icon.FromHandle(bmp.GetHicon()).Save(f);
            // Each row holds a file name, whether the WPF decoder is expected for it, and the size
            // the status bar should show. JPEG, PNG and BMP are expected on the WPF path, GIF,
            // TIFF and ICO on the GDI path.
            var expected = new[] { ("a.jpg", true, "40 x 30"), ("b.png", true, "41 x 31"), ("c.bmp", true, "42 x 32"),
                ("d.gif", false, "43 x 33"), ("e.tif", false, "44 x 34"), ("f.ico", false, "24 x 16") };

            WithMainForm(new[] { dir }, form =>
            {
                // The loop expects the form to open on a.jpg and to step through the files in name
                // order with NextFile.
                foreach (var (name, wpf, size) in expected)
                {
                    TexImg shown = Files(form).CurrentFile;
                    Assert.Equal(name, Path.GetFileName(shown.LoadFullName));
                    Assert.Null(shown.LoadError);
                    Assert.Equal(wpf, shown.IsWpf);
                    Assert.True(shown.HasPow2Bitmap);
                    Assert.Equal(size, Status(form, "sizeImg"));
                    Do(form, Actions.NextFile);
                }
            });
        }

        [Fact]
        public void MissingFileShowsUnrecognizedImageAndItsMessage()
        {
            string dir = NewFolder();
            MakeImage(dir, "a.png", 40, 30, Color.Red);
            MakeImage(dir, "b.png", 40, 30, Color.Green);
            string gone = MakeImage(dir, "c.png", 40, 30, Color.Blue);

            WithMainForm(new[] { dir }, form =>
            {
                // The file is deleted after the form has listed it. From the first file,
                // PreviousFile lands on the last one, c.png, which by then is gone.
                File.Delete(gone);
                Do(form, Actions.PreviousFile);
                TexImg shown = Files(form).CurrentFile;
                Assert.Equal(gone, shown.LoadFullName);
                Assert.True(shown.IsFromResource);
                Assert.True(shown.HasPow2Bitmap);
                Assert.Contains("File has been (re)moved or renamed.", Status(form, "message"));
                // With no real image loaded the size is unknown, shown as question marks.
                Assert.Equal("??? x ???", Status(form, "sizeImg"));

                // Moving on drops the failed file from the list.
                Do(form, Actions.NextFile);
                // The failed file is dropped as the form moves on, so of three listed files two
                // remain.
                Assert.Equal(2, Files(form).FileListCount);
            });
        }

        [Theory]
        [InlineData("bad.jpg", null)]                          // WPF decoder: its own message
        [InlineData("bad.gif", "Image loading has failed.")]   // GDI decoder
        public void UnreadableFileGetsTheErrorImage(string name, string message)
        {
            // Text in a file with an image extension makes both decoders fail. Only the GDI path
            // has a fixed message to compare against.
            string path = Path.Combine(NewFolder(), name);
            File.WriteAllText(path, "not an image");
            TexImg img = new TexImg(path);
            img.LoadFromFile();
            // The error image comes from resources, so an image is still present even though
            // loading failed.
            Assert.True(img.IsFromResource);
            Assert.True(img.HasImage);
            Assert.NotNull(img.LoadError);
            if (message != null)
                Assert.Equal(message, img.LoadError);
            Assert.Equal(path, img.LoadFullName);
        }

        [Theory]
        [InlineData(32300, 4, true)]    // long side at or over 32256
        [InlineData(16200, 4, false)]   // over the square limit, but thin
        public void OversizeImagesAreRefused(int width, int height, bool refused)
        {
            // A 32300 x 4 image has a long side at or over 32256 and is refused. 16200 x 4 is over
            // the square limit but thin, and is loaded.
            string path = MakeImage(NewFolder(), "big.png", width, height, Color.Red);
            ImageLoader img = new ImageLoader(path);
            img.LoadFromFile();
            Assert.Equal(refused, img.IsFromResource);
            Assert.Equal(refused ? "Image size [" + width + " x " + height + "] is too large." : null, img.LoadError);
        }

        /// <summary>
        /// 40 x 30, red with a blue lower right quarter, in a 64 x 32 tile.
        /// </summary>
        [Theory]
        [InlineData("t.png")]   // WPF path
        [InlineData("t.gif")]   // GDI path
        public void CreatePow2BitmapCopiesPixelsIntoTheTile(string name)
        {
            // Draws 40 x 30 red with a blue rectangle from (20, 15) to the lower right corner,
            // saved as PNG or GIF to take the WPF or GDI path.
            string path = Path.Combine(NewFolder(), name);
            using (Bitmap bmp = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Red);
                    g.FillRectangle(Brushes.Blue, 20, 15, 20, 15);
                }
                bmp.Save(path, name.EndsWith(".gif") ? ImageFormat.Gif : ImageFormat.Png);
            }

            Color red, blue;
            // The expected colours are read back from the saved file, since the GIF palette may
            // not hold the drawn colours exactly.
            using (Bitmap saved = new Bitmap(path))   // as the file holds them (GIF has a palette)
            {
                red = saved.GetPixel(5, 5);
                blue = saved.GetPixel(30, 25);
            }

            TexImg img = new TexImg(path);
            img.LoadFromFile();
            img.CreatePow2Bitmap();
            Assert.Equal(new Size(40, 30), img.CurrentSize);
            // The tile sizes are the next powers of two at or above the image sides: 40 gives 64
            // and 30 gives 32.
            Assert.Equal(64, img.uTile.pow2Size);
            Assert.Equal(32, img.vTile.pow2Size);
            byte[] tile = img.pow2TileBuffer[0, 0].texBuf;
            // Rows are padded to a multiple of 4 bytes. Example: 3 channels give 192 bytes,
            // already a multiple of 4; 4 channels give 256.
            int stride = (64 * img.channels + 3) / 4 * 4;
            Func<int, int, Color> texel = (x, y) =>
            {
                int i = y * stride + x * img.channels;
                // Tile bytes are in blue, green, red order, so bytes 2, 1 and 0 give red, green
                // and blue.
                return Color.FromArgb(tile[i + 2], tile[i + 1], tile[i]);
            };
            Assert.Equal(Color.FromArgb(red.R, red.G, red.B), texel(5, 5));
            Assert.Equal(Color.FromArgb(blue.R, blue.G, blue.B), texel(30, 25));
            // The reported size is the tile buffer in whole kilobytes. Example: 64 x 32 at 3
            // channels is 6144 bytes, which gives 6.
            Assert.Equal((uint)(tile.Length / 1024), img.GetKbSizeTileBuffer);
            Assert.False(img.HasImage);   // a single frame drops its source
        }

        /// <summary>
        /// A line narrower than the tile's padding repeats its pixels into the padding.
        /// </summary>
        [Theory]
        [InlineData("n.gif", 4)]   // GDI path
        [InlineData("n.jpg", 3)]   // WPF path
        public void NarrowImageFillsTheTilePadding(string name, int channels)
        {
            // A 6 x 3 green image is one solid colour, so every byte of the tile's first row,
            // padding included, must equal the matching channel byte of pixel 0.
            string path = MakeImage(NewFolder(), name, 6, 3, Color.Green);
            TexImg img = new TexImg(path);
            img.LoadFromFile();
            img.CreatePow2Bitmap();
            Assert.Equal(channels, img.channels);
            byte[] tile = img.pow2TileBuffer[0, 0].texBuf;
            for (int i = 0; i < img.uTile.pow2Size * img.channels; i++)
                Assert.Equal(tile[i % img.channels], tile[i]);
        }

        // ---- multi-frame images ----

        [Fact]
        public void MultiPageTiffStepsPagesBothWays()
        {
            // The TIFF holds three pages; the status bar shows the page index after the file
            // count.
            string path = Write(NewFolder(), "pages.tif", PagesTif);
            WithMainForm(new[] { path }, form =>
            {
                TexImg shown = Files(form).CurrentFile;
                Assert.True(shown.IsMultiFrame);
                Assert.Equal("1 file (1/3)", Status(form, "fileCount"));
                Do(form, Actions.NextImage);
                Assert.Equal(1, shown.FrameNumber);
                Assert.Equal("1 file (2/3)", Status(form, "fileCount"));
                // From page 2 (index 1), two steps back reach index 0 and then wrap to the last
                // page.
                Do(form, Actions.PreviousImage);
                Do(form, Actions.PreviousImage);
                Assert.Equal(2, shown.FrameNumber);   // wraps to the last page
                Assert.Equal("1 file (3/3)", Status(form, "fileCount"));
            });
        }

        [Fact]
        public void AnimatedGifPlaysStopsAndPlaysAtHalfSpeed()
        {
            // The GIF's frames show for 50, 20 and 2 hundredths of a second.
            string path = Write(NewFolder(), "anim.gif", AnimGif);
            WithMainForm(new[] { path }, form =>
            {
                TexImg shown = Files(form).CurrentFile;
                Assert.True(shown.IsAnimated);
                Timer timer = Get<Timer>(form, "playTimer");
                // Waits up to 3 seconds for the timer to move past the first frame without any
                // action.
                Assert.True(PumpUntil(() => shown.FrameNumber != 0, 3000));   // plays on its own
                View(form).DoActions(Actions.TogglePlayImages, EnumZoomMode.Disable);
                Assert.False(timer.Enabled);
                int frame = shown.FrameNumber;
                // Pumps messages for 600 ms, which is longer than any frame delay even at half
                // speed, to show the frame stays put while stopped.
                PumpUntil(() => false, 600);
                Assert.Equal(frame, shown.FrameNumber);

                shown.SetFrameNr(1);
                // Frame 1 is 20 hundredths, 200 ms; half speed doubles it to 400.
                Assert.Equal(200, Call(form, "GetFrameDelay"));
                View(form).DoActions(Actions.TogglePlaySpeed, EnumZoomMode.Disable);
                Assert.Equal(400, Call(form, "GetFrameDelay"));
                shown.SetFrameNr(2);
                // Frame 2's 20 ms is first raised to 30, then doubled to 60 at half speed.
                Assert.Equal(60, Call(form, "GetFrameDelay"));   // 20 ms is raised to 30
            });
        }

        // ---- rotate ----

        [Fact]
        public void RotateByToolbarAndKeys()
        {
            string path = MakeImage(NewFolder(), "a.png", 40, 30, Color.Red);
            WithMainForm(new[] { path }, form =>
            {
                // Taken modulo 360 so full turns compare as 0.
                Func<int> angle = () => Get<int>(View(form), "rotateAngle") % 360;
                // The toolbar handlers are called directly with a null sender. Turning a quarter
                // swaps the shown size to 30 x 40.
                Call(form, "RotateCW_Click", null, EventArgs.Empty);
                Assert.Equal(90, angle());
                Assert.Equal("30 x 40", Status(form, "sizeImg"));
                Call(form, "RotateCCW_Click", null, EventArgs.Empty);
                Call(form, "RotateCCW_Click", null, EventArgs.Empty);
                Assert.Equal(270, angle());
                // Starting from 270, R turns clockwise to 0 and L turns back to 270, the same as
                // the buttons.
                Key(form, Keys.R);
                Assert.Equal(0, angle());
                Key(form, Keys.L);
                Assert.Equal(270, angle());
                Assert.Equal("30 x 40", Status(form, "sizeImg"));
            });
        }

        [Theory]
        [InlineData(true, false, 90, "30 x 40")]
        [InlineData(true, true, 90, "30 x 40")]
        [InlineData(false, false, 0, "40 x 30")]
        public void ExifOrientationTurnsTheImageAndItsThumbnailWhenSet(bool rotateByExif, bool motorola, int expectedAngle, string size)
        {
            // Orientation 6 is turned by 90 degrees. Both byte orders are tried, so each way of
            // reading the block's numbers is covered.
            string path = MakeExifJpeg(NewFolder(), "o.jpg", 6, motorola: motorola);
            WithSetting("RotateByExifOrientation", rotateByExif, () => WithMainForm(new[] { path }, form =>
            {
                Assert.Equal(expectedAngle, Get<int>(View(form), "rotateAngle") % 360);
                Assert.Equal(size, Status(form, "sizeImg"));
                Manina.Windows.Forms.ImageListView thumbs = Get<Manina.Windows.Forms.ImageListView>(form, "thumbListView");
                // The thumbnail is checked only once the list holds the item; it is taller than
                // wide only when the setting turns it.
                PumpUntil(() => thumbs.Items.Count == 1);
                Image thumb = (Image)Call(thumbs, "GetThumb", thumbs.Items[0]);
                Assert.Equal(rotateByExif, thumb.Height > thumb.Width);
            }));
        }

        [Fact]
        public void ReadMetaDataTurnsByOrientation()
        {
            string dir = NewFolder();
            // Each pair holds an EXIF orientation and the expected angle. Orientation 5 includes a
            // mirror, which is left unturned.
            var cases = new[] { (1, 0), (3, 180), (6, 90), (8, 270), (5, 0) };   // 5 is mirrored: not turned
            foreach (var (orientation, angle) in cases)
            {
                ReadMetaData meta = new ReadMetaData();
                meta.InitViaWpf(MakeExifJpeg(dir, orientation + ".jpg", orientation), EnumSortMetaData.AspectRatio);
                Assert.Equal(angle, meta.RotationAngle);
                // The aspect ratio uses the turned size. Example: 90 degrees swaps 40 x 30 to 30 x
                // 40, giving 0.75.
                Assert.Equal(angle % 180 == 0 ? 40.0 / 30 : 30.0 / 40, meta.AspectRatio, 6);
            }
            // A sort that needs no orientation does not read it, and the setting turns it off.
            ReadMetaData bySize = new ReadMetaData();
            // The same orientation 6 file, read for a dimension sort, reports 0.
            bySize.InitViaWpf(Path.Combine(dir, "6.jpg"), EnumSortMetaData.Dimension);
            Assert.Equal(0, bySize.RotationAngle);
            ReadMetaData off = new ReadMetaData();
            off.InitViaWpf(Path.Combine(dir, "6.jpg"), EnumSortMetaData.All);
            // The setting is checked when RotationAngle is read, not when the file was read, so
            // the same object gives 0 while the setting is off and 90 again after WithSetting
            // restores it.
            WithSetting("RotateByExifOrientation", false, () => Assert.Equal(0, off.RotationAngle));
            Assert.Equal(90, off.RotationAngle);
        }

        // ---- metadata panel ----

        [Fact]
        public void MetadataPanelShowsExifOfTheCurrentImage()
        {
            // Title, artist, date taken and comment are written into one JPEG; the comment is not
            // shown by default.
            string path = MakeExifJpeg(NewFolder(), "m.jpg", 1, "Harbour view", "Jane Doe", "2021:05:06 07:08:09", "Windy day");
            WithMainForm(new[] { path }, form =>
            {
                ExifThumbInfo info = Get<ExifThumbInfo>(form, "thumbExifInfo");
                var fileLines = (List<string>)Call(info, "FileLines");
                var metaLines = (List<string>)Call(info, "MetaLines");
                Assert.Equal("m.jpg", fileLines[0]);
                Assert.Equal("40 x 30", fileLines[1]);
                // The date is expected in the current culture's short date and time format.
                Assert.Contains("Taken: " + new DateTime(2021, 5, 6, 7, 8, 9).ToString("g"), fileLines);
                Assert.Equal(new List<string> { "Harbour view", "Photo: Jane Doe" }, metaLines);   // comment hidden by default
                // The status message joins the title and the photographer line with a dot.
                Assert.Contains("Harbour view ● Photo: Jane Doe", Status(form, "message"));
            });
        }

        [Fact]
        public void MetadataSettingsHideArtistShowCommentAndPickTheDate()
        {
            string path = MakeExifJpeg(NewFolder(), "m.jpg", 1, "Harbour view", "Jane Doe", "2021:05:06 07:08:09", "Windy day");
            TexImg img = new TexImg(path);
            img.LoadFromFile();
            OnUiThread(() =>
            {
                // The info control is built and read on the UI thread, from an image loaded
                // outside the form.
                ExifThumbInfo info = new ExifThumbInfo();
                info.Set(img);
                // With the artist hidden and the comment shown, the metadata lines are the title
                // and the comment.
                WithSetting("NoArtist", true, () => WithSetting("NoUserComment", false, () =>
                    Assert.Equal(new List<string> { "Harbour view", "Windy day" }, (List<string>)Call(info, "MetaLines"))));
                // Date display index 2 selects the file's modification time in place of the date
                // taken.
                WithSetting("MetadataDateDisplayIndex", 2, () =>
                    Assert.Contains("Modified: " + img.fileDateTime.ToString("g"), (List<string>)Call(info, "FileLines")));
            });
        }

        // ---- preloading and reload ----

        [Fact]
        public void NextFileIsPreloadedInTheBackground()
        {
            string dir = NewFolder();
            for (int i = 0; i < 4; i++)
                MakeImage(dir, "p" + i + ".png", 40, 30, Color.Red);
            WithMainForm(new[] { dir }, form =>
            {
                // Waits until loading is idle and the next file has its tiles. The previous file,
                // the last in the folder, is not preloaded, so two files are loaded: the current
                // and the next.
                PumpUntil(() => !IsLoading(form) && Files(form).PeekFile(EnumImageLoad.NextFile).HasPow2Bitmap);
                Assert.True(Files(form).PeekFile(EnumImageLoad.NextFile).HasPow2Bitmap);
                Assert.False(Files(form).PeekFile(EnumImageLoad.PreviousFile).HasPow2Bitmap);
                Assert.Equal(2, Files(form).LoadedFileCount);
            });
        }

        [Fact]
        public void WalkingOnKeepsNeighboursAndUnloadsFarFiles()
        {
            string dir = NewFolder();
            for (int i = 0; i < 6; i++)
                MakeImage(dir, "p" + i + ".png", 40, 30, Color.Red);
            WithMainForm(new[] { dir }, form =>
            {
                // The form's own list of files is read so tile state can be checked per position.
                var list = Get<List<TexImg>>(Files(form), "texImgList");
                Do(form, Actions.NextFile);
                Do(form, Actions.NextFile);
                Assert.Same(list[2], Files(form).CurrentFile);
                // After two steps the current file is at index 2. Its neighbours at 1 and 3 keep
                // or get tiles, index 0 is unloaded and 4 and 5 are never loaded, which gives
                // three loaded files.
                PumpUntil(() => !IsLoading(form) && list[3].HasPow2Bitmap && !list[0].HasPow2Bitmap);
                Assert.Equal(new[] { false, true, true, true, false, false }, list.ConvertAll(t => t.HasPow2Bitmap).ToArray());
                Assert.Equal(3, Files(form).LoadedFileCount);
            });
        }

        [Fact]
        public void FileChangedOnDiskIsReadAgainWhenShown()
        {
            string dir = NewFolder();
            MakeImage(dir, "a.png", 40, 30, Color.Red);
            string b = MakeImage(dir, "b.png", 40, 30, Color.Green);
            WithMainForm(new[] { dir }, form =>
            {
                // Waits for b.png to be preloaded before changing it on disk.
                PumpUntil(() => !IsLoading(form) && Files(form).PeekFile(EnumImageLoad.NextFile).HasPow2Bitmap);
                MakeImage(dir, "b.png", 50, 20, Color.Blue);
                // b.png is rewritten at 50 x 20, and its write time is set a minute ahead so it
                // differs from the one seen at preload.
                File.SetLastWriteTimeUtc(b, DateTime.UtcNow.AddMinutes(1));
                Do(form, Actions.NextFile);
                // Showing the file reads it again: the new size appears instead of the preloaded
                // 40 x 30.
                Assert.Equal(new Size(50, 20), Files(form).CurrentFile.CurrentSize);
                Assert.Equal("50 x 20", Status(form, "sizeImg"));
            });
        }
    }
}
