using System;
using System.Windows.Forms;

namespace ModernView
{
    /// <summary>
    /// The two axes of the view, the zoom limits, and the zooms that fit the image to the window.
    /// </summary>
    public class ViewCore
    {
        /// <summary>
        /// Smallest zoom; SetMinZoom sets it for each image.
        /// </summary>
        public static double minZoom = 0.01;
        /// <summary>
        /// Largest zoom, 2400 %.
        /// </summary>
        public const double maxZoom = 24.0;
        // SetMinZoom lets the larger image side shrink to this many pixels.
        private const double minZoomPixels = 32;

        public ViewCore1D xDim;
        public ViewCore1D yDim;
        private bool fitInWindowWithFrame;

        public ViewCore(ScrollBar hScrollBar, ScrollBar vScrollBar)
        {
            xDim = new ViewCore1D(hScrollBar, YScrollbarSize);
            yDim = new ViewCore1D(vScrollBar, XScrollbarSize);
            xDim.OtherViewCore = yDim;
            yDim.OtherViewCore = xDim;
        }

        public static double ClampZoom(double zoom)
        {
            return Math.Max(minZoom, Math.Min(maxZoom, zoom));
        }

        public static bool IsMinMaxZoom(double zoom)
        {
            return (float)zoom <= (float)minZoom || (float)zoom >= (float)maxZoom;
        }

        /// <summary>
        /// The larger image side may shrink to minZoomPixels, but never below 100 % for a
        /// smaller image.
        /// </summary>
        public void SetMinZoom()
        {
            minZoom = Math.Min(1.0, minZoomPixels / Math.Max(xDim.ImageSize, yDim.ImageSize));
        }

        /// <summary>
        /// The fits leave room for the 1-pixel frame on each side.
        /// </summary>
        public bool FitInWindowWithFrame
        {
            get { return fitInWindowWithFrame; }
            set { fitInWindowWithFrame = value; }
        }

        /// <summary>
        /// False hides both bars, whatever the image needs (fullscreen).
        /// </summary>
        public bool ScrollbarsPotentialVisible
        {
            get { return xDim.potentialVisible; }
            set { xDim.potentialVisible = yDim.potentialVisible = value; }
        }

        /// <summary>
        /// Which bars show at the current zoom; assumePotentialVisible answers as if
        /// ScrollbarsPotentialVisible were true.
        /// </summary>
        public void Visibility(bool assumePotentialVisible, out bool xVisible, out bool yVisible)
        {
            BarsVisible(xDim.ScaledImage, yDim.ScaledImage, assumePotentialVisible || xDim.potentialVisible,
                out xVisible, out yVisible);
        }

        /// <summary>
        /// A bar shows when its axis overflows the whole view, or overflows what the other bar
        /// leaves while that one shows because its own axis overflows.
        /// </summary>
        private void BarsVisible(double xScaled, double yScaled, bool potential, out bool xVisible, out bool yVisible)
        {
            bool xOver = xScaled > xDim.ViewPort;
            bool yOver = yScaled > yDim.ViewPort;
            xVisible = potential && (xOver || (yOver && xScaled > xDim.ViewPort - yDim.Thickness));
            yVisible = potential && (yOver || (xOver && yScaled > yDim.ViewPort - xDim.Thickness));
        }

        private int XScrollbarSize()
        {
            bool xVisible, yVisible;
            Visibility(false, out xVisible, out yVisible);
            return xVisible ? xDim.Thickness : 0;
        }

        private int YScrollbarSize()
        {
            bool xVisible, yVisible;
            Visibility(false, out xVisible, out yVisible);
            return yVisible ? yDim.Thickness : 0;
        }

        /// <summary>
        /// The zoom that makes size fill area. A quotient rounded up would overflow the area by a
        /// last bit and call up a bar, so it is stepped down to the next smaller double.
        /// </summary>
        private static double Fit(double area, double size)
        {
            double zoom = area / size;
            if (size * zoom > area)
                zoom = BitConverter.Int64BitsToDouble(BitConverter.DoubleToInt64Bits(zoom) - 1);
            return zoom;
        }

        private int Frame
        {
            get { return fitInWindowWithFrame ? 2 : 0; }
        }

        /// <summary>
        /// Fit-in: the whole image visible, no bars.
        /// </summary>
        public double ScaleImageInWindow()
        {
            return Math.Min(Fit(xDim.ViewPort - Frame, xDim.ImageSize), Fit(yDim.ViewPort - Frame, yDim.ImageSize));
        }

        /// <summary>
        /// Fit-to: the image fills the side that gives the larger zoom and scrolls along the other,
        /// whose bar takes room from the filled side. If the image then no longer overflows,
        /// neither side is selected and the fit-in zoom is returned.
        /// </summary>
        public double ScaleImageToWindow(out bool xSelected, out bool ySelected)
        {
            xSelected = ySelected = false;
            double xZoom = Fit(xDim.ViewPort - Frame, xDim.ImageSize);
            double yZoom = Fit(yDim.ViewPort - Frame, yDim.ImageSize);
            int xBar = xDim.potentialVisible ? xDim.Thickness : 0;
            int yBar = yDim.potentialVisible ? yDim.Thickness : 0;
            if (yZoom > xZoom)
            {
                double zoom = Fit(yDim.ViewPort - Frame - xBar, yDim.ImageSize);
                if (xDim.ImageSize * zoom > xDim.ViewPort)
                {
                    ySelected = true;
                    return zoom;
                }
            }
            else if (xZoom > yZoom)
            {
                double zoom = Fit(xDim.ViewPort - Frame - yBar, xDim.ImageSize);
                if (yDim.ImageSize * zoom > yDim.ViewPort)
                {
                    xSelected = true;
                    return zoom;
                }
            }
            return Math.Min(xZoom, yZoom);
        }

        /// <summary>
        /// The zoom that fits a selection of xDiff by yDiff image pixels into the view left by the
        /// bars the whole image shows at that zoom.
        /// </summary>
        public double ScaleImageFitWindow(double xDiff, double yDiff)
        {
            double zoom = Math.Min(Fit(xDim.ViewPort, xDiff), Fit(yDim.ViewPort, yDiff));
            bool xVisible, yVisible;
            BarsVisible(xDim.ImageSize * zoom, yDim.ImageSize * zoom, xDim.potentialVisible, out xVisible, out yVisible);
            return Math.Min(Fit(xDim.ViewPort - (yVisible ? yDim.Thickness : 0), xDiff),
                Fit(yDim.ViewPort - (xVisible ? xDim.Thickness : 0), yDiff));
        }

        public void CenterView()
        {
            xDim.CenterView();
            yDim.CenterView();
        }

        public void Reset()
        {
            xDim.Reset();
            yDim.Reset();
            CenterView();
        }
    }
}
