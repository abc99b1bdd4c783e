using System.Drawing;
using System.IO;
using Xunit;
using static ModernView.Tests.TestSupport;

namespace ModernView.Tests
{
    public class StartTests
    {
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
                Assert.Contains("3 files", Status(form, "fileCount"));
            });
        }
    }
}
