// Stand-in for the ImageListView thumbnail control on this machine: its colour set, its renderer
// and its embedded-thumbnail option, with only the members the program calls.
using System.Drawing;
using System.Windows.Forms;

namespace Manina.Windows.Forms
{
    /// <summary>
    /// Whether a file's own EXIF thumbnail is drawn instead of the scaled picture.
    /// </summary>
    public enum UseEmbeddedThumbnails
    {
        Never,
        Always
    }

    /// <summary>
    /// The colours the view paints with. An empty BorderColor draws no frame around the items.
    /// </summary>
    public class ImageListViewColor
    {
        public Color BackColor { get; set; }
        public Color SelectedColor { get; set; }
        public Color BorderColor { get; set; }

        internal static ImageListViewColor Default => new ImageListViewColor
        {
            BackColor = SystemColors.Window,
            SelectedColor = SystemColors.Highlight,
            BorderColor = SystemColors.ControlDark
        };

        public static ImageListViewColor DarkNoBorder => new ImageListViewColor
        {
            BackColor = Color.FromArgb(32, 32, 32),
            SelectedColor = Color.FromArgb(0, 96, 168),
            BorderColor = Color.Empty
        };
    }

    public static class ImageListViewRenderers
    {
        /// <summary>
        /// Draws an item: the selection fill, the thumbnail centred in its cell, the frame and
        /// the focus mark.
        /// </summary>
        public class DefaultRenderer
        {
            internal void DrawItem(Graphics g, Rectangle cell, ImageListViewItem item, Image thumb, ImageListViewColor colors, bool focused)
            {
                Rectangle inner = Rectangle.Inflate(cell, -3, -3);
                if (item.selected)
                    using (SolidBrush brush = new SolidBrush(colors.SelectedColor))
                        g.FillRectangle(brush, inner);
                if (thumb != null)
                    g.DrawImage(thumb, cell.X + (cell.Width - thumb.Width) / 2, cell.Y + (cell.Height - thumb.Height) / 2, thumb.Width, thumb.Height);
                if (!colors.BorderColor.IsEmpty)
                    using (Pen pen = new Pen(colors.BorderColor))
                        g.DrawRectangle(pen, inner);
                if (focused)
                    ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(cell, -1, -1));
            }
        }
    }
}
