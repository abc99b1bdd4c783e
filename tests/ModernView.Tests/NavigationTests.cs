/*
 * Checks moving through an open list by toolbar buttons, keys, wheel, thumbnail clicks and
 * Actions, re-sorting an open list, both slide shows, and deleting the current file. Run sets each
 * named setting around the whole life of the window, and Settle waits for loading after every step
 * before the next assertion. Tree makes a top file and two subfolders, giving the list order
 * top.png, a1, a2, b1, b2 that most assertions count on; Flat makes img1 to imgN in one folder.
 * The current file name, the open list's order and status texts are read through TestSupport's
 * reflection helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ModernView.Tests.TestSupport;

namespace ModernView.Tests
{
    /// <summary>
    /// Moving through the files (toolbar, keys, wheel, thumbnails, folders), re-sorting an open
    /// list, the slide shows and deleting the current file.
    /// </summary>
    public class NavigationTests
    {
        [Fact]
        public void ToolbarKeysWheelAndThumbnailsMoveThroughTheFiles()
        {
            string dir = Tree();
            Run(new[] { dir }, new object[0], form =>
            {
                Click(form, "nextFile");
                Assert.Equal("a1.png", Current(form));
                Key(form, Keys.Right);
                Assert.Equal("a2.png", Current(form));
                // A positive wheel delta steps back, the opposite of the next-file direction.
                Wheel(form, 120);
                Assert.Equal("a1.png", Current(form));
                Key(form, Keys.End);
                Assert.Equal("b2.png", Current(form));
                Key(form, Keys.Home);
                Assert.Equal("top.png", Current(form));
                // PageDown jumps to the first file of the next folder: top.png to a1, then a1 to
                // b1; PageUp brings back a1.
                Key(form, Keys.PageDown);
                Assert.Equal("a1.png", Current(form));
                Key(form, Keys.PageDown);
                Assert.Equal("b1.png", Current(form));
                Key(form, Keys.PageUp);
                Assert.Equal("a1.png", Current(form));
                Click(form, "backFile");
                Assert.Equal("top.png", Current(form));

                // Thumbnail index 3 is the fourth entry, b1, and the file count is one-based,
                // hence 4/5.
                ClickThumb(form, 3);
                Assert.Equal("b1.png", Current(form));
                Assert.Equal("4/5 files", Status(form, "fileCount"));
                Assert.True(Get<Manina.Windows.Forms.ImageListView>(form, "thumbListView").Items[3].Selected);
            });
        }

        [Fact]
        public void FoldersAndListEndsWrapAndPreviousFolderStartsAtItsFirstFile()
        {
            string dir = Tree();
            Run(new[] { dir }, new object[0], form =>
            {
                // From b2, the last file, the previous-folder step lands on a1, the first file of
                // folder a, not on a2.
                Do(form, Actions.SelectLastFile);
                Do(form, Actions.SelectFilePrevFolder);
                Assert.Equal("a1.png", Current(form));
                // From top.png the previous-folder step wraps around to folder b.
                Do(form, Actions.SelectFirstFile);
                Do(form, Actions.SelectFilePrevFolder);
                Assert.Equal("b1.png", Current(form));
                // From b1 the next file is b2, whose next-folder step wraps to top.png; previous
                // and next file then wrap across both list ends.
                Do(form, Actions.NextFile);
                Do(form, Actions.SelectFileNextFolder);
                Assert.Equal("top.png", Current(form));
                Do(form, Actions.PreviousFile);
                Assert.Equal("b2.png", Current(form));
                Do(form, Actions.NextFile);
                Assert.Equal("top.png", Current(form));

                // One folder only: the folder steps keep the current file.
                form.BuildListLoadSequence(new[] { Path.Combine(dir, "b") });
                Settle(form);
                Do(form, Actions.NextFile);
                Do(form, Actions.SelectFileNextFolder);
                Do(form, Actions.SelectFilePrevFolder);
                Assert.Equal("b2.png", Current(form));
            });
        }

        [Fact]
        public void ChangedSortReordersTheOpenListAndKeepsTheCurrentFile()
        {
            string dir = NewFolder();
            MakeImage(dir, "img1.png", 60, 30, Color.Red);
            MakeImage(dir, "img2.png", 30, 20, Color.Green);
            MakeImage(dir, "img10.png", 30, 40, Color.Blue);
            // Sort index 0 orders img10 after img2, so numbers in names are compared by value
            // rather than as text.
            Run(new[] { dir }, new object[] { "SortPropertyIndex", 0, "SortRevert", false }, form =>
            {
                Assert.Equal(new[] { "img1.png", "img2.png", "img10.png" }, Names(form));
                Do(form, Actions.NextFile);

                // As the settings dialog's accept button does: by image size, reversed.
                ImageTests.WithSetting("SortPropertyIndex", 5, () => ImageTests.WithSetting("SortRevert", true, () =>
                {
                    form.BuildListLoadSequenceUseOriginal();
                    Settle(form);
                    // Pixel counts are 1800 for img1 (60x30), 1200 for img10 (30x40) and 600 for
                    // img2 (30x20), so the reversed size order is img1, img10, img2.
                    Assert.Equal(new[] { "img1.png", "img10.png", "img2.png" }, Names(form));
                    // The current file keeps its identity while moving from second to last place,
                    // so the count reads 3/3 and thumbnail 2 is selected.
                    Assert.Equal("img2.png", Current(form));
                    Assert.Equal("3/3 files", Status(form, "fileCount"));
                    Assert.True(Get<Manina.Windows.Forms.ImageListView>(form, "thumbListView").Items[2].Selected);
                }));
            });
        }

        [Fact]
        public void SlideShowButtonStartsItWithItsDelayAndF5StopsIt()
        {
            string dir = Flat(3);
            // The delays are decimal settings in seconds, so 0.4m means 400 ms between images.
            Run(new[] { dir }, new object[] { "SlideShowDefaultDelay", 0.4m }, form =>
            {
                Stopwatch watch = Stopwatch.StartNew();
                Get<ToolStripButton>(form, "slideShowButton").PerformClick();
                Assert.True(View(form).SlideShowActive);
                Assert.True(PumpUntil(() => Current(form) == "img2.png", 5000));
                // The first step must come after roughly one delay: not before 350 ms and not
                // beyond 3000 ms.
                Assert.InRange(watch.ElapsedMilliseconds, 350, 3000);
                Assert.True(PumpUntil(() => Current(form) == "img3.png", 5000));

                Key(form, Keys.F5);
                Assert.False(View(form).SlideShowActive);
                Assert.Equal(CheckState.Unchecked, Get<ToolStripButton>(form, "slideShowButton").CheckState);
                // Waiting more than two delays shows that no further step happens after F5.
                PumpUntil(() => false, 1000);
                Assert.Equal("img3.png", Current(form));
            });
        }

        [Fact]
        public void SlideShowStopsAtTheListEndWhenSetAndAThumbnailClickStopsIt()
        {
            string dir = Flat(3);
            Run(new[] { dir }, new object[] { "SlideShowDefaultDelay", 0.2m, "SlideShowStopsAtListEnd", true }, form =>
            {
                // The show starts on img2 and may step only once, to img3, before the list-end
                // setting stops it instead of wrapping.
                Do(form, Actions.NextFile);
                Key(form, Keys.F5);
                Assert.True(PumpUntil(() => !View(form).SlideShowActive, 5000));
                Assert.Equal("img3.png", Current(form));

                Key(form, Keys.F5);
                ClickThumb(form, 0);
                Assert.False(View(form).SlideShowActive);
                // 600 ms covers three 0.2 s delays, so a show still running would have moved away
                // from img1.
                PumpUntil(() => false, 600);
                Assert.Equal("img1.png", Current(form));
            });
        }

        [Fact]
        public void PanoramaSlideShowPansToTheEndThenMovesOn()
        {
            string dir = NewFolder();
            MakeImage(dir, "1.png", 40, 30, Color.Blue);
            // 3000x1000 is far wider than the window, so it is shown as a panorama to pan across.
            MakeImage(dir, "2.png", 3000, 1000, Color.Orange);
            Run(new[] { dir }, new object[] { "SlideShowDefaultDelay", 0.2m, "SlideShowPanoramaDelay", 0.2m, "PanoramaSurfingLoadDelay", 0.1m }, form =>
            {
                // Each frame drawn while the panorama is shown records where the view stands.
                ViewCore1D x = View(form).viewCore.xDim;
                var positions = new HashSet<double>();
                View(form).Paint += (sender, e) => { if (Current(form) == "2.png") positions.Add(x.ViewPos); };
                Get<ToolStripButton>(form, "slideShowButton").PerformClick();
                // More than two distinct view positions show several pan steps, and reaching 1.png
                // shows the show moved on after the panorama.
                Assert.True(PumpUntil(() => positions.Count > 2 && Current(form) == "1.png", 60000));
            });
        }

        [Fact]
        public void DeleteKeyDeletesTheFileAndShowsTheNext()
        {
            string dir = Flat(3);
            // Delete option 2 removes the file from disk; img2 then becomes the first of two
            // files, hence 1/2.
            Run(new[] { dir }, new object[] { "DeleteFileOptionIndex", 2 }, form =>
            {
                Key(form, Keys.Delete);
                Assert.False(File.Exists(Path.Combine(dir, "img1.png")));
                Assert.Equal("img2.png", Current(form));
                Assert.Equal("1/2 files", Status(form, "fileCount"));
                Assert.Equal(2, Get<Manina.Windows.Forms.ImageListView>(form, "thumbListView").Items.Count);
            });
        }

        [Fact]
        public void DeleteThatFailsGivesTheWindowBack()
        {
            string dir = Flat(2), locked = Path.Combine(dir, "img1.png");
            Run(new[] { dir }, new object[] { "DeleteFileOptionIndex", 1 }, form =>
            {
                // The immutable attribute makes the delete fail on the file system, so the failure
                // path is exercised.
                Process.Start("chattr", "+i " + locked).WaitForExit();   // can't be deleted
                try
                {
                    Key(form, Keys.Delete);
                    Assert.True(File.Exists(locked));
                    Assert.True(form.Enabled);
                }
                finally { Process.Start("chattr", "-i " + locked).WaitForExit(); }
            });
        }

        [Fact]
        public void DeleteOptionZeroOnlyDropsFromTheListAndTheLastFileLeavesNoList()
        {
            // A single file is used so that dropping it leaves no list, and option 0 must leave it
            // on disk.
            string dir = Flat(1);
            Run(new[] { dir }, new object[] { "DeleteFileOptionIndex", 0 }, form =>
            {
                Click(form, "deleteFileButton");
                Assert.True(File.Exists(Path.Combine(dir, "img1.png")));
                Assert.False(Files(form).HasImageList);
                Assert.Equal("No files loaded", Status(form, "fileCount"));
            });
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void DeleteKeyIsRefusedWhenIgnoredOrDuringASlideShow(bool ignoreDeleteKey, bool slideShow)
        {
            string dir = Flat(2);
            // The 60 s delay keeps the slide show from stepping during the test; each case turns
            // on exactly one of the two refusals.
            Run(new[] { dir }, new object[] { "DeleteFileOptionIndex", 2, "IgnoreDeleteKey", ignoreDeleteKey, "SlideShowDefaultDelay", 60m }, form =>
            {
                if (slideShow)
                    Click(form, "slideShowButton");
                Key(form, Keys.Delete);
                Assert.True(File.Exists(Path.Combine(dir, "img1.png")));
                Assert.Equal(2, Files(form).FileListCount);
                // In the slide show case the Delete key also ends the show, while the file stays.
                Assert.False(View(form).SlideShowActive);
            });
        }

        /// <summary>Starts the window with the settings (name, value pairs) set for the run.</summary>
        static void Run(string[] args, object[] settings, Action<MainForm> body, int i = 0)
        {
            // Each name and value pair wraps the rest of the recursion, so every setting is in
            // place before the window opens; an odd-length array would fail on the missing value.
            if (i < settings.Length)
                ImageTests.WithSetting((string)settings[i], settings[i + 1], () => Run(args, settings, body, i + 2));
            else
                WithMainForm(args, body);
        }

        /// <summary>top.png, then folders a (a1, a2) and b (b1, b2).</summary>
        static string Tree()
        {
            string dir = NewFolder();
            MakeImage(dir, "top.png", 40, 30, Color.Green);
            foreach (string sub in new[] { "a", "b" })
            {
                Directory.CreateDirectory(Path.Combine(dir, sub));
                MakeImage(Path.Combine(dir, sub), sub + "1.png", 40, 30, Color.Red);
                MakeImage(Path.Combine(dir, sub), sub + "2.png", 30, 40, Color.Blue);
            }
            return dir;
        }

        static string Flat(int count)
        {
            string dir = NewFolder();
            for (int i = 1; i <= count; i++)
                MakeImage(dir, "img" + i + ".png", 40, 30, Color.FromArgb(60 * i, 0, 0));
            return dir;
        }

        static string[] Names(MainForm form)
        {
            // texImgList is read by reflection and gives the open list in its current sort order.
            return Get<List<TexImg>>(Files(form), "texImgList").Select(t => Path.GetFileName(t.LoadFullName)).ToArray();
        }

        static string Current(MainForm form)
        {
            return Path.GetFileName(Files(form).CurrentFile.LoadFullName);
        }

        static void Settle(MainForm form)
        {
            PumpUntil(() => !IsLoading(form));
            // The fixed 200 ms after loading lets the status and thumbnails update before they are
            // read.
            PumpUntil(() => false, 200);
        }

        static void Click(MainForm form, string button)
        {
            Get<ToolStripButton>(form, button).PerformClick();
            Settle(form);
        }

        static void Wheel(MainForm form, int delta)
        {
            Call(View(form), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta));
            Settle(form);
        }

        static void ClickThumb(MainForm form, int index)
        {
            Control thumbs = Get<Control>(form, "thumbListView");
            // CellBounds is called by reflection to find the thumbnail's cell, and the click lands
            // in its centre.
            Rectangle cell = (Rectangle)Call(thumbs, "CellBounds", index);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            Call(thumbs, "OnMouseDown", e);
            Call(thumbs, "OnMouseUp", e);
            Settle(form);
        }
    }
}
