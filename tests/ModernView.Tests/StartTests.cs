/*
 * Starts MainForm through WithMainForm with different command-line arguments and settings, then
 * checks the file list, current file, thumbnails and status bar. Further tests feed files in
 * through a second program start, a pick in the open-file dialog, or a drag and drop. The helpers
 * below play the part of the user or the system: NextInstance raises the single-instance
 * hand-over, Pick runs the dialog's FileOk check, and Drag raises OnDragEnter. A new list is
 * loaded only after Idle sees the load worker free, and every change is awaited with PumpUntil
 * before asserting.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Manina.Windows.Forms;
using Xunit;
using static ModernView.Tests.TestSupport;

namespace ModernView.Tests
{
    /// <summary>
    /// Starting the program (with and without arguments, a second start) and loading files
    /// through the open-file dialog and by dropping them on the window.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartWithoutArgumentsShowsIntroAndVersion()
        {
            // With StartupIndex 0 and an empty LastDirectory there is nothing to reopen, so the
            // built-in intro image is expected as the current file and the status shows the
            // version.
            WithSettings(new object[] { "StartupIndex", 0, "LastDirectory", string.Empty }, () =>
                WithMainForm(new string[0], form =>
                {
                    Assert.True(form.Visible);
                    Assert.Equal(ImageLoader.ResourceModernViewIntro, Files(form).CurrentFile.LoadFullName);
                    Assert.Equal("No files loaded", Status(form, "fileCount"));
                    Assert.Equal(Misc.GetVersion(), Status(form, "message"));
                }));
        }

        [Fact]
        public void StartWithoutArgumentsReopensTheLastFolderWhileItExists()
        {
            string dir = NewFolder();
            MakeImage(dir, "last.png", 40, 30, Color.Red);
            WithSettings(new object[] { "StartupIndex", 0, "LastDirectory", dir }, () =>
                WithMainForm(new string[0], form =>
                    Assert.Equal(Path.Combine(dir, "last.png"), Files(form).CurrentFile.LoadFullName)));

            // After deleting the folder, the same setting points nowhere, and the second start is
            // expected to fall back to the intro image.
            Directory.Delete(dir, true);
            WithSettings(new object[] { "StartupIndex", 0, "LastDirectory", dir }, () =>
                WithMainForm(new string[0], form =>
                    Assert.Equal(ImageLoader.ResourceModernViewIntro, Files(form).CurrentFile.LoadFullName)));
        }

        [Fact]
        public void StartWithFolderListsSortsAndShowsFirstImage()
        {
            string dir = NewFolder();
            MakeImage(dir, "img10.png", 40, 30, Color.Red);
            MakeImage(dir, "img2.png", 40, 30, Color.Green);
            MakeImage(dir, "img1.png", 40, 30, Color.Blue);

            WithMainForm(new[] { dir }, form =>
            {
                Assert.Equal(3, Files(form).FileListCount);
                Assert.Equal(Path.Combine(dir, "img1.png"), Files(form).CurrentFile.LoadFullName);
                // The thumbnails follow the natural order, img2 before img10, and the first file
                // of that sorted list is the one shown.
                Assert.Equal(new[] { "img1.png", "img2.png", "img10.png" }, ThumbNames(form));
                Assert.Equal("1/3 files", Status(form, "fileCount"));
                Assert.Equal("40 x 30", Status(form, "sizeImg"));
                // Only the start of the text is compared, so any formatting after 100 does not
                // matter.
                Assert.StartsWith("Zoom: 100", Status(form, "zoom"));
            });
        }

        [Fact]
        public void StartWithFilesListsThoseOrTheFolderOfOne()
        {
            string dir = NewFolder();
            string b = MakeImage(dir, "b.png", 40, 30, Color.Red);
            string a10 = MakeImage(dir, "a10.png", 40, 30, Color.Green);
            string a9 = MakeImage(dir, "a9.png", 40, 30, Color.Blue);

            // Several file arguments list only those files, sorted, and the first in that order is
            // shown.
            WithMainForm(new[] { b, a10, a9 }, form =>
            {
                Assert.Equal(new[] { "a9.png", "a10.png", "b.png" }, ThumbNames(form));
                Assert.Equal(a9, Files(form).CurrentFile.LoadFullName);
            });
            // A single file argument lists its whole folder but shows that file: a10 is second of
            // a9, a10, b, hence "2/3 files".
            WithMainForm(new[] { a10 }, form =>
            {
                Assert.Equal(3, Files(form).FileListCount);
                Assert.Equal(a10, Files(form).CurrentFile.LoadFullName);
                Assert.Equal("2/3 files", Status(form, "fileCount"));
            });
        }

        [Fact]
        public void SecondStartHandsItsFilesToTheRunningWindow()
        {
            string first = NewFolder();
            MakeImage(first, "one.png", 40, 30, Color.Red);
            string second = NewFolder();
            MakeImage(second, "two1.png", 40, 30, Color.Green);
            string two2 = MakeImage(second, "two2.png", 50, 20, Color.Blue);

            WithMainForm(new[] { first }, form =>
            {
                // The first folder must finish loading, because a new list is built only when the
                // worker is idle.
                Idle(form);
                // The second start passes one file from another folder, and the running window is
                // expected to switch to that folder's list and show that file.
                NextInstance(form, two2);
                Assert.True(PumpUntil(() => Files(form).CurrentFile.LoadFullName == two2 && !IsLoading(form)));
                Assert.Equal(new[] { "two1.png", "two2.png" }, ThumbNames(form));
                // The size in the status bar may update after the file becomes current, so it is
                // awaited rather than read at once.
                PumpUntil(() => Status(form, "sizeImg") == "50 x 20");
                Assert.Equal("2/2 files", Status(form, "fileCount"));
            });
        }

        [Fact]
        public void SecondStartWithoutFilesKeepsTheList()
        {
            string dir = NewFolder();
            string one = MakeImage(dir, "one.png", 40, 30, Color.Red);

            WithMainForm(new[] { dir }, form =>
            {
                NextInstance(form);
                // A condition that is never true makes this a fixed 300 wait, giving any reaction
                // time to happen before the list is checked.
                PumpUntil(() => false, 300);
                Assert.Equal(one, Files(form).CurrentFile.LoadFullName);
                // With one file, the count reads "file" in the singular.
                Assert.Equal("1/1 file", Status(form, "fileCount"));
            });
        }

        [Fact]
        public void OpenFileDialogPickLoadsThePickedFileAndItsFolder()
        {
            string first = NewFolder();
            MakeImage(first, "one.png", 40, 30, Color.Red);
            string second = NewFolder();
            MakeImage(second, "pic1.jpg", 40, 30, Color.Green);
            string picked = MakeImage(second, "pic2.jpg", 40, 30, Color.Blue);

            WithMainForm(new[] { first }, form =>
            {
                OpenFileDialog dialog = Get<OpenFileDialog>(form, "openFileDialog");
                // Pick runs only the dialog's FileOk check; the list is then built from
                // dialog.FileNames by calling BuildListLoadSequence directly.
                Pick(form, picked);
                // A pick that passes the check leaves the filter on its first entry.
                Assert.Equal(1, dialog.FilterIndex);
                Idle(form);
                form.BuildListLoadSequence(dialog.FileNames);
                Assert.True(PumpUntil(() => Files(form).CurrentFile.LoadFullName == picked && !IsLoading(form)));
                // The picked file's whole folder is listed, which holds two images.
                Assert.Equal(2, Files(form).FileListCount);
            });
        }

        [Fact]
        public void OpenFileDialogFiltersMatchImagesInEitherCaseAndGovernTheList()
        {
            string dir = NewFolder();
            string png = MakeImage(dir, "low.png", 40, 30, Color.Red);
            MakeImage(dir, "UP.JPG", 40, 30, Color.Green);
            File.WriteAllText(Path.Combine(dir, "note.txt"), "x");
            File.WriteAllText(Path.Combine(dir, "raw.nef"), "x");

            WithMainForm(new[] { png }, form =>
            {
                try
                {
                    OpenFileDialog dialog = Get<OpenFileDialog>(form, "openFileDialog");
                    // The filter is built so its parts can be read. Filter strings alternate label
                    // and pattern, so 10 parts are 5 filters and filter[1] holds the first
                    // filter's patterns.
                    Call(form, "InitOpenFileDialogFilter");
                    string[] filter = dialog.Filter.Split('|');
                    Assert.Equal(10, filter.Length);
                    // The file dialog lists a folder pattern by pattern, which matches case sensitively here.
                    string[] listed = filter[1].Split(';').SelectMany(p => Directory.GetFiles(dir, p))
                        .Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
                    // The first filter's patterns match image names in upper and lower case and
                    // the .nef file, but not the text file.
                    Assert.Equal(new[] { "UP.JPG", "low.png", "raw.nef" }, listed);

                    // FileOk cancels a pick that the current filter refuses: the text file under
                    // filter 1, and the png under filter 3, while filter 2 accepts it.
                    Assert.True(Pick(form, Path.Combine(dir, "note.txt")).Cancel);
                    dialog.FilterIndex = 3;
                    Assert.True(Pick(form, png).Cancel);
                    dialog.FilterIndex = 2;
                    Assert.False(Pick(form, png).Cancel);
                    Idle(form);
                    // After filter 2 was accepted, loading the whole folder lists only UP.JPG and
                    // low.png and leaves out raw.nef, so the dialog's choice also narrows the
                    // list.
                    form.BuildListLoadSequence(new[] { dir });
                    PumpUntil(() => !IsLoading(form));
                    Assert.Equal(new[] { "UP.JPG", "low.png" }, ThumbNames(form).OrderBy(n => n, StringComparer.Ordinal).ToArray());
                }
                finally
                {
                    // FileExtensions.ImageExtensionsAccepted is static and the picks above can
                    // change it; restoring AllImages keeps later tests from loading with a
                    // narrower set.
                    FileExtensions.ImageExtensionsAccepted = EnumImageExtensions.AllImages;
                }
            });
        }

        [Fact]
        public void DropFolderOnWindowLoadsIt()
        {
            string first = NewFolder();
            MakeImage(first, "one.png", 40, 30, Color.Red);
            string second = NewFolder();
            string d1 = MakeImage(second, "d1.png", 40, 30, Color.Green);
            MakeImage(second, "d2.png", 40, 30, Color.Blue);

            WithMainForm(new[] { first }, form =>
            {
                // A folder in the FileDrop format is accepted, with OnDragEnter setting Effect to
                // All.
                DragEventArgs e = Drag(form, new DataObject(DataFormats.FileDrop, new[] { second }));
                Assert.Equal(DragDropEffects.All, e.Effect);
                Idle(form);
                // The same event arguments, now carrying the accepted effect, are passed to
                // OnDragDrop as the drop itself.
                Call(form, "OnDragDrop", e);
                Assert.True(PumpUntil(() => Files(form).CurrentFile.LoadFullName == d1 && !IsLoading(form)));
                Assert.Equal(new[] { "d1.png", "d2.png" }, ThumbNames(form));
            });
        }

        [Fact]
        public void DragIsRefusedWithoutImagesOrWhileDeleting()
        {
            string dir = NewFolder();
            string png = MakeImage(dir, "one.png", 40, 30, Color.Red);
            string txt = Path.Combine(dir, "note.txt");
            File.WriteAllText(txt, "x");

            WithMainForm(new[] { dir }, form =>
            {
                // A FileDrop holding only a non-image file is refused, and so is a path sent in
                // the Text format on the next line.
                Assert.Equal(DragDropEffects.None, Drag(form, new DataObject(DataFormats.FileDrop, new[] { txt })).Effect);
                Assert.Equal(DragDropEffects.None, Drag(form, new DataObject(DataFormats.Text, png)).Effect);
                // Setting deleteFileRunning makes the form act as if a delete were under way, so
                // even an image drop is refused; the finally block clears it whatever the
                // assertion does.
                typeof(MainForm).GetField("deleteFileRunning", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true);
                try
                {
                    Assert.Equal(DragDropEffects.None, Drag(form, new DataObject(DataFormats.FileDrop, new[] { png })).Effect);
                }
                finally
                {
                    typeof(MainForm).GetField("deleteFileRunning", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, false);
                }
            });
        }

        /// <summary>Waits until the load worker has no job, as a new list is built only then.</summary>
        static void Idle(MainForm form)
        {
            // workerRun is read as a plain object and its task field is read by name; the wait
            // ends once the task is NoTask.
            PumpUntil(() => Get<EnumWorkerTask>(Get<object>(form, "workerRun"), "task") == EnumWorkerTask.NoTask);
        }

        static string[] ThumbNames(MainForm form)
        {
            ImageListView thumbs = Get<ImageListView>(form, "thumbListView");
            return Enumerable.Range(0, thumbs.Items.Count).Select(i => Path.GetFileName(thumbs.Items[i].FileName)).ToArray();
        }

        /// <summary>Runs the action with the named settings set, then puts the old values back.</summary>
        static void WithSettings(object[] nameValues, Action action)
        {
            ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(MainForm).Assembly
                .GetType("ModernView.Properties.Settings").GetProperty("Default").GetValue(null);
            // nameValues alternates name and value, for example { "StartupIndex", 0,
            // "LastDirectory", dir }. old has the same length and keeps each previous value at i +
            // 1, next to its name's slot.
            object[] old = new object[nameValues.Length];
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                old[i + 1] = settings[(string)nameValues[i]];
                settings[(string)nameValues[i]] = nameValues[i + 1];
            }
            // The old values are put back in finally, so a failing assertion still restores them.
            // The changes are never saved, so they stay in memory only.
            try { action(); }
            finally
            {
                for (int i = 0; i < nameValues.Length; i += 2)
                    settings[(string)nameValues[i]] = old[i + 1];
            }
        }

        /// <summary>A later start of the program, handed over by its single-instance application.</summary>
        static void NextInstance(MainForm form, params string[] args)
        {
            // SingleInstanceApplication is internal, so it is created by reflection and given this
            // form as its MainForm, which lets the hand-over reach the running window.
            Type appType = typeof(MainForm).Assembly.GetType("ModernView.SingleInstanceApplication");
            object app = Activator.CreateInstance(appType);
            appType.GetProperty("MainForm", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(app, form);
            // The event arguments type comes from the assembly of the application's base class,
            // the Visual Basic application services; the true passed after the arguments is its
            // bringToForeground flag.
            Type argsType = appType.BaseType.Assembly.GetType("Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs");
            Call(app, "OnStartupNextInstance", Activator.CreateInstance(argsType, new ReadOnlyCollection<string>(args), true));
        }

        /// <summary>The user's pick in the open-file dialog, checked by its FileOk handler.</summary>
        static CancelEventArgs Pick(MainForm form, string file)
        {
            OpenFileDialog dialog = Get<OpenFileDialog>(form, "openFileDialog");
            // An existing filter is left as it is, together with the FilterIndex the test chose.
            if (string.IsNullOrEmpty(dialog.Filter))
                Call(form, "InitOpenFileDialogFilter");
            dialog.FileName = file;
            CancelEventArgs e = new CancelEventArgs();
            // The handler gets a fresh CancelEventArgs, and Cancel set to true afterwards means
            // the pick was refused.
            Call(form, "openFileDialog_FileOk", dialog, e);
            return e;
        }

        static DragEventArgs Drag(MainForm form, DataObject data)
        {
            // The arguments are the data, key state 0, point 0,0, allowed effect All and starting
            // effect Copy; OnDragEnter is expected to overwrite Effect with what it accepts.
            DragEventArgs e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy);
            Call(form, "OnDragEnter", e);
            return e;
        }
    }
}
