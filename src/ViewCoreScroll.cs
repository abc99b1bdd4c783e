/*
 * Provides zoom-state event payloads and a one-axis helper that maps between window, view and
 * image coordinates. ZoomFitEventArgs records, at construction, how a given zoom compares with the
 * fit-in, fit-to and instant-zoom levels. ViewCore1D builds on ViewCoreScroll's viewport, position
 * and scale values and is paired with another instance through OtherViewCore. Zooming takes two
 * steps: InitZoomMode or InitOffsetZoomMode records the image point under an anchor before the
 * scale changes, and ApplyZoomMode scrolls afterwards to place that point.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace ModernView
{
    public class LockZoomChangedEventArgs : EventArgs
    {
        private double zoom;
        private bool lockZoom;
        public LockZoomChangedEventArgs(double zoom, bool lockZoom)
        {
            this.zoom = zoom;
            this.lockZoom = lockZoom;
        }
        public double Zoom
        {
            get { return zoom; }
        }
        public bool LockZoom
        {
            get { return lockZoom; }
        }
    }
    public class ZoomFitEventArgs : EventArgs
    {
        private double zoom;
        private double zoomFitIn;
        private double zoomFitTo;
        private double instantZoom;
        private bool isFitInWindow;
        private bool isFitToWindow;
        private bool doesFitToAlmostEqualFitIn;
        private bool isFitToWindowNoScrollbars;
        private bool isXimageSelected;
        private bool isYimageSelected;
        private bool isFit100;
        private bool isGreaterFitToWindow;
        private bool isGreaterFitInWindow;
        private bool isLessFitToWindow;
        private bool isLessFitInWindow;
        private bool isInstantZoom;
        /// <summary>
        /// Every comparison is made in float precision, so tiny double rounding differences between
        /// the zoom and the computed levels still count as equal.
        /// </summary>
        public ZoomFitEventArgs(OpenGLView openGlView, double curZoom)
        {
            ViewCore viewCore = openGlView.viewCore;
            float z = (float)curZoom;
            zoomFitIn = viewCore.ScaleImageInWindow();
            isFitInWindow = z == (float)zoomFitIn;
            // Besides the fit-to level, this call fills the two axis flags that decide below
            // whether fit-to counts as almost equal to fit-in.
            zoomFitTo = viewCore.ScaleImageToWindow(out isXimageSelected, out isYimageSelected);
            isFitToWindow = z == (float)zoomFitTo;
            doesFitToAlmostEqualFitIn = (!isXimageSelected && !isYimageSelected) || (isFitInWindow && isFitToWindow);
            // The view counts as fitting without scrollbars only when the zoom matches one fit
            // level and the two levels are treated as equivalent.
            isFitToWindowNoScrollbars = (isFitInWindow || isFitToWindow) && doesFitToAlmostEqualFitIn;
            isGreaterFitToWindow = z > (float)zoomFitTo;
            isGreaterFitInWindow = z > (float)zoomFitIn;
            isLessFitToWindow = z < (float)zoomFitTo;
            isLessFitInWindow = z < (float)zoomFitIn;
            isFit100 = z == 1.0f;
            // A percentage of 0 makes the instant zoom the same as fit-in.
            if (Properties.Settings.Default.InstantZoomPercentage == 0)
            {
                instantZoom = zoomFitIn;
                isInstantZoom = z == (float)instantZoom;
            }
            else if (Properties.Settings.Default.AbsoluteInstantZoom)
            {
                // Absolute mode treats the percentage as a fixed zoom: 250 gives 2.5 whatever the
                // current zoom is.
                instantZoom = (double)Properties.Settings.Default.InstantZoomPercentage * 0.01;
                float fl = (float)Properties.Settings.Default.InstantZoomPercentage * 0.01f;
                isInstantZoom = z == fl;
            }
            else
            {
                // Relative mode reports a percentage of the current zoom, but tests isInstantZoom
                // against a percentage of a different base. That base is 100% in the two toggle
                // cases, fit-to for fit-to-window or panorama opening, and fit-in otherwise. With
                // 150 and a fit-in of 0.4, the test value is 0.6.
                instantZoom = (double)Properties.Settings.Default.InstantZoomPercentage * 0.01 * curZoom;
                double zoomFlt;
                if ((EnumLeftClickIndex)Properties.Settings.Default.LeftClickIndex == EnumLeftClickIndex.ToggleLoadZoom100Percent &&
                    openGlView.SelectedOpenImageIndex == EnumOpenImageZoomIndex.AtInstantZoom)
                    zoomFlt = (double)Properties.Settings.Default.InstantZoomPercentage * 0.01;
                else if ((EnumLeftClickIndex)Properties.Settings.Default.LeftClickIndex == EnumLeftClickIndex.ToggleLoadZoomInstantZoom &&
                    openGlView.SelectedOpenImageIndex == EnumOpenImageZoomIndex.At100Percent)
                    zoomFlt = (double)Properties.Settings.Default.InstantZoomPercentage * 0.01;
                else if (openGlView.SelectedOpenImageIndex == EnumOpenImageZoomIndex.FitToWindowDefault ||
                    openGlView.IsPanoramaOpenImageIndex)
                    zoomFlt = (double)Properties.Settings.Default.InstantZoomPercentage * 0.01 * zoomFitTo;
                else
                    zoomFlt = (double)Properties.Settings.Default.InstantZoomPercentage * 0.01 * zoomFitIn;
                isInstantZoom = z == (float)zoomFlt;
            }
            // The flags above were computed from unclamped levels; only the three stored levels
            // pass through ClampZoom, and zoom itself stays unclamped.
            zoom = curZoom;
            zoomFitIn = ViewCore.ClampZoom(zoomFitIn);
            zoomFitTo = ViewCore.ClampZoom(zoomFitTo);
            instantZoom = ViewCore.ClampZoom(instantZoom);
        }
        public double Zoom
        {
            get { return zoom; }
        }
        public double ZoomFitIn
        {
            get { return zoomFitIn; }
        }
        public double ZoomFitTo
        {
            get { return zoomFitTo; }
        }
        public double InstantZoom
        {
            get { return instantZoom; }
        }
        public bool IsFitInWindow
        {
            get { return isFitInWindow; }
        }
        public bool IsFitToWindow
        {
            get { return isFitToWindow; }
        }
        public bool DoesFitToAlmostEqualFitIn
        {
            get { return doesFitToAlmostEqualFitIn; }
        }
        public bool IsFitToWindowNoScrollbars
        {
            get { return isFitToWindowNoScrollbars; }
        }
        public bool IsXimageSelected
        {
            get { return isXimageSelected; }
        }
        public bool IsYimageSelected
        {
            get { return isYimageSelected; }
        }
        public bool IsGreaterFitToWindow
        {
            get { return isGreaterFitToWindow; }
        }
        public bool IsGreaterFitInWindow
        {
            get { return isGreaterFitInWindow; }
        }
        public bool IsLessFitToWindow
        {
            get { return isLessFitToWindow; }
        }
        public bool IsLessFitInWindow
        {
            get { return isLessFitInWindow; }
        }
        public bool IsFit100
        {
            get { return isFit100; }
        }
        public bool IsInstantZoom
        {
            get { return isInstantZoom; }
        }
    }
    /// <summary>
    /// Helper class for panning.
    /// </summary>
    public class ViewCore1D : ViewCoreScroll
    {
        private EnumZoomMode viewPosMode = EnumZoomMode.KeepCurrent;
        /// <summary>
        /// Unscaled image coordinate that lay under the anchor when the zoom mode was initialised.
        /// </summary>
        private double oldImagePosAtMouse;
        private bool oldImageInWindow;
        private bool oldMouseInsideImage;
        private double viewPosModeMousePos;
        private ViewCore1D otherViewCore;
        public bool scaleTransGL_test;
        public ViewCore1D(ScrollBar sBar, ScrollbarSizeDelegate callback) : base(sBar, callback)
        {
        }
        public override void Reset()
        {
            base.Reset();
        }
        public ViewCore1D OtherViewCore
        {
            get { return otherViewCore; }
            set { otherViewCore = value; }
        }
        /// <summary>
        /// Middle of the viewport after subtracting OtherScrollbarSize(); with an 800 viewport and
        /// a 17 scrollbar it is 391.5.
        /// </summary>
        public double GetCenter()
        {
            return (ViewPort - OtherScrollbarSize()) * 0.5;
        }
        public double CenterView()
        {
            double center = GetCenter();
            SetViewPosImageAtMouse(ImageSize * 0.5, center);
            return ViewPos;
        }
        /// <summary>
        /// The visible span when the image fits in it, otherwise the full scaled image.
        /// </summary>
        public double MaxView
        {
            get
            {
                double view = ViewPort - OtherScrollbarSize();
                if (ScaledImage <= view)
                    return view;
                else
                    return ScaledImage;
            }
        }
        public bool ImageInWindow
        {
            get
            {
                return ScaledImage <= ViewPort - OtherScrollbarSize();
            }
        }
        /// <summary>
        /// Moves ViewPos so that image coordinate imagePos appears at window coordinate mousePos.
        /// When the image fits, a larger ViewPos moves the image forward; when scrolling, it moves
        /// the image back, hence the sign flip. Fit example at scale 0.5: if the point under the
        /// mouse is 200 and 180 is wanted, delta = 20*0.5 = 10. Returns false when delta is zero in
        /// float precision, though SetViewPosClamped still runs; otherwise returns its result.
        /// </summary>
        public bool SetViewPosImageAtMouse(double imagePos, double mousePos)
        {
            double imagePos0 = GetImagePosAtMouse(mousePos);
            double multi = ImageInWindow ? 1 : -1;
            double delta = (imagePos0 - imagePos) * ImageScale * multi;
            bool scroll = SetViewPosClamped(ViewPos + delta);
            if ((float)delta == 0)
                return false;
            return scroll;
        }
        /// <summary>
        /// When scrolling, returns the scaled-image coordinate under mousePos; when the image fits,
        /// returns mousePos unchanged.
        /// </summary>
        public double GetViewPosAtMouse(double mousePos)
        {
            double viewPosAtMouse;
            double viewSize = ViewPort - OtherScrollbarSize();
            if (ScaledImage > viewSize)
            {
                double offsetFromCenter = mousePos - viewSize * 0.5;
                viewPosAtMouse = ViewPos + offsetFromCenter;
            }
            else
            {
                viewPosAtMouse = mousePos;
            }
            return viewPosAtMouse;
        }
        /// <summary>
        /// Compute the scaled "image position" at the mouse location.
        /// </summary>
        public double GetImagePosAtMouse(double mousePos)
        {
            // Two models: when scrolling, ViewPos is the scaled-image coordinate at the visible
            // centre; otherwise it is the window position of the image centre. Scroll example:
            // span 800, ViewPos 1000, scale 2, mouse 600 gives (1000+200)/2 = 600. Fit example:
            // ScaledImage 400, ViewPos 400, scale 0.5, mouse 300 gives left edge 200 and
            // (300-200)/0.5 = 200.
            double imagePosAtMouse;
            double viewSize = ViewPort - OtherScrollbarSize();
            if (ScaledImage > viewSize)
            {
                double offsetFromCenter = mousePos - viewSize * 0.5;
                double viewPosAtMouse = ViewPos + offsetFromCenter;
                imagePosAtMouse = viewPosAtMouse / ImageScale;
            }
            else
            {
                double imagePos0 = ViewPos - ScaledImage * 0.5;
                imagePosAtMouse = (mousePos - imagePos0) / ImageScale;
            }
            return imagePosAtMouse;
        }
        /// <summary>
        /// Inverse of GetImagePosAtMouse: 600 maps back to 600 in the scroll example above, and 200
        /// maps back to 300 in the fit example.
        /// </summary>
        public double GetMousePosAtImage(double imagePos)
        {
            double mousePosAtImage;
            double imageScaled = imagePos * ImageScale;
            double viewSize = ViewPort - OtherScrollbarSize();
            if (ScaledImage > viewSize)
            {
                mousePosAtImage = imageScaled - ViewPos + viewSize * 0.5;
            }
            else
            {
                mousePosAtImage = imageScaled + ViewPos - ScaledImage * 0.5;
            }
            return mousePosAtImage;
        }
        public EnumZoomMode ViewPosMode
        {
            get { return viewPosMode; }
            set { viewPosMode = value; }
        }
        public bool OldMouseInsideImage
        {
            get { return oldMouseInsideImage; }
        }
        /// <summary>
        /// Records the anchor as the ViewPort/2 centre plus an offset scaled by zoom. It leaves
        /// ViewPosMode unchanged, so ApplyZoomMode uses whatever mode is already set.
        /// </summary>
        public void InitOffsetZoomMode(double offsetMousePos, double zoom)
        {
            double center = ViewPort * 0.5;
            double mousePos = center + offsetMousePos * zoom;
            viewPosModeMousePos = mousePos;
            oldImagePosAtMouse = GetImagePosAtMouse(mousePos);
            oldMouseInsideImage = InsideImage(oldImagePosAtMouse);
            oldImageInWindow = ImageInWindow;
        }
        /// <summary>
        /// Must run before the scale changes, because it samples the image point under the anchor
        /// using the current scale and position.
        /// </summary>
        public void InitZoomMode(double mousePos, EnumZoomMode mode)
        {
            viewPosMode = mode;
            // Not stores the mode but records nothing, so the previous anchor data stays in place.
            if (mode == EnumZoomMode.Not)
                return;
            // KeepCurrent anchors at the centre of the visible span and Stay at the full viewport
            // centre; other modes use the caller's mousePos.
            if (mode == EnumZoomMode.KeepCurrent)
                mousePos = GetCenter();
            else if (mode == EnumZoomMode.Stay)
                mousePos = ViewPort * 0.5;
            viewPosModeMousePos = mousePos;
            oldImagePosAtMouse = GetImagePosAtMouse(mousePos);
            oldMouseInsideImage = InsideImage(oldImagePosAtMouse);
            oldImageInWindow = ImageInWindow;
        }
        /// <summary>
        /// Runs after the scale has changed and returns what SetViewPosImageAtMouse reports, or
        /// false when no scroll is attempted.
        /// </summary>
        public bool ApplyZoomMode()
        {
            bool scroll = false;
            if (viewPosMode == EnumZoomMode.Not)
                return scroll;
            if (viewPosMode == EnumZoomMode.AtCursor ||
                viewPosMode == EnumZoomMode.AtCursorShift ||
                viewPosMode == EnumZoomMode.Stay)
            {
                scroll = SetViewPosImageAtMouse(oldImagePosAtMouse, viewPosModeMousePos);
                return scroll;
            }
            if (viewPosMode == EnumZoomMode.KeepCurrent)
            {
                // The centre is recomputed here, so the value of OtherScrollbarSize after the zoom
                // is used.
                double center = GetCenter();
                scroll = SetViewPosImageAtMouse(oldImagePosAtMouse, center);
                return scroll;
            }

            // If the anchor was on the image along both axes, as read from the paired core, the
            // recorded point is brought to the centre. Otherwise the point is pulled to the
            // nearest image edge and kept under the anchor. This needs OtherViewCore set and
            // initialised for the same zoom.
            if (viewPosMode == EnumZoomMode.ToCenter || viewPosMode == EnumZoomMode.ToCenterShift)
            {
                if (oldMouseInsideImage && OtherViewCore.OldMouseInsideImage)
                {
                    double center = GetCenter();
                    scroll = SetViewPosImageAtMouse(oldImagePosAtMouse, center);
                }
                else
                {
                    double imagePos = oldImagePosAtMouse;
                    ClampImagePos(ref imagePos);
                    scroll = SetViewPosImageAtMouse(imagePos, viewPosModeMousePos);
                }
                return scroll;
            }
            // PanoramaToCenter makes no scroll here and only breaks when a debugger is attached.
            if (viewPosMode == EnumZoomMode.PanoramaToCenter)
            {
                if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
            }
            return scroll;
        }
        /// <summary>
        /// Clamp image position to an image.
        /// </summary>
        public EnumClamped ClampImagePos(ref double imagePos)
        {
            EnumClamped clamped = EnumClamped.Not;
            if (imagePos < 0)
            {
                imagePos = 0;
                clamped = EnumClamped.Min;
            }
            if (imagePos > ImageSize)
            {
                imagePos = ImageSize;
                clamped = EnumClamped.Max;
            }
            return clamped;
        }
        /// <summary>
        /// Does an image position lie on the image?
        /// </summary>
        public bool InsideImage(double imagePos)
        {
            return imagePos >= 0 && imagePos <= ImageSize;
        }
        /// <summary>
        /// Does this image segment overlap the image?
        /// </summary>
        public bool OverlapsImage(double imagePos1, double imagePos2)
        {
            double min = Math.Min(imagePos1, imagePos2);
            double max = Math.Max(imagePos1, imagePos2);
            return max >= 0 && min <= ImageSize;
        }
        /// <summary>
        /// Locks this segment to rounded image pixel positions:
        /// restricts the left position to the farthest left pixel
        /// and the right positon to the farthest right pixel.
        /// </summary>
        public void RoundToImagePixel(ref double imagePos1, ref double imagePos2)
        {
            // Widens the segment outward in either order: 2.3 and 5.6 become 2 and 6, while 5.6
            // and 2.3 become 6 and 2. Equal inputs take the else branch, so 3.5 and 3.5 become 4
            // and 3.
            if (imagePos1 < imagePos2)
            {
                imagePos1 = Math.Floor(imagePos1);
                imagePos2 = Math.Ceiling(imagePos2);
            }
            else
            {
                imagePos2 = Math.Floor(imagePos2);
                imagePos1 = Math.Ceiling(imagePos1);
            }
        }
        /// <summary>
        /// Computes scale & translation to draw in this direction.
        /// </summary>
        public void ScaleTransGL(int rotateAngle, int invert, out double scale, out double trans)
        {
            // invert multiplies each translation term, so -1 mirrors the direction. Scroll example
            // with invert 1 and no other scrollbar: ScaledImage 2000 and ViewPos 1000 give trans
            // 0, with the image centred; ViewPos 1200 gives -200.
            double half;
            double otherScrollbarSize = OtherScrollbarSize();
            double viewSize = ViewPort - otherScrollbarSize;
            if (ScaledImage > viewSize)
            {// scroll
                half = ScaledImage * 0.5;
                double t1 = -otherScrollbarSize * 0.5 * invert;
                trans = (-ViewPos + half) * invert + t1;
            }
            else
            {// no scroll
                half = ViewPort * 0.5;
                trans = (ViewPos - half) * invert;
            }
            // After the modulo, only 90 and 270 switch the divisor to the paired core's viewport;
            // -90 stays -90 and is treated as unrotated.
            rotateAngle %= 360;
            if (rotateAngle == 90 || rotateAngle == 270)
                scale = ScaledImage / OtherViewCore.ViewPort;
            else
                scale = ScaledImage / ViewPort;
        }
        /// <summary>
        /// Recovers the scaled size and ViewPos from ScaleTransGL's output. It multiplies by invert
        /// again rather than dividing, so the round trip holds only for invert of 1 or -1. The
        /// scroll test uses the recovered size, not the current ScaledImage.
        /// </summary>
        public void ScaleTransGLInverse(int rotateAngle, int invert, double scale, double trans,
            out double myScaledImage, out double myViewPos)
        {
            rotateAngle %= 360;
            if (rotateAngle == 90 || rotateAngle == 270)
                myScaledImage = OtherViewCore.ViewPort * scale;
            else
                myScaledImage = ViewPort * scale;
            double half;

            double viewSize = ViewPort - OtherScrollbarSize();
            if (myScaledImage > viewSize)
            {// scroll
                half = myScaledImage * 0.5;
                double t1 = -OtherScrollbarSize() * 0.5 * invert;
                myViewPos = ((trans - t1) * invert - half) * -1;
            }
            else
            {// no scroll
                half = ViewPort * 0.5;
                myViewPos = trans * invert + half;
            }
        }
    }
}
