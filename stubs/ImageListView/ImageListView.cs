// Stand-in for the ImageListView thumbnail control on this machine: lays the given files out as
// thumbnails in as many columns as fit, scrolls, selects on a click and raises ItemClick and
// SelectionChanged. Only the members the program calls.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Manina.Windows.Forms
{
    /// <summary>
    /// A thumbnail list. Each cell is ThumbnailSize plus a 6 pixel margin on every side; pictures
    /// are decoded through System.Drawing when first drawn and kept until CacheLimit is passed.
    /// </summary>
    public class ImageListView : Control
    {
        private const int CellMargin = 12;

        // EXIF orientation 1 to 8 as the turn that puts the picture upright.
        private static readonly RotateFlipType[] orientations =
        {
            RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipX,
            RotateFlipType.Rotate180FlipNone, RotateFlipType.Rotate180FlipX, RotateFlipType.Rotate90FlipX,
            RotateFlipType.Rotate90FlipNone, RotateFlipType.Rotate270FlipX, RotateFlipType.Rotate270FlipNone
        };

        private readonly VScrollBar vScroll = new VScrollBar();
        private ImageListViewRenderers.DefaultRenderer renderer = new ImageListViewRenderers.DefaultRenderer();
        private ImageListViewColor colors = ImageListViewColor.Default;
        private Size thumbnailSize = new Size(96, 96);
        private bool autoRotateThumbnails = true;
        private UseEmbeddedThumbnails useEmbeddedThumbnails;
        private BorderStyle borderStyle = BorderStyle.Fixed3D;
        private string cacheLimit = "20MB";
        private long cacheLimitBytes = 20 << 20;
        private long cacheBytes;
        private ImageListViewItem pressedItem;

        public ImageListView()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.Items = new ImageListViewItemCollection(this);
            this.BackColor = this.colors.BackColor;
            this.vScroll.Dock = DockStyle.Right;
            this.vScroll.Visible = false;
            this.vScroll.ValueChanged += (sender, e) => this.Invalidate();
            this.Controls.Add(this.vScroll);
        }

        public event ItemClickEventHandler ItemClick;
        public event EventHandler SelectionChanged;

        public ImageListViewItemCollection Items { get; }

        /// <summary>
        /// A snapshot, so items can be deselected while it is enumerated.
        /// </summary>
        public ReadOnlyCollection<ImageListViewItem> SelectedItems => this.Items.list.FindAll(item => item.selected).AsReadOnly();

        // Kept for the designer; this view has no columns, groups, check boxes or disk cache.
        public bool AllowCheckBoxClick { get; set; }
        public bool AllowColumnClick { get; set; }
        public bool AllowColumnResize { get; set; }
        public Font ColumnHeaderFont { get; set; }
        public Font GroupHeaderFont { get; set; }
        public string PersistentCacheFile { get; set; }
        public long PersistentCacheSize { get; set; }

        /// <summary>
        /// With it a click with Ctrl toggles an item and keeps the others.
        /// </summary>
        public bool MultiSelect { get; set; }

        /// <summary>
        /// With it a file that failed to decode is tried again on each paint.
        /// </summary>
        public bool RetryOnError { get; set; }

        public ImageListViewColor Colors
        {
            get { return this.colors; }
            set
            {
                this.colors = value;
                this.BackColor = value.BackColor;
            }
        }

        public Size ThumbnailSize
        {
            get { return this.thumbnailSize; }
            set
            {
                this.thumbnailSize = value;
                this.ClearThumbs();
            }
        }

        /// <summary>
        /// Turns thumbnails upright by their EXIF orientation.
        /// </summary>
        public bool AutoRotateThumbnails
        {
            get { return this.autoRotateThumbnails; }
            set
            {
                if (this.autoRotateThumbnails != value)
                    this.ClearThumbs();
                this.autoRotateThumbnails = value;
            }
        }

        public UseEmbeddedThumbnails UseEmbeddedThumbnails
        {
            get { return this.useEmbeddedThumbnails; }
            set
            {
                if (this.useEmbeddedThumbnails != value)
                    this.ClearThumbs();
                this.useEmbeddedThumbnails = value;
            }
        }

        public BorderStyle BorderStyle
        {
            get { return this.borderStyle; }
            set
            {
                this.borderStyle = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The memory kept for thumbnails, such as "300MB" (B, KB, MB or GB). Past it, thumbnails
        /// out of view are dropped.
        /// </summary>
        public string CacheLimit
        {
            get { return this.cacheLimit; }
            set
            {
                string s = value.Trim().ToUpperInvariant();
                long unit = s.EndsWith("GB") ? 1L << 30 : s.EndsWith("MB") ? 1L << 20 : s.EndsWith("KB") ? 1L << 10 : 1L;
                this.cacheLimitBytes = (long)(double.Parse(s.TrimEnd('G', 'M', 'K', 'B', ' '), CultureInfo.InvariantCulture) * unit);
                this.cacheLimit = value;
            }
        }

        public void SetRenderer(ImageListViewRenderers.DefaultRenderer renderer)
        {
            this.renderer = renderer;
            this.Invalidate();
        }

        /// <summary>
        /// Scrolls the least that brings the item fully into view.
        /// </summary>
        public void EnsureVisible(int itemIndex)
        {
            Rectangle cell = this.CellBounds(itemIndex);
            if (cell.Top < 0)
                this.ScrollTo(this.vScroll.Value + cell.Top);
            else if (cell.Bottom > this.ClientSize.Height)
                this.ScrollTo(this.vScroll.Value + cell.Bottom - this.ClientSize.Height);
        }

        private Size CellSize => new Size(this.thumbnailSize.Width + CellMargin, this.thumbnailSize.Height + CellMargin);

        // The scroll bar's width is always kept free, so the columns do not change when it shows.
        private int Columns => Math.Max(1, (this.ClientSize.Width - this.vScroll.Width) / this.CellSize.Width);

        private Rectangle CellBounds(int index)
        {
            Size cell = this.CellSize;
            int columns = this.Columns;
            return new Rectangle(index % columns * cell.Width, index / columns * cell.Height - this.vScroll.Value, cell.Width, cell.Height);
        }

        private int HitTest(Point p)
        {
            Size cell = this.CellSize;
            int column = p.X / cell.Width;
            int index = (p.Y + this.vScroll.Value) / cell.Height * this.Columns + column;
            return p.X >= 0 && p.Y >= 0 && column < this.Columns && index < this.Items.Count ? index : -1;
        }

        private void ScrollTo(int y)
        {
            this.vScroll.Value = Math.Max(0, Math.Min(y, this.vScroll.Maximum - this.vScroll.LargeChange + 1));
        }

        private void UpdateScrollBar()
        {
            int height = Math.Max(1, this.ClientSize.Height);
            int content = (this.Items.Count + this.Columns - 1) / this.Columns * this.CellSize.Height;
            this.vScroll.Value = Math.Max(0, Math.Min(this.vScroll.Value, content - height));
            this.vScroll.Maximum = Math.Max(0, content - 1);
            this.vScroll.LargeChange = height;
            this.vScroll.SmallChange = this.CellSize.Height;
            this.vScroll.Visible = content > height;
            this.Invalidate();
        }

        internal void ItemsChanged(bool selectionChanged)
        {
            this.UpdateScrollBar();
            if (selectionChanged)
                this.OnSelectionChanged();
        }

        internal void OnSelectionChanged()
        {
            this.Invalidate();
            this.SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void FreeThumb(ImageListViewItem item)
        {
            if (item.thumb != null)
            {
                this.cacheBytes -= item.thumb.Width * item.thumb.Height * 4;
                item.thumb.Dispose();
                item.thumb = null;
            }
        }

        private void ClearThumbs()
        {
            foreach (ImageListViewItem item in this.Items.list)
            {
                this.FreeThumb(item);
                item.failed = false;
            }
            this.UpdateScrollBar();
        }

        /// <summary>
        /// Decodes the file and scales it to fit ThumbnailSize; the file is closed at once. It is
        /// opened by name, because under Mono the EXIF tags are read only that way. A file that
        /// cannot be decoded gives null.
        /// </summary>
        private Image GetThumb(ImageListViewItem item)
        {
            if (item.thumb != null || item.failed)
                return item.thumb;
            try
            {
                using (Image image = Image.FromFile(item.FileName))
                {
                    Image source = image;
                    if (this.useEmbeddedThumbnails == UseEmbeddedThumbnails.Always && Array.IndexOf(image.PropertyIdList, 0x501B) >= 0)
                        source = Image.FromStream(new MemoryStream(image.GetPropertyItem(0x501B).Value));
                    // libgdiplus hands a JPEG's tags over in the file's byte order ("II" or "MM"); an
                    // orientation (1 to 8) has one byte 0 in either order, so the two are or-ed.
                    int orientation = 1;
                    if (this.autoRotateThumbnails && Array.IndexOf(image.PropertyIdList, 0x0112) >= 0)
                    {
                        byte[] value = image.GetPropertyItem(0x0112).Value;
                        orientation = value[0] | value[1];
                    }
                    bool turned = orientation >= 5 && orientation <= 8;
                    Size box = turned ? new Size(this.thumbnailSize.Height, this.thumbnailSize.Width) : this.thumbnailSize;
                    float scale = Math.Min(1f, Math.Min((float)box.Width / source.Width, (float)box.Height / source.Height));
                    Bitmap thumb = new Bitmap(Math.Max(1, (int)(source.Width * scale)), Math.Max(1, (int)(source.Height * scale)));
                    using (Graphics g = Graphics.FromImage(thumb))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(source, 0, 0, thumb.Width, thumb.Height);
                    }
                    if (source != image)
                        source.Dispose();
                    if (orientation >= 2 && orientation <= 8)
                        thumb.RotateFlip(orientations[orientation]);
                    item.thumb = thumb;
                    this.cacheBytes += thumb.Width * thumb.Height * 4;
                }
            }
            catch (Exception)
            {
                item.failed = !this.RetryOnError;
            }
            return item.thumb;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Items.Count > 0)
            {
                int columns = this.Columns;
                int first = this.vScroll.Value / this.CellSize.Height * columns;
                int last = Math.Min(this.Items.Count - 1, ((this.vScroll.Value + this.ClientSize.Height) / this.CellSize.Height + 1) * columns - 1);
                for (int i = first; i <= last; i++)
                {
                    ImageListViewItem item = this.Items[i];
                    this.renderer.DrawItem(e.Graphics, this.CellBounds(i), item, this.GetThumb(item), this.colors, this.Focused && item == this.Items.FocusedItem);
                }
                if (this.cacheBytes > this.cacheLimitBytes)
                    for (int i = 0; i < this.Items.Count; i++)
                        if (i < first || i > last)
                            this.FreeThumb(this.Items[i]);
            }
            if (this.borderStyle == BorderStyle.FixedSingle)
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
            else if (this.borderStyle == BorderStyle.Fixed3D)
                ControlPaint.DrawBorder3D(e.Graphics, this.ClientRectangle);
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.UpdateScrollBar();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            this.ScrollTo(this.vScroll.Value - e.Delta * this.CellSize.Height / 120);
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// A left press selects the item under it (or clears the selection on empty space) and
        /// raises SelectionChanged once.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            int index = this.HitTest(e.Location);
            this.pressedItem = index >= 0 ? this.Items[index] : null;
            if (e.Button == MouseButtons.Left)
            {
                bool toggle = this.MultiSelect && (Control.ModifierKeys & Keys.Control) != 0;
                bool changed = false;
                foreach (ImageListViewItem item in this.Items.list)
                {
                    bool selected = item == this.pressedItem ? !(toggle && item.selected) : toggle && item.selected;
                    changed |= item.selected != selected;
                    item.selected = selected;
                }
                if (this.pressedItem != null)
                    this.Items.FocusedItem = this.pressedItem;
                if (changed)
                    this.OnSelectionChanged();
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// A left release over the item pressed raises ItemClick, before the MouseUp event.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            int index = this.HitTest(e.Location);
            if (e.Button == MouseButtons.Left && this.pressedItem != null && index >= 0 && this.Items[index] == this.pressedItem)
                this.ItemClick?.Invoke(this, new ItemClickEventArgs(this.pressedItem));
            this.pressedItem = null;
            base.OnMouseUp(e);
        }
    }
}
