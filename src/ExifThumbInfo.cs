using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ModernView.Properties;

namespace ModernView
{
    /// <summary>
    /// The panel under the thumbnails with the current file's name, dimension, size, date and rating
    /// and its title, description, artist and comment. Narrower than widthSwitch it shows one column of
    /// up to 10 lines, otherwise the file lines and the metadata lines side by side in 5 lines; MainForm
    /// sizes the height to match. The settings are applied when painting, so Invalidate shows a change.
    /// </summary>
    public class ExifThumbInfo : Control
    {
        public static int widthSwitch = 400;
        static readonly TextFormatFlags LineFormat = TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
        string fileName;
        string loadError;
        long fileLength;
        DateTime fileDateTime;
        Size dimension;
        ReadMetaData metaData;

        public ExifThumbInfo()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public void Set(TexImg texImg)
        {
            fileName = System.IO.Path.GetFileName(texImg.LoadFullName);
            loadError = texImg.LoadError;
            fileLength = texImg.fileLength;
            fileDateTime = texImg.fileDateTime;
            dimension = texImg.CurrentSize;
            metaData = texImg.exifInfo;
        }

        public void Clear()
        {
            fileName = null;
            metaData = null;
            Invalidate();
        }

        /// <summary>
        /// MetadataDateDisplayIndex: 0 shows the date taken when there is one, 1 the file date while
        /// sorting by date modified, 2 always the file date.
        /// </summary>
        List<string> FileLines()
        {
            List<string> lines = new List<string>();
            lines.Add(fileName);
            if (loadError != null)
            {
                lines.Add(loadError);
                return lines;
            }
            lines.Add(dimension.Width + " x " + dimension.Height);
            lines.Add((fileLength + 1023) / 1024 + " KB");
            int dateIndex = Settings.Default.MetadataDateDisplayIndex;
            bool fileDate = dateIndex == 2 || (dateIndex == 1 && FileListSort.SortListBy == EnumSortMetaData.FileDateModified);
            if (!fileDate && metaData != null && metaData.DateTaken != DateTime.MinValue)
                lines.Add("Taken: " + metaData.DateTaken.ToString("g"));
            else
                lines.Add("Modified: " + fileDateTime.ToString("g"));
            if (metaData != null && metaData.Rating > 0)
                lines.Add(new string('★', Math.Min(metaData.Rating, 5)) + new string('☆', 5 - Math.Min(metaData.Rating, 5)));
            return lines;
        }

        List<string> MetaLines()
        {
            List<string> lines = new List<string>();
            if (metaData == null || loadError != null)
                return lines;
            if (metaData.Title != null)
                lines.Add(metaData.Title);
            if (metaData.ImageDescription != null && metaData.ImageDescription != metaData.Title)
                lines.Add(metaData.ImageDescription);
            if (!Settings.Default.NoArtist && metaData.Artist != null)
                lines.Add("Photo: " + metaData.Artist);
            if (!Settings.Default.NoUserComment && metaData.Comment != null)
                lines.Add(metaData.Comment);
            return lines;
        }

        /// <summary>
        /// Steps by the line height MainForm sized the panel for (height - 5 over 10 or 5 lines).
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (fileName == null)
                return;
            List<string> fileLines = FileLines();
            List<string> metaLines = MetaLines();
            if (Width < widthSwitch)
            {
                fileLines.AddRange(metaLines);
                DrawLines(e.Graphics, fileLines, 0, Width, (Height - 5) / 10);
            }
            else
            {
                DrawLines(e.Graphics, fileLines, 0, Width / 2, (Height - 5) / 5);
                DrawLines(e.Graphics, metaLines, Width / 2, Width - Width / 2, (Height - 5) / 5);
            }
        }

        void DrawLines(Graphics graphics, List<string> lines, int x, int width, int lineHeight)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                Rectangle rect = new Rectangle(x + 4, 2 + i * lineHeight, width - 8, Font.Height + 2);
                TextRenderer.DrawText(graphics, lines[i], Font, rect, ForeColor, LineFormat);
            }
        }
    }
}
