using System;
using System.Windows.Forms;

namespace ModernView
{
    /// <summary>
    /// One axis of the view (x with the horizontal scroll bar, y with the vertical one): image
    /// size and zoom, view port, view position, and the scroll bar that shows them.
    /// </summary>
    public class ViewCoreScroll
    {
        private ScrollBar sBar;
        private ScrollbarSizeDelegate otherScrollbarSize;
        private bool horizontal;
        private int imageSize = 1;
        private double imageScale = 1;
        private double viewPos;
        private double scrollbarOffset;
        // ViewCore.ScrollbarsPotentialVisible: false keeps both bars hidden (fullscreen).
        internal bool potentialVisible = true;

        public ViewCoreScroll(ScrollBar sBar, ScrollbarSizeDelegate callback)
        {
            this.sBar = sBar;
            otherScrollbarSize = callback;
            horizontal = sBar is HScrollBar;
        }

        public virtual void Reset()
        {
            imageSize = 1;
            imageScale = 1;
            viewPos = 0;
            scrollbarOffset = 0;
        }

        /// <summary>
        /// Image pixels on this axis.
        /// </summary>
        public int ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; }
        }

        /// <summary>
        /// The zoom.
        /// </summary>
        public double ImageScale
        {
            get { return imageScale; }
            set { imageScale = value; }
        }

        public double ScaledImage
        {
            get { return imageSize * imageScale; }
        }

        /// <summary>
        /// The view's pixels on this axis: the client size of the control holding the bar.
        /// </summary>
        public int ViewPort
        {
            get { return horizontal ? sBar.Parent.ClientSize.Width : sBar.Parent.ClientSize.Height; }
        }

        /// <summary>
        /// The bar's thickness, which it takes from the other axis while it shows.
        /// </summary>
        internal int Thickness
        {
            get { return horizontal ? sBar.Height : sBar.Width; }
        }

        /// <summary>
        /// This axis's bar thickness while it shows, else 0. It shows when the scaled image is
        /// larger than the view left beside the other bar.
        /// </summary>
        public int ScrollbarSize()
        {
            return potentialVisible && ScaledImage > ViewPort - OtherScrollbarSize() ? Thickness : 0;
        }

        public int OtherScrollbarSize()
        {
            return otherScrollbarSize();
        }

        /// <summary>
        /// While the image fits: where its centre sits in the view. While it scrolls: the scaled
        /// image position at the centre of the visible area. Setting clamps.
        /// </summary>
        public double ViewPos
        {
            get { return viewPos; }
            set { SetViewPosClamped(value); }
        }

        public double ViewPosNoClamp
        {
            set { viewPos = value; }
        }

        /// <summary>
        /// A fitting image stays whole inside the view; a scrolling one keeps the view on the
        /// image. Returns true when the view moved.
        /// </summary>
        public bool SetViewPosClamped(double pos)
        {
            double view = ViewPort - OtherScrollbarSize();
            double min = Math.Min(ScaledImage, view) * 0.5;
            double max = Math.Max(ScaledImage, view) - min;
            double old = viewPos;
            viewPos = Math.Max(min, Math.Min(max, pos));
            return viewPos != old;
        }

        /// <summary>
        /// Moves the view by diff, clamped, and returns how far it really moved.
        /// </summary>
        public double ViewPosOffset(double diff)
        {
            double old = viewPos;
            ViewPos = viewPos + diff;
            return viewPos - old;
        }

        /// <summary>
        /// Puts the image point at this fraction of the image (0..1) at the visible centre.
        /// </summary>
        public double ViewPosNorm
        {
            set
            {
                double view = ViewPort - OtherScrollbarSize();
                if (ScaledImage > view)
                    ViewPos = value * ScaledImage;
                else
                    ViewPos = view * 0.5 + (0.5 - value) * ScaledImage;
            }
        }

        /// <summary>
        /// Turns the scaled position of the visible area's start edge into a ViewPos.
        /// </summary>
        public double StartViewToCenter(double start)
        {
            return start + (ViewPort - OtherScrollbarSize()) * 0.5;
        }

        /// <summary>
        /// The bar's value minus the exact start edge it stands for (the bar only holds whole
        /// pixels), so a bar value less this gives the start edge back.
        /// </summary>
        public double ScrollbarOffset
        {
            get { return scrollbarOffset; }
        }

        public double SmallChange
        {
            set { sBar.SmallChange = Math.Max(1, (int)Math.Round(value)); }
        }

        /// <summary>
        /// The visible length on this axis.
        /// </summary>
        public double LargeChange
        {
            get { return ViewPort - OtherScrollbarSize(); }
        }

        /// <summary>
        /// Bar values are view pixels one to one; this turns a bar value back into a view position.
        /// </summary>
        public static double ConvertDown11(int value)
        {
            return value;
        }

        /// <summary>
        /// The bar spans the scaled image (0 to its size), its thumb is the visible length and its
        /// value the visible start edge.
        /// </summary>
        public void UpdateScrollbar()
        {
            bool visible = ScrollbarSize() > 0;
            if (visible)
            {
                double view = ViewPort - OtherScrollbarSize();
                double start = viewPos - view * 0.5;
                int maximum = Math.Max(0, (int)Math.Ceiling(ScaledImage) - 1);
                int large = Math.Max(1, (int)view);
                // A bar reaches Maximum - LargeChange + 1 at most.
                int value = Math.Max(0, Math.Min(maximum - large + 1, (int)Math.Floor(start)));
                sBar.Minimum = 0;
                sBar.Maximum = maximum;
                sBar.LargeChange = large;
                sBar.Value = value;
                scrollbarOffset = ConvertDown11(value) - start;
            }
            sBar.Visible = visible;
        }
    }
}
