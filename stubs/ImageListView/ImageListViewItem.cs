// Stand-in for the ImageListView thumbnail control on this machine: its items, the item list and
// the click event, with only the members the program calls.
using System.Collections.Generic;
using System.Drawing;

namespace Manina.Windows.Forms
{
    /// <summary>
    /// One file in the list. Its thumbnail is decoded when first drawn and kept.
    /// </summary>
    public class ImageListViewItem
    {
        internal readonly ImageListView owner;
        internal bool selected;
        internal Image thumb;
        internal bool failed;

        internal ImageListViewItem(ImageListView owner, string fileName)
        {
            this.owner = owner;
            this.FileName = fileName;
        }

        public string FileName { get; }

        /// <summary>
        /// Setting it redraws the item and raises the view's SelectionChanged.
        /// </summary>
        public bool Selected
        {
            get { return this.selected; }
            set
            {
                if (this.selected == value)
                    return;
                this.selected = value;
                this.owner.OnSelectionChanged();
            }
        }
    }

    /// <summary>
    /// The view's items in display order.
    /// </summary>
    public class ImageListViewItemCollection
    {
        private readonly ImageListView owner;
        private ImageListViewItem focusedItem;
        internal readonly List<ImageListViewItem> list = new List<ImageListViewItem>();

        internal ImageListViewItemCollection(ImageListView owner)
        {
            this.owner = owner;
        }

        public int Count => this.list.Count;

        public ImageListViewItem this[int index] => this.list[index];

        public ImageListViewItem FocusedItem
        {
            get { return this.focusedItem; }
            set
            {
                this.focusedItem = value;
                this.owner.Invalidate();
            }
        }

        public void AddRange(string[] fileNames)
        {
            foreach (string fileName in fileNames)
                this.list.Add(new ImageListViewItem(this.owner, fileName));
            this.owner.ItemsChanged(false);
        }

        public void Clear()
        {
            bool hadSelection = this.list.Exists(item => item.selected);
            foreach (ImageListViewItem item in this.list)
                this.owner.FreeThumb(item);
            this.list.Clear();
            this.focusedItem = null;
            this.owner.ItemsChanged(hadSelection);
        }

        public void RemoveAt(int index)
        {
            ImageListViewItem item = this.list[index];
            this.list.RemoveAt(index);
            this.owner.FreeThumb(item);
            if (this.focusedItem == item)
                this.focusedItem = null;
            this.owner.ItemsChanged(item.selected);
        }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : System.EventArgs
    {
        public ItemClickEventArgs(ImageListViewItem item)
        {
            this.Item = item;
        }

        /// <summary>
        /// The item clicked.
        /// </summary>
        public ImageListViewItem Item { get; }
    }
}
