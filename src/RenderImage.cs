using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using System.Drawing.Imaging;

using Image = System.Drawing.Image;
using Point = System.Drawing.Point;

using SizeF = System.Drawing.SizeF;
using PointF = System.Drawing.PointF;
using Color = System.Drawing.Color;

using BitmapData = System.Drawing.Imaging.BitmapData;
using PixelFormat = System.Drawing.Imaging.PixelFormat;
using System.Drawing.Drawing2D;

namespace ModernView
{
    #region Auxiliary classes
    /// <summary>
    /// Per-image render state holding one property entry per animation frame.
    /// </summary>
    public class RenderImageState
    {
        public bool isReady = false;                    // used for canvas color render

        public int frameNr = 0;                         // frame number (index of frame list)
        public bool isPlaying = false;                  // true if animation is playing, used to control rendering
        public RenderImageProperty[] frameArray;

        public RenderImageProperty GetFrameProperty()
        {
            // A single-entry array is a still image: frame 0 is returned whatever frameNr says, so
            // a stale frame number cannot index past the end.
            return frameArray.Length == 1 ? frameArray[0] : frameArray[frameNr];
        }

        /// <summary>
        /// Same rule as above for an explicit frame number; with several frames, an out-of-range
        /// number throws.
        /// </summary>
        public RenderImageProperty GetFrameProperty(int frameNr)
        {
            return frameArray.Length == 1 ? frameArray[0] : frameArray[frameNr];
        }
    }

    public class RenderImageProperty
    {
        public FormWindowState currWindowState;
        /// <summary>
        /// Compared with the current state so a change of window state between render steps can be
        /// detected during animation.
        /// </summary>
        public FormWindowState lastWindowState;         // windows state for view in last render step - used for animation

        public bool isValid = false;

        public int rotateDegree = 0;
        public int exifRotationAngle = 0;

        /// <summary>
        /// Holds the zoom fit used to scale the image to the drawing surface.
        /// </summary>
        public ZoomFitEventArgs zoomFit;

        // Normalized position of image center (0.5/0.5) in respect to drawing surface.
        // Image drawing offset (DoPanMove)contains offsets of pan actions and offsets in zoomFit area.
        // No need to store offset as normalized value, since zoomFit scales image to surface dimensions
        public double normPosX;
        public double normPosY;
        public double normEdgePosX;
        public double normEdgePosY;

        public int origImageSizeX;
        public int origImageSizeY;
    }

    /// <summary>
    /// Texture tiling layout for one bitmap dimension, with parallel arrays indexed by tile,
    /// tileCount entries each.
    /// </summary>
    public class TileDim
    {
        public int bmpSize;

        public int pow2Size;
        public int pow2BaseSize;
        public int pow2BaseCount;
        public int pow2LastSize;
        /// <summary>
        /// False means the bitmap fits in a single texture and the arrays need not be used.
        /// </summary>
        public bool doTiling = false;
        public int tileCount;

        public int[] tileSize;
        public int[] switchBorder;
        public int[] offsetBorder;
        public double[] switchBorderNorm;
        public double[] offsetBorderNorm;

    }

    /// <summary>
    /// Staging buffer for texture data together with an index.
    /// </summary>
    public class TileBuffer
    {
        public int texBufInd;
        public Byte[] texBuf;
    }
    #endregion
}
