/*
 * Turns the loaded image into a grid of power-of-two texture tiles held as byte arrays, with one
 * TileBuffer per tile column and tile row. CreatePow2Bitmap reads pixels as 24- or 32-bit rows
 * from the WPF frame or the locked GDI+ bitmap, and works out for each axis how the size splits
 * into tiles, first with ComputeBitmapPow2Size and then with InitTiles. It then copies each row
 * into every tile that overlaps it, with the edge pixels mirrored into the padding. Neighbouring
 * tiles overlap by MinTileSize pixels, so one image row can land in two tile rows.
 * UnloadPow2Bitmap drops the tiles, and a single-frame source image is released once its tiles
 * exist.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace ModernView
{
    public class TexImg : ImageLoader
    {
        static readonly int TexMinSize = 16;                                // Tile "Ultra" Low: [TexMinSize    .. 128]
        public static readonly int MinTileSize = TexMinSize << 3;           // Tile "Normal"   : [128 == TexMinSize*8  .. 1024]
        static readonly int ThresholdTileSize = MinTileSize << 3;           // Tile "Large"    : [1024 < ThresholdSize  .. OpenGLBase.TexMaxSize], typically OpenGLBase.TexMaxSize
        /// <summary>
        /// Bytes per pixel in the tile buffers: 3 for Bgr24 WPF sources and 4 for everything else.
        /// CreatePow2Bitmap sets it.
        /// </summary>
        public int channels = 4;
        /// <summary>
        /// Tile layout along the width (u) and the height (v). Both are null until CreatePow2Bitmap
        /// runs and null again after UnloadPow2Bitmap.
        /// </summary>
        public TileDim uTile;
        public TileDim vTile;
        /// <summary>
        /// Indexed [u tile, v tile]; each buffer holds vSize rows of Pad4(uSize * channels) bytes.
        /// </summary>
        public TileBuffer[,] pow2TileBuffer;
        /// <summary>
        /// Total tile memory in KB, and an estimate in MB of that total plus four further mip
        /// levels.
        /// </summary>
        public uint kByteSizeTileBuffer;
        public uint mByteMipSizeTileBuffer;
        public TexImg prevTexImg;
        public TexImg nextTexImg;
        public long createPow2BitmapTime;
        public EnumImageLoad imageLoad;
        public RenderImageState renderImageState = new RenderImageState();

        public override string ToString()
        {
            return base.ToString() + " (" + kByteSizeTileBuffer.ToString("N0") + " KB)";
        }
        public bool HasPow2Bitmap { get { return pow2TileBuffer != null; } }
        public uint GetKbSizeTileBuffer { get { return kByteSizeTileBuffer; } }
        public string GetTilesInfo { get {
                // Gives a text such as 1*1024+1024 for one base tile plus a last tile, or just the
                // texture size when the axis is not tiled.
                string uName = uTile.pow2BaseCount == 0 ? uTile.pow2LastSize.ToString() : uTile.pow2BaseCount + "*" + uTile.pow2BaseSize + "+" + uTile.pow2LastSize;
                string vName = vTile.pow2BaseCount == 0 ? vTile.pow2LastSize.ToString() : vTile.pow2BaseCount + "*" + vTile.pow2BaseSize + "+" + vTile.pow2LastSize;
                return uName + ", " + vName;
            }
        }

        public TexImg(string name)
            : base(name)
        {
        }

        ~TexImg()
        {
            UnloadPow2Bitmap();
        }

        /// <summary>
        /// Chooses the texture length for one axis. Up to ThresholdTileSize, or when the size fills
        /// more than three quarters of the next power of two, a single texture of that power is
        /// used. Otherwise tiles of half that power are laid out in steps of the base minus
        /// MinTileSize, and the last tile gets the smallest power, from MinTileSize up, that holds
        /// the remainder. For 1500 with a maximum of at least 2048, 1500 - 1024 = 476 is not over
        /// 512, so the base is 1024, the step is 896, there is one base tile and the remainder is
        /// 604.
        /// </summary>
        void ComputeBitmapPow2Size(TileDim tileDim)
        {
            tileDim.pow2Size = 0;
            int i;
            // A size larger than one texture can hold is always tiled, using tiles of the maximum
            // texture size.
            if (tileDim.bmpSize > OpenGLBase.TexMaxSize)
            {
                tileDim.pow2BaseSize = OpenGLBase.TexMaxSize;
                tileDim.doTiling = true;
            }
            else
            {
                for (i = TexMinSize; i <= OpenGLBase.TexMaxSize; i *= 2)
                {
                    if (tileDim.bmpSize <= i)
                    {
                        if (i <= ThresholdTileSize || tileDim.bmpSize - (i >> 1) > (i >> 2))
                        {
                            tileDim.pow2LastSize = tileDim.pow2BaseSize = i;
                            tileDim.pow2BaseCount = 0;
                            tileDim.doTiling = false;   // Single Texture, no tiling
                        }
                        else
                        {
                            tileDim.pow2BaseSize = i >> 1;
                            tileDim.doTiling = true;    // Check minimal end-tile
                        }
                        break;
                    }
                }
            }
            if (tileDim.doTiling)
            {
                // Multiple Textures, use tiling       
                int min = TexImg.MinTileSize;
                int diff = tileDim.pow2BaseSize - min;
                tileDim.pow2BaseCount = tileDim.bmpSize / diff;             // Ensures a non-zero last texture size
                int last = tileDim.bmpSize % diff;
                // A size that is an exact multiple k of diff gets k - 1 base tiles and a last tile
                // of length diff.
                if (last == 0)
                {
                    tileDim.pow2BaseCount--;
                    tileDim.pow2LastSize = diff;
                }
                else
                {
                    // A remainder of 604 picks 1024 here, the first value of 128, 256, 512 and
                    // 1024 that is not below it.
                    for (i = min; i <= tileDim.pow2BaseSize; i *= 2)
                    {
                        if (last <= i)
                        {
                            tileDim.pow2LastSize = i;
                            break;
                        }
                    }
                }
            }
            // The covered length of the texture grid; in the 1500 example this is 1*1024 + 1024 =
            // 2048.
            tileDim.pow2Size = tileDim.pow2BaseCount * tileDim.pow2BaseSize + tileDim.pow2LastSize;
        }

        /// <summary>
        /// Builds the per-tile arrays for one axis. Tile i starts at i*diff and is tileSize[i]
        /// long, so consecutive tiles overlap by MinTileSize, and switchBorder lies half that
        /// overlap past each start. Both border arrays end with bmpSize and are also stored divided
        /// by bmpSize. For 1500 pixels with base 1024, the sizes are [1024, 1024], the offsets [0,
        /// 896, 1500] and the switches [0, 960, 1500].
        /// </summary>
        void InitTiles(TileDim tileDim)
        {
            int min = TexImg.MinTileSize;
            int diff = tileDim.pow2BaseSize - min;
            tileDim.tileCount = tileDim.pow2BaseCount + 1;
            tileDim.tileSize = new int[tileDim.tileCount];
            tileDim.offsetBorder = new int[tileDim.tileCount + 1];
            tileDim.switchBorder = new int[tileDim.tileCount + 1];
            tileDim.offsetBorderNorm = new double[tileDim.tileCount + 1];
            tileDim.switchBorderNorm = new double[tileDim.tileCount + 1];

            tileDim.offsetBorder[0] = 0;            
            tileDim.switchBorder[0] = 0;
            tileDim.tileSize[0] = tileDim.pow2BaseSize;
            int i;
            for (i = 1; i < tileDim.tileCount; i++)
            {
                tileDim.tileSize[i] = tileDim.pow2BaseSize;
                tileDim.offsetBorder[i] = i * diff;
                tileDim.switchBorder[i] = i * diff + (min / 2);
            }
            int last = tileDim.pow2BaseCount;
            tileDim.tileSize[last] = tileDim.pow2LastSize;
            tileDim.switchBorder[last] = Math.Min(tileDim.bmpSize, tileDim.switchBorder[last]);
            tileDim.offsetBorder[tileDim.tileCount] = tileDim.bmpSize;
            tileDim.switchBorder[tileDim.tileCount] = tileDim.bmpSize;
            for (i = 0; i <= tileDim.tileCount; i++)
            {
                tileDim.offsetBorderNorm[i] = (double)tileDim.offsetBorder[i] / (double)tileDim.bmpSize;
                tileDim.switchBorderNorm[i] = (double)tileDim.switchBorder[i] / (double)tileDim.bmpSize;
            }
        }

        /// <summary>
        /// Drops every tile buffer and both layouts, then forces two collections.
        /// </summary>
        public void UnloadPow2Bitmap()
        {
            if (HasPow2Bitmap)
            {
                for (int i = 0; i < uTile.tileCount; i++)
                {
                    for (int j = 0; j < vTile.tileCount; j++)
                    {
                        TileBuffer tileBuffer = pow2TileBuffer[i, j];
                        tileBuffer.texBuf = null;
                        tileBuffer = null;
                    }
                }
                pow2TileBuffer = null;
                uTile = null;
                vTile = null;
                GC.Collect();
                GC.Collect();
            }
        }

        /// <summary>
        /// Rounds a byte count up to a multiple of four, the row alignment of bitmaps; 1366 * 3 =
        /// 4098 becomes 4100.
        /// </summary>
        int Pad4(int yBytes)
        {
            int mod = yBytes % 4; // BITMAP pad 4
            return (mod == 0) ? yBytes : yBytes + (4 - mod);
        }

        /// <summary>
        /// Scales by the same factor on both axes and wraps the result in a new frame.
        /// </summary>
        BitmapSource ScaleDownBitmap(BitmapSource sourceWpf, double scale)
        {
            ScaleTransform scaleTransform = new ScaleTransform(scale, scale);
            TransformedBitmap transformedBitmap = new TransformedBitmap(sourceWpf, scaleTransform);
            return BitmapFrame.Create(transformedBitmap);
        }

        /// <summary>
        /// Builds the tiles only once; a second call returns at once until UnloadPow2Bitmap runs.
        /// The time taken goes to createPow2BitmapTime.
        /// </summary>
        public void CreatePow2Bitmap()
        {            
            if (HasPow2Bitmap)
                return; 
            stopWatch.Reset();
            stopWatch.Start();            

            // 1) --> Create a 32bpp BitmapData, to copy the pixel data into
            BitmapData data = null;
            BitmapSource frame = null;
            channels  = 4; // 32bpp 
            if (IsWpf)
            {                                
                BitmapSource source = (BitmapSource)CurrentImage;
                bool noColorProfile = true;
                // With the setting on and an embedded profile present, pixels are converted from
                // the first profile to a Bgra32 context. Any failure there falls back to the plain
                // format handling below.
                if (Properties.Settings.Default.UseEmbeddedColorProfile)
                {
                    try
                    {
                        // Must follow ICC profile!
                        BitmapFrame sourceImage = source as BitmapFrame;
                        if (sourceImage.ColorContexts != null)
                        {
                            noColorProfile = false;                            
                            ColorContext sourceContext = sourceImage.ColorContexts[0];
                            ColorConvertedBitmap colorBitmap = new ColorConvertedBitmap();
                            colorBitmap.BeginInit();
                            colorBitmap.SourceColorContext = sourceContext;
                            colorBitmap.Source = source;
                            colorBitmap.DestinationColorContext = new ColorContext(PixelFormats.Bgra32);
                            colorBitmap.EndInit();
                            frame = colorBitmap;
                        }
                    }
                    catch
                    {
                        noColorProfile = true;  // Data not available but ignore
                    }
                }
                // Bgr24 is copied as it is with 3 channels and 32-bit BGRA formats as they are
                // with 4, while any other format is converted to Bgra32.
                if (noColorProfile)
                {
                    if (source.Format == PixelFormats.Bgr24)
                    {
                        channels = 3;           // 24.bpp
                        frame = source;
                    }
                    else if (source.Format == PixelFormats.Pbgra32 || source.Format == PixelFormats.Bgra32)
                    {
                        frame = source;
                    }
                    else // convert
                    {
                        FormatConvertedBitmap convertedBitmap = new FormatConvertedBitmap();
                        convertedBitmap.BeginInit();
                        convertedBitmap.Source = source;
                        convertedBitmap.DestinationFormat = PixelFormats.Bgra32;
                        convertedBitmap.EndInit();                                    
                        frame = convertedBitmap;
                    }
                }
            }
            else
            {
                Bitmap bmp = (Bitmap)CurrentImage;
                Rectangle r = new Rectangle(0, 0, bmp.Width, bmp.Height);
                // GDI+ images are locked as 32-bit ARGB, so each row is width*4 bytes, already a
                // multiple of four, and the row copy below steps by that length.
                data = bmp.LockBits(r, ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }

            // 2) --> Compute all known tile(s)
            uTile = new TileDim();
            vTile = new TileDim();
            uTile.bmpSize = CurrentSize.Width;
            vTile.bmpSize = CurrentSize.Height;
            // The axes are laid out independently, and the tile grid is uTile.tileCount by
            // vTile.tileCount.
            ComputeBitmapPow2Size(uTile);
            ComputeBitmapPow2Size(vTile);
            InitTiles(uTile);
            InitTiles(vTile);

            // This first pass only sums the tile sizes, to estimate mip memory before anything is
            // allocated.
            kByteSizeTileBuffer = 0;
            for (int i = 0; i < uTile.tileCount; i++)
            {
                int uSize = uTile.tileSize[i];
                for (int j = 0; j < vTile.tileCount; j++)
                {
                    int vSize = vTile.tileSize[j];
                    kByteSizeTileBuffer += (uint)(vSize * Pad4(uSize * channels)); // In bytes
                }
            }
            kByteSizeTileBuffer /= 1024;  // In kBytes
            // Each mip level is a quarter of the one above it. For 4096 KB this gives 4 + 1 + 0 +
            // 0 + 0 = 5 MB, because the integer divisions drop the small levels.
            uint m1 = kByteSizeTileBuffer / 1024;
            uint m2 = m1 / 4;
            uint m3 = m2 / 4;
            uint m4 = m3 / 4;
            uint m5 = m4 / 4;
            mByteMipSizeTileBuffer = m1 + m2 + m3 + m4 + m5;  // In MBytes

            // 3) --> Go through the bitmap, line-by-line, placing the bitmap data into the texture buffers
            kByteSizeTileBuffer = 0; // In bytes
            // The second pass allocates each buffer and arrives at the same total again.
            pow2TileBuffer = new TileBuffer[uTile.tileCount, vTile.tileCount]; // [i,j]
            for (int i = 0; i < uTile.tileCount; i++)
            {
                int uSize = uTile.tileSize[i];
                for (int j = 0; j < vTile.tileCount; j++)
                {
                    TileBuffer tileBuffer = new TileBuffer();
                    int vSize = vTile.tileSize[j];
                    uint texSize = (uint)(vSize * Pad4(uSize * channels));
                    tileBuffer.texBuf = new byte[texSize];
                    kByteSizeTileBuffer += texSize;
                    pow2TileBuffer[i, j] = tileBuffer; // [i,j]
                }
            }
            kByteSizeTileBuffer /= 1024;  // In kBytes
            // Rows are staged in MinTileSize buffers, each wide enough for a whole padded texture
            // row.
            int maxImageLine = Pad4(uTile.pow2Size * channels);
            List<byte[]> multiBmpLines = new List<byte[]>(MinTileSize);
            // The last MinTileSize image rows each get their own buffer: row Height-1 goes in
            // index 0, row Height-2 in index 1 and so on, while all earlier rows share the last
            // buffer. Rows past the image bottom reuse these buffers in order, so as far as the
            // image has rows they repeat the bottom rows mirrored.
            for (int i = 0; i < MinTileSize; i++)
            {
                multiBmpLines.Add(new byte[maxImageLine]);
            }
            byte[] bmpLine = null;

            int bmpLineLength = CurrentSize.Width * channels; // e.g. 24 bit=3 bytes or 32 bit=4 bytes OK
            int bmpLineLengthPad4 = Pad4(bmpLineLength);
            int maxTileJ = vTile.tileCount;

            // Remark: TexMinSize[Height] has been added to loop-end due to robustness!
            int maxImageJ = Math.Min(CurrentSize.Height + MinTileSize, vTile.pow2Size); // Plus one full tile size!                                        

            int tileJ1 = 0;
            int tileJ2 = 1;
            bool switch32bpp = (channels == 4 && bmpLineLength > 4);  // RGBA data (32bpp), mirror the last pixels into the padding region
            bool switch24bpp = (channels == 3 && bmpLineLength > 3);  //  RGB data (24bpp), mirror the last pixels into the padding region
            // Mirroring stops MinTileSize pixels past the end of the row or at the full texture
            // row, whichever comes first.
            int maxImageLinePad4 = Math.Min(maxImageLine, bmpLineLength + TexImg.MinTileSize * channels);            
            for (int j = 0; j < maxImageJ; j++)
            {
                if (j < CurrentSize.Height)
                {
                    // With Height 1000, row 999 uses buffer 0 and row 872 uses buffer 127.
                    int i = Math.Min(MinTileSize, CurrentSize.Height - j);
                    bmpLine = multiBmpLines[i - 1];
                    try
                    {
                        // 1) --> Copy a padded line to memory, even if this goes beyond texImg.bmpSizePow2 that is copied from the previous line                       
                        if (IsWpf)
                        {
                            Int32Rect rect = new Int32Rect(0, j, CurrentSize.Width, 1);
                            frame.CopyPixels(rect, bmpLine, bmpLineLengthPad4, 0);
                        }
                        else
                        {
                            // Each row is read at j times the padded row length from Scan0, which
                            // equals the stride of the locked 32bpp data.
                            IntPtr ptr = data.Scan0 + j * bmpLineLengthPad4;                            
                            System.Runtime.InteropServices.Marshal.Copy(ptr, bmpLine, 0, bmpLineLengthPad4); // 3/4 bytes per pixel, line by line
                        }
                    }
                    catch (Exception)
                    {
                        if (!IsWpf)
                        {
                            Bitmap bmp = (Bitmap)CurrentImage;
                            bmp.UnlockBits(data);
                        }                        
                        throw; // Re-throw i.e. let UI-caller handle
                    }

                    // 2) --> Mirror the last pixels of the line into the padding region
                    if (switch32bpp)
                    {
                        // k1 walks back from the line end while k2 walks forward, so the padding
                        // mirrors the edge pixels. On a line narrower than the padding, k1 stops
                        // at the first pixel, which then repeats.
                        for (int k1 = bmpLineLength, k2 = bmpLineLength; k2 < maxImageLinePad4; )
                        {
                            bmpLine[k2++] = bmpLine[k1 - 4];
                            bmpLine[k2++] = bmpLine[k1 - 3];
                            bmpLine[k2++] = bmpLine[k1 - 2];
                            bmpLine[k2++] = bmpLine[k1 - 1];
                            k1 = Math.Max(k1 - 4, 4);
                        }
                    }
                    else if (switch24bpp)
                    {
                        for (int k1 = bmpLineLength, k2 = bmpLineLength; k2 < maxImageLinePad4; )
                        {
                            bmpLine[k2++] = bmpLine[k1 - 3];
                            bmpLine[k2++] = bmpLine[k1 - 2];
                            bmpLine[k2++] = bmpLine[k1 - 1];
                            k1 = Math.Max(k1 - 3, 3);
                        }
                    }
                }
                else
                {
                    // Since ScaleBitmap() may throw away lines, there are at most TexMinSize[Height] around, so lets just copy overflow pixels
                    int i = j - CurrentSize.Height;
                    bmpLine = multiBmpLines[i];
                }

                // Copy line data to all involved pow2TileBuffer[i,j] -- Byte-by-byte in order to avoid re-padding!
                // bmpLin.Length is always "texImg.bmpSizePow2 padded by 4" while pow2TileBuffer[i,j] depends on bmpSizePow2
                bool doSwitchTile1 = tileJ1 < maxTileJ;
                bool doJTile1 = false;
                if (doSwitchTile1)
                {
                    int jBorder1 = vTile.offsetBorder[tileJ1];
                    if (j >= vTile.offsetBorder[tileJ1])
                    {
                        int jTileEnd1 = jBorder1 + vTile.tileSize[tileJ1] - 1;
                        if (j == jTileEnd1)
                            doJTile1 = true;  // Last Y-line
                    }
                    else
                        doSwitchTile1 = false;  // Out of range
                }

                bool doSwitchTile2 = tileJ2 < maxTileJ;
                bool doJTile2      = false;                
                if (doSwitchTile2)
                {
                    int jBorder2 = vTile.offsetBorder[tileJ2];
                    if (j >= jBorder2)
                    {
                        int jTileEnd2 = jBorder2 + vTile.tileSize[tileJ2] - 1;
                        if (j == jTileEnd2)
                            doJTile2 = true;   // Last Y-line
                    }
                    else
                        doSwitchTile2 = false; // Out of range
                }

                int xBytes = 0;
                TileBuffer tileBuffer;
                for (int i = 0; i < uTile.tileCount; i++)
                {
                    // The source byte offset and length of tile column i within the row. With 4
                    // channels and offsets 0 and 896, tile 1 reads 4096 bytes starting at byte
                    // 3584.
                    int uOffset = Pad4(uTile.offsetBorder[i] * channels);
                    int uSize   = Pad4(uTile.tileSize[i] * channels);  // Padding won't affect the mip-map sizes
                    if (doSwitchTile1)
                    {                        
                        tileBuffer = pow2TileBuffer[i, tileJ1];
                        // texBufInd is the write position in each buffer, so rows are appended
                        // from top to bottom.
                        Array.Copy(bmpLine, uOffset, tileBuffer.texBuf, tileBuffer.texBufInd, uSize);
                        tileBuffer.texBufInd += uSize;
                    }
                    if (doSwitchTile2)
                    {                        
                        tileBuffer = pow2TileBuffer[i, tileJ2];
                        Array.Copy(bmpLine, uOffset, tileBuffer.texBuf, tileBuffer.texBufInd, uSize);
                        tileBuffer.texBufInd += uSize;
                    }
                    xBytes += uOffset; // Overall padded memory offset
                }
                // After its last row, a counter jumps by two, to the next tile of the same parity.
                if (doJTile1)
                {
                    doJTile1 = false;
                    tileJ1 += 2;
                }
                if (doJTile2)
                {
                    doJTile2 = false;
                    tileJ2 += 2;
                }
            }

            // 4) --> Unlock the bitmap data, we're done!    
            if (!IsWpf)
            {
                // Unlocks only the GDI+ bitmap; WPF sources were never locked.
                Bitmap bmp = (Bitmap)CurrentImage;
                bmp.UnlockBits(data);
            }

            stopWatch.Stop();
            createPow2BitmapTime = stopWatch.ElapsedMilliseconds;

            // The tiles now hold every pixel of a single-frame image, so the decoded source is
            // released; multi-frame images keep their source for frame stepping.
            if (IsSingleFrame)
                ReleaseImage();
        }        
    }
}
