/*
 * Checks the order FileListSort.DoSort gives for each sort index by creating temporary image files
 * and comparing the sorted file names with expected lists. Sorted sets SortPropertyIndex and
 * SortRevert around the call through nested ImageTests.WithSetting calls and runs DoSort on the UI
 * thread. Each test then covers a group of indices with files that differ only in the property
 * being sorted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Xunit;
using static ModernView.Tests.TestSupport;

namespace ModernView.Tests
{
    /// <summary>
    /// The list orders that the settings dialog's sort choice (SortPropertyIndex, in the order of its
    /// combo box) and its reverse box give, through FileListSort.DoSort as the file list uses it.
    /// </summary>
    public class SortTests
    {
        /// <summary>
        /// DoSort works on the list through ref. Copying into a new list keeps the caller's array
        /// untouched, and returning bare file names lets expectations leave out the folder.
        /// </summary>
        static List<string> Sorted(int sortIndex, bool revert, IEnumerable<string> files)
        {
            List<string> list = new List<string>(files);
            ImageTests.WithSetting("SortPropertyIndex", sortIndex, () =>
                ImageTests.WithSetting("SortRevert", revert, () =>
                    OnUiThread(() => FileListSort.DoSort(ref list, Point.Empty))));
            return list.ConvertAll(Path.GetFileName);
        }

        [Fact]
        public void NameAndExtensionSortsUseTheNaturalOrder()
        {
            string dir = NewFolder();
            var files = new[] { "img10.png", "IMG2.jpg", "img1.png", "a.PNG" };
            foreach (string f in files)
                MakeImage(dir, f, 8, 8, Color.Red);
            var paths = Array.ConvertAll(files, f => Path.Combine(dir, f));

            // The expected order compares digit runs as numbers and ignores case: img1, IMG2,
            // img10. A plain ordinal compare would put uppercase first and img10 before img2.
            Assert.Equal(new[] { "a.PNG", "img1.png", "IMG2.jpg", "img10.png" }, Sorted(0, false, paths));
            Assert.Equal(new[] { "img10.png", "IMG2.jpg", "img1.png", "a.PNG" }, Sorted(0, true, paths));
            // Index 1 sorts by extension, .jpg before .png in any case, and then by name as in
            // index 0.
            Assert.Equal(new[] { "IMG2.jpg", "a.PNG", "img1.png", "img10.png" }, Sorted(1, false, paths));
            // The reverse box flips the whole order, including the name order inside one
            // extension.
            Assert.Equal(new[] { "img10.png", "img1.png", "a.PNG", "IMG2.jpg" }, Sorted(1, true, paths));
        }

        [Fact]
        public void MetadataSortsReadEachFileWithTheProgressBox()
        {
            string dir = NewFolder();
            // Only the EXIF date and rating differ, and the names are chosen so that name order
            // disagrees with date order: b.jpg is the older file.
            string early = ImageTests.MakeExifJpeg(dir, "b.jpg", 1, date: "2001:01:01 10:00:00", rating: 2);
            string late = ImageTests.MakeExifJpeg(dir, "a.jpg", 1, date: "2020:05:05 10:00:00", rating: 5);
            string undated = ImageTests.MakeExifJpeg(dir, "c.jpg", 1, rating: 0);
            var exif = new[] { late, undated, early };

            // Date taken: dated files by date, then the undated ones; reversing keeps undated last.
            Assert.Equal(new[] { "b.jpg", "a.jpg", "c.jpg" }, Sorted(2, false, exif));
            Assert.Equal(new[] { "a.jpg", "b.jpg", "c.jpg" }, Sorted(2, true, exif));
            // Rating: highest first in the normal order.
            Assert.Equal(new[] { "a.jpg", "b.jpg", "c.jpg" }, Sorted(7, false, exif));

            // Areas are 40000 for wide, 2500 for small and 30000 for tall, giving small, tall,
            // wide by size.
            string wide = MakeImage(dir, "wide.png", 400, 100, Color.Red);
            string small = MakeImage(dir, "small.png", 50, 50, Color.Red);
            string tall = MakeImage(dir, "tall.png", 100, 300, Color.Red);
            var sizes = new[] { wide, small, tall };
            // Image size W x H, and aspect ratio W / H.
            Assert.Equal(new[] { "small.png", "tall.png", "wide.png" }, Sorted(5, false, sizes));
            // Aspect ratios are 4.0 for wide, 1.0 for small and about 0.33 for tall, so ascending
            // order is tall, small, wide.
            Assert.Equal(new[] { "tall.png", "small.png", "wide.png" }, Sorted(6, false, sizes));
            Assert.Equal(new[] { "wide.png", "small.png", "tall.png" }, Sorted(6, true, sizes));
        }

        [Fact]
        public void FileSortsRandomAndAsProvided()
        {
            string dir = NewFolder();
            string big = MakeImage(dir, "big.bmp", 200, 200, Color.Red);
            string little = MakeImage(dir, "little.bmp", 20, 20, Color.Red);
            string middle = MakeImage(dir, "middle.bmp", 60, 60, Color.Red);
            File.SetLastWriteTime(big, new DateTime(2010, 1, 1));
            File.SetLastWriteTime(little, new DateTime(2015, 1, 1));
            File.SetLastWriteTime(middle, new DateTime(2005, 1, 1));
            var files = new[] { big, little, middle };

            // Index 3 orders by last write time: 2005, 2010, 2015.
            Assert.Equal(new[] { "middle.bmp", "big.bmp", "little.bmp" }, Sorted(3, false, files));
            // Index 4 orders by file size, with the 20, 60 and 200 pixel squares expected to give
            // growing byte counts.
            Assert.Equal(new[] { "little.bmp", "middle.bmp", "big.bmp" }, Sorted(4, false, files));
            Assert.Equal(new[] { "big.bmp", "middle.bmp", "little.bmp" }, Sorted(4, true, files));
            // Index 9 keeps the order the list was given in, and reversing it just reverses that
            // list.
            Assert.Equal(new[] { "big.bmp", "little.bmp", "middle.bmp" }, Sorted(9, false, files));
            Assert.Equal(new[] { "middle.bmp", "little.bmp", "big.bmp" }, Sorted(9, true, files));
            // Random order can't be asserted, so the result is sorted and compared as a set to
            // show no file was lost or repeated.
            List<string> random = Sorted(8, false, files);
            random.Sort();
            Assert.Equal(new[] { "big.bmp", "little.bmp", "middle.bmp" }, random);
        }
    }
}
