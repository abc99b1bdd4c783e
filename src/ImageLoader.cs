/*
 * Loads one image, from a file or an embedded resource, and keeps it ready for display and frame
 * stepping. Files ending in .gif, .tif or .tiff are decoded through GDI+ as a Bitmap, .ico files
 * through Icon, and every other extension through a WPF BitmapFrame; resource images come from the
 * assembly's resource manager. A decode, file or size failure replaces the image with the
 * UnrecognizedFile resource and stores a message in LoadError, instead of leaving no image. A
 * caller constructs with a path, calls LoadFromFile or LoadFromResource, and may then step frames.
 * Each load through LoadInternal or ResetError starts with Reset, which clears all state and
 * restarts the stopwatch that later yields DecodeTime.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using System.IO;
using System.Diagnostics;


namespace ModernView
{
    public class ImageLoader
    {        
        /// <summary>
        /// Metadata reader, replaced by a fresh instance on every Reset and filled at the end of a
        /// successful load from a file.
        /// </summary>
        public ReadMetaData exifInfo;
        /// <summary>
        /// Size and last write time of the loaded file, read after decoding; both keep their
        /// default values for resources and failed loads.
        /// </summary>
        public long fileLength;
        public DateTime fileDateTime;

        /// <summary>
        /// Shared with TexImg: Reset restarts it, and the reading taken when it stops becomes
        /// DecodeTime here or the tile build time in the subclass.
        /// </summary>
        protected Stopwatch stopWatch; 
        /// <summary>
        /// imgBmp holds GDI+, icon and resource images, and frameWpf holds WPF images; CurrentImage
        /// returns whichever one IsWpf selects.
        /// </summary>
        Bitmap imgBmp;
        BitmapFrame frameWpf;
        /// <summary>
        /// Kept open for frameWpf, which is created with BitmapCacheOption.None and so reads its
        /// pixels from this stream on demand; ReleaseImage disposes it.
        /// </summary>
        FileStream streamWpf;
        /// <summary>
        /// realName is the resource key used when loading a resource, and loadFullName is the path
        /// that is opened and shown; ResetError switches realName to the fallback key but keeps
        /// loadFullName.
        /// </summary>
        string realName = String.Empty; 
        string loadFullName = String.Empty;        
        EnumImageSource imgSource;
        string loadError;
        DateTime accessTime;
        long decodeTime;
        /// <summary>
        /// frameCount sums the frames over all GDI+ frame dimensions, and frameNumber is the
        /// position in that total, while curFrameDimListIndex and curFrameIndex locate it inside
        /// one dimension. With dimensions of 3 and 2 frames, frameNumber 3 is dimension 1, index 0.
        /// </summary>
        int frameCount;
        int frameNumber;
        bool sameFrameSize;
        bool isAnimated;        
        Size curFrameSize;
        int curFrameDimListIndex;
        FrameDimension curFrameDim;
        int curFrameIndex;

        public static readonly string ResourceUnrecognizedFile = "UnrecognizedFile";
        public static readonly string ResourceModernViewIntro = "ModernViewIntro";
        public static readonly string DefaultErrorMessage = "Image loading has failed.";        
        /// <summary>
        /// Limits for the size check in LoadInternal; each keeps a margin of whole minimum tiles
        /// below a power of two.
        /// </summary>
        static readonly int MaxMaxImgSize = (1 << 15) - (TexImg.MinTileSize << 2);      // 32768-(128*4)
        static readonly int MaxMinImgSize = (1 << 13) - TexImg.MinTileSize;              // 8192-(128*1)
        static readonly int MaxSquareImgSize = (1 << 14) - (TexImg.MinTileSize << 1);    // 16384-(128*2)               

        /// <summary>
        /// Supplies the UnrecognizedFile fallback and any other bitmap that is looked up by name
        /// from this assembly.
        /// </summary>
        static System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("ModernView.Properties.Resources", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Only records the name; nothing is decoded until LoadFromFile or LoadFromResource runs.
        /// The stopwatch has to exist before Reset, which restarts it.
        /// </summary>
        public ImageLoader(string name)
        {
            stopWatch = new Stopwatch();
            Reset(name, name, EnumImageSource.Unknown);
        }

        /// <summary>
        /// Finalizer frees the decoded bitmap and the file stream if the owner never called
        /// ReleaseImage.
        /// </summary>
        ~ImageLoader()
        {
            ReleaseImage();
        }

        public override string ToString()
        {
            return System.IO.Path.GetFileName(loadFullName);
        }

        public string LoadFullName { get { return loadFullName; } }
        public string LoadError { get { return loadError; } }
        public long DecodeTime { get { return decodeTime; } }
        public bool IsWpf { get { return imgSource == EnumImageSource.WpfFile; } }
        public bool HasImage { get {  return imgBmp != null || frameWpf != null; } }
        /// <summary>
        /// Callers cast to BitmapFrame when IsWpf is true and to Bitmap otherwise.
        /// </summary>
        public object CurrentImage { get { return IsWpf ? (object)frameWpf : (object)imgBmp; } }
        public Size CurrentSize { get { return curFrameSize; } }
        public bool IsSingleFrame { get { return frameCount <= 1; } }        
        public bool IsAnimated { get { return isAnimated; } }
        /// <summary>
        /// A multi-frame image that is not animated, such as a TIFF or a file whose frames differ
        /// in size, is stepped through rather than played.
        /// </summary>
        public bool IsMultiFrame { get { return !IsSingleFrame && !IsAnimated; } }
        public bool IsFromResource { get { return imgSource == EnumImageSource.Resource; } }
        public int FrameCount { get { return frameCount; } }
        public int FrameNumber { get { return frameNumber; } }
        public bool IsLastFrame { get { return frameNumber == frameCount - 1; } }
        public bool IsFirstFrame { get { return frameNumber == 0 && curFrameIndex == 0; } }
        public DateTime AccessTime { get { return accessTime; } }

        public void RefreshAccessTime()
        {
            accessTime = DateTime.Now;
        }

        /// <summary>
        /// Disposes the GDI+ bitmap and the WPF stream, drops the WPF frame and forces a collection
        /// so the large pixel buffers are reclaimed at once. When neither an image nor a stream is
        /// held it does nothing, so repeated calls have no further effect.
        /// </summary>
        public void ReleaseImage()
        {
            if (HasImage || streamWpf != null)
            {
                if (imgBmp != null)
                    imgBmp.Dispose();
                if (streamWpf != null)
                    streamWpf.Dispose();
                streamWpf = null;
                frameWpf = null;
                imgBmp = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Disposes only a GDI+ bitmap loaded from a file; resource bitmaps and WPF frames are left
        /// alone, and the fields keep their references, so HasImage stays true afterwards.
        /// </summary>
        public void CloseImage()
        {
            if (HasImage && !IsFromResource && imgBmp != null)
                imgBmp.Dispose();
        }

        /// <summary>
        /// Sets only the message and the path; the image and the frame state are not touched.
        /// </summary>
        public void SetError(string error, string loadFullName)
        {
            loadError = error;
            this.loadFullName = loadFullName;
        }        

        /// <summary>
        /// Returns the object to its just-constructed state for a new source: the old image is
        /// released first, every frame counter and the metadata are cleared, and the stopwatch
        /// restarts so the decode that follows is timed from here.
        /// </summary>
        void Reset(string loadFullName, string realName, EnumImageSource imgSource)
        {
            ReleaseImage();
            this.loadFullName = loadFullName;
            this.realName = realName;
            this.imgSource = imgSource;
            loadError = null;
            decodeTime = 0;
            accessTime = new DateTime();
            frameCount = 0;
            frameNumber = 0;
            sameFrameSize = true;
            isAnimated = false;
            curFrameSize = new Size();
            curFrameDimListIndex = 0;
            curFrameDim = null;
            curFrameIndex = 0;

            exifInfo = new ReadMetaData();
            fileLength = 0;
            fileDateTime = new DateTime();
            stopWatch.Reset();
            stopWatch.Start();
        }

        /// <summary>
        /// Replaces whatever failed with the UnrecognizedFile resource. Reset clears loadError, so
        /// the message is stored after it. loadFullName is kept, so ToString and LoadFullName still
        /// name the file that failed. The source becomes Resource, which makes a later LoadFromFile
        /// restore this image instead of retrying the file.
        /// </summary>
        void ResetError(string error)
        {
            Reset(loadFullName, ResourceUnrecognizedFile, EnumImageSource.Resource);
            loadError = error;
            imgBmp = resourceManager.GetObject(realName) as Bitmap;            
            InitFrameProperties();

            accessTime = DateTime.Now;
            stopWatch.Stop();
            decodeTime = stopWatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Loads the bitmap named by realName, which for a loader built with a name is that same
        /// name.
        /// </summary>
        public void LoadFromResource()
        {
            imgSource = EnumImageSource.Resource;
            LoadInternal(); // Will never fail 
        }
        
        /// <summary>
        /// A loader already set to Resource, by LoadFromResource or by an earlier failure, never
        /// opens the file here. Without an error it reloads the resource; with an error it rebuilds
        /// the error image only if that image was released.
        /// </summary>
        public void LoadFromFile()
        {
            if (imgSource == EnumImageSource.Resource)
            {
                if (loadError != null)
                {
                    if (!HasImage)
                        ResetError(loadError);
                }
                else
                    LoadInternal(); // Will never fail
                return;
            }
            
            // Check the file extension to asses the smartest way to load an image.             
            imgSource = EnumImageSource.Unknown;
            // The extension picks the decoder. GIF and TIFF go through GDI+, the only path here
            // that counts and steps frames. Icons go through Icon, and all other extensions go
            // through WPF.
            string extension = Path.GetExtension(loadFullName);
            if (extension.Equals(".gif", StringComparison.OrdinalIgnoreCase) || 
                extension.Equals(".tif", StringComparison.OrdinalIgnoreCase) || 
                extension.Equals(".tiff", StringComparison.OrdinalIgnoreCase))
                imgSource = EnumImageSource.BmpFile;
            else if (extension.Equals(".ico", StringComparison.OrdinalIgnoreCase))
                imgSource = EnumImageSource.Icon;
            else                
                imgSource = EnumImageSource.WpfFile;

            LoadInternal(); 
        }        
            
        /// <summary>
        /// Decodes according to imgSource, reads the file size and date, checks the frame size
        /// against the limits, selects the first frame and reads metadata, then stops the
        /// stopwatch. A failure at any step returns through ResetError.
        /// </summary>
        void LoadInternal()
        {
            Reset(loadFullName, realName, imgSource);
           
            BitmapCreateOptions bitmapCreateOptions; 
            try
            {
                // With the setting off, WPF ignores an embedded color profile while decoding.
                bitmapCreateOptions = Properties.Settings.Default.UseEmbeddedColorProfile ? BitmapCreateOptions.None : BitmapCreateOptions.IgnoreColorProfile;
                switch (imgSource)
                {                    
                    case EnumImageSource.Icon:
                        // Bitmap equiv of GDI ExtractIconEx, use max available size
                        using (Icon icon = new Icon(loadFullName, 256, 256))
                            imgBmp = icon.ToBitmap();
                        break;

                    case EnumImageSource.WpfFile:
                        // FileShare.Read lets other readers open the file while this stream stays
                        // open for the frame.
                        streamWpf = File.Open(loadFullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                        frameWpf = BitmapFrame.Create(streamWpf, bitmapCreateOptions, BitmapCacheOption.None);  
                        break;

                    case EnumImageSource.BmpFile:
                        // Image.FromFile keeps the file open until the bitmap is disposed.
                        imgBmp = Image.FromFile(loadFullName) as Bitmap;
                        break;
                        
                    case EnumImageSource.Resource:
                        // Return resource images                        
                        imgBmp = resourceManager.GetObject(realName) as Bitmap; 
                        break;

                    default:
                        // For an Unknown source nothing is loaded and no error is set.
                        Debugger.Break();
                        return;
                }
            }
            catch (Exception e)
            {
                // The message is chosen by cause: a missing file is checked first, then the WPF
                // exception text is used, and otherwise the generic GDI+ message.
                if (!IsFromResource && !File.Exists(loadFullName))
                    ResetError("File has been (re)moved or renamed.");
                else if (IsWpf) // WpfFile
                    ResetError(e.Message); // Typically broken/corrupted JPEG
                else            // GDI
                    ResetError(DefaultErrorMessage);
            
                return;
            }
                        
            try
            {
                if (!IsFromResource && File.Exists(loadFullName))
                {
                    FileInfo fileInfo = new FileInfo(loadFullName);
                    fileLength = fileInfo.Length;
                    fileDateTime = fileInfo.LastWriteTime;
                }
            }
            catch (Exception e)
            {
                ResetError(e.Message);    
                return;
            }
            
            InitFrameProperties();
            // Only frames with a side of at least MaxSquareImgSize get the finer check. At 20000 x
            // 9000, maxDim is under MaxMaxImgSize and minDim reaches MaxMinImgSize, but the area
            // of 180,000,000 is not above 200,000,000, so the image loads; 25000 x 9000 gives
            // 225,000,000 and is rejected.
            if (curFrameSize.Height >= MaxSquareImgSize || curFrameSize.Width >= MaxSquareImgSize)
            {
                // Do *NOT* change MaxSquareImgSize with checks below
                int maxDim = Math.Max(curFrameSize.Height, curFrameSize.Width);
                int minDim = Math.Min(curFrameSize.Height, curFrameSize.Width);
                // Computed as long because the product of two sides near these limits exceeds the
                // int range.
                long area  = (long)maxDim * minDim;                    
                if (maxDim >= MaxMaxImgSize || (minDim >= MaxMinImgSize && area > 200000000))
                {
                    ResetError("Image size [" + curFrameSize.Width + " x " + curFrameSize.Height + "] is too large.");
                    return;
                }
            }
            
            // Selects frame 0 again, because InitFrameProperties leaves the last scanned frame
            // active; single-frame images return at once.
            SetFirstFrame();
            // Metadata is skipped for resource images, including the error image.
            if (!IsFromResource && exifInfo != null)
            {
                if (IsWpf)
                    exifInfo.InitViaWpf(loadFullName, frameWpf, EnumSortMetaData.All);  // Don't check EXIF/IPTC encoding
                else
                    exifInfo.ReadViaBmp(loadFullName, imgBmp, EnumSortMetaData.All);    // Handles GDI and Icon, don't check EXIF/IPTC encoding
            }            
           
            accessTime = DateTime.Now;
            stopWatch.Stop();
            decodeTime = stopWatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Returns true only when an error-free file that still exists has a UTC write time later
        /// than the argument, so callers pass a UTC time. Resources, failed loads, missing files
        /// and exceptions all give false.
        /// </summary>
        public bool FileHasChanged(DateTime compareAgainstDate)
        {
            try
            {
                if (!IsFromResource && loadError == null && File.Exists(loadFullName))
                {
                    FileInfo fileInfo = new FileInfo(loadFullName);
                    return fileInfo.LastWriteTimeUtc > compareAgainstDate;   // LastWriteTime can be off by hours
                }
            }
            catch
            {
                return false; 
            }

            return false; // File doesn't exist
        }

        /// <summary>
        /// Fills frameCount, curFrameSize, sameFrameSize and isAnimated. WPF and resource images
        /// count as one frame and only their pixel size is read, while GDI+ images are scanned
        /// frame by frame across every frame dimension. curFrameSize is expected to be empty on
        /// entry, as Reset leaves it, because the first non-empty frame size sets it.
        /// </summary>
        void InitFrameProperties()
        {
            // NOTE: A bitmap does not HAVE to have frames!
            frameCount = 0;
            sameFrameSize = true;
            isAnimated = false;
            if (IsWpf)
            {
                curFrameSize = new Size(frameWpf.PixelWidth, frameWpf.PixelHeight);                
            }
            else if (IsFromResource)
            {
                curFrameSize = new Size(imgBmp.Width, imgBmp.Height);
            }
            else
            {                
                // Stays true until some frame selects cleanly, so only a failure before any good
                // frame turns the load into an error; later bad frames are skipped and still
                // counted in frameCount.
                bool imageIsCorrupted = true;
                for (int j = 0; j < imgBmp.FrameDimensionsList.Length; j++)
                {  
                   FrameDimension frameDim = new FrameDimension(imgBmp.FrameDimensionsList[j]);
                   int frameCnt = imgBmp.GetFrameCount(frameDim);
                   frameCount += frameCnt;
                   for (int i = 0; i < frameCnt; i++)
                   {
                       try
                       {
                           imgBmp.SelectActiveFrame(frameDim, i);
                       }
                       catch (Exception)
                       {
                           // First frame corrupt?
                           if (imageIsCorrupted)
                           {
                               ResetError("Image frame is corrupted.");
                               return;
                           }
                           continue;    
                       }

                       imageIsCorrupted = false;

                       if (curFrameSize.IsEmpty)
                       {
                           // ---------------------------------------------------------------------
                           // https://learn.microsoft.com/en-us/dotnet/api/system.drawing.size.isempty?view=dotnet-plat-ext-8.0
                           // A Size is empty when width is 0 or height is 0. The value of Empty is an instance of Size whose width and height are both 0 = {Width=0, Height=0}.
                           // https://learn.microsoft.com/en-us/dotnet/api/system.drawing.graphicsunit?view=dotnet-plat-ext-8.0
                           // https://stackoverflow.com/questions/43065538/c-sharp-graphics-unit-pixel-returning-a-value-equal-to-0
                           // ---------------------------------------------------------------------
                           if (!imgBmp.Size.IsEmpty)
                               curFrameSize = imgBmp.Size; // Can be empty for GIF images.
                       }
                       
                       // Any frame whose size differs from the first known size clears
                       // sameFrameSize, which rules out animation.
                       if (!curFrameSize.IsEmpty && !imgBmp.Size.IsEmpty)
                       {
                           if (curFrameSize.Height != imgBmp.Height || curFrameSize.Width != imgBmp.Width)
                              sameFrameSize = false;
                       }
                   }
                }
               // Frame sizes of last image can be zero when image is corrupt. Those frame sizes are transferred to next image by itself or user.
               if (!curFrameSize.IsEmpty)
                   isAnimated = sameFrameSize && !IsSingleFrame && imgBmp.RawFormat.Guid != ImageFormat.Tiff.Guid; // GIF == TIF!!!
            }
        }

        /// <summary>
        /// Moves to frame 0 of the first frame dimension and takes that frame's size. It has no
        /// effect on single-frame images, which includes all WPF images.
        /// </summary>
        public void SetFirstFrame()
        {
            if (!AssertImageLoaded())
                return;
            if (IsSingleFrame)
                return;

            frameNumber = 0;
            curFrameDimListIndex = 0;
            curFrameDim = new FrameDimension(imgBmp.FrameDimensionsList[curFrameDimListIndex]);
            curFrameIndex = 0;
            imgBmp.SelectActiveFrame(curFrameDim, curFrameIndex);
            curFrameSize = imgBmp.Size;
        }

        /// <summary>
        /// Points at the last frame of the last dimension. If selecting it throws, SetPreviousFrame
        /// steps back from this position to an earlier frame that selects.
        /// </summary>
        public void SetLastFrame()
        {
            if (!AssertImageLoaded())
                return;
            if (IsSingleFrame)
                return;

            frameNumber = frameCount - 1;
            curFrameDimListIndex = imgBmp.FrameDimensionsList.Length - 1;
            curFrameDim = new FrameDimension(imgBmp.FrameDimensionsList[curFrameDimListIndex]);
            curFrameIndex = imgBmp.GetFrameCount(curFrameDim) - 1;
            try
            {
                imgBmp.SelectActiveFrame(curFrameDim, curFrameIndex);
            }
            catch
            {
                // Possible corrupt frame, has been checked during the InitFrameProperties-phase, though..
                SetPreviousFrame(); // Get the last working frame                    
                return;
            }

            curFrameSize = imgBmp.Size;
        }

        /// <summary>
        /// Reaches a frame by starting at frame 0 and stepping forward. The loop also stops when
        /// stepping wraps back to 0, so a number that is negative or at least frameCount ends at
        /// frame 0 after one full pass. Each step restarts the stopwatch, so DecodeTime covers only
        /// the last step.
        /// </summary>
        public void SetFrameNr(int frameNr)
        {            
            if (!AssertImageLoaded())
                return;
            if (IsSingleFrame)
                return;

            if (frameNumber != frameNr)
            {
                SetFirstFrame(); // Warp to first frame
                if (frameNumber == frameNr)
                    return;
                do
                {
                    SetNextFrame();
                }
                while (frameNumber != frameNr && frameNumber != 0); // Handle circular warp
            }
        }

        /// <summary>
        /// Advances one frame and wraps from the last frame to the first. When curFrameIndex runs
        /// past the frame count of the current dimension, the next dimension is entered at index 0.
        /// </summary>
        public void SetNextFrame()
        {            
            if (!AssertImageLoaded())
                return;
            if (IsSingleFrame) // Check via internal property
                return;

            stopWatch.Reset();
            stopWatch.Start();
            
            if (frameNumber >= frameCount - 1)
            {
                SetFirstFrame(); // Warp to first frame
            }
            else 
            {
                frameNumber++; 
                curFrameIndex++;
                if (curFrameIndex >= imgBmp.GetFrameCount(curFrameDim))
                {
                    curFrameDimListIndex++;
                    curFrameDim = new FrameDimension(imgBmp.FrameDimensionsList[curFrameDimListIndex]);
                    curFrameIndex = 0;
                }
                
                // frameNumber has already moved on when a frame throws, so the recursive call
                // skips that frame and the numbering stays in step with frameCount.
                try
                {
                    imgBmp.SelectActiveFrame(curFrameDim, curFrameIndex);
                }
                catch
                {
                    // Possible corrupt frame, has been checked during the InitFrameProperties-phase, though..
                    SetNextFrame(); // Get the next working frame  
                    return;
                }

                curFrameSize = imgBmp.Size;
            }

            stopWatch.Stop();
            decodeTime = stopWatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Steps back one frame, moving to the last index of the previous dimension when
        /// curFrameIndex drops below zero, and wraps from frame 0 to the last frame.
        /// </summary>
        public void SetPreviousFrame()
        {
            
            if (!AssertImageLoaded())
                return;
            if (IsSingleFrame) // Check via internal property
                return;

            stopWatch.Reset();
            stopWatch.Start();

            if (frameNumber <= 0)
            {
                SetLastFrame(); // Warp to the last frame
            }            
            else 
            {   
                frameNumber--; 
                curFrameIndex--;
                if (curFrameIndex < 0)
                {
                    curFrameDimListIndex--;
                    curFrameDim = new FrameDimension(imgBmp.FrameDimensionsList[curFrameDimListIndex]);
                    curFrameIndex = imgBmp.GetFrameCount(curFrameDim) - 1;
                }
                
                try
                {
                   imgBmp.SelectActiveFrame(curFrameDim, curFrameIndex);
                }
                catch
                {
                    // Possible corrupt frame, has been checked during the InitFrameProperties-phase, though..
                    SetPreviousFrame(); // Get the last working frame  
                    return;
                }

                curFrameSize = imgBmp.Size;
            }

            stopWatch.Stop();
            decodeTime = stopWatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Returns the delay of the active frame in milliseconds. It returns 0 when there is no
        /// image, only one frame, no delay property, an unknown value type, or too few values for
        /// this frame.
        /// </summary>
        public int GetCurrentDelay()
        {            
            int delay = 0;

            if (!AssertImageLoaded())
                return delay;

            if (IsSingleFrame) // Check via internal property
                return delay;
            
            // We don't use multiple dim
            PropertyItem item;            
            try
            {
                // GetPropertyItem throws when the bitmap lacks this property, which here means
                // there is no delay.
                item = imgBmp.GetPropertyItem(0x5100);
            }
            catch
            {
                return delay;
            }
            
            // Using params defied at [http://partners.adobe.com/public/developer/en/tiff/TIFF6.pdf 81 ] refering delay
            try
            {
                // Note that there are test images with byte and short
                switch (item.Type)
                {
                    // Item types 1, 3, 4 and 7 hold byte, short, long and undefined values, so
                    // curFrameIndex is scaled by 1, 2 or 4 bytes. For type 4 at frame index 2 the
                    // value starts at byte 8, unless Len is 4, in which case the single value at
                    // byte 0 is used.
                    case 1: delay = (int)item.Value[curFrameIndex]; break;
                    case 3: delay = (int)BitConverter.ToInt16(item.Value, curFrameIndex * 2); break;
                    // libgdiplus holds only the active frame's delay, GDI+ one delay per frame.
                    case 4: delay = BitConverter.ToInt32(item.Value, item.Len == 4 ? 0 : curFrameIndex * 4); break;
                    case 7: delay = BitConverter.ToInt32(item.Value, curFrameIndex * 4); break;
                    default: return delay; // No valid time format found
                }   
            }
            catch
            {
                return delay; // Time information not available
            }

            // A stored delay of 10 gives 100 ms.
            return delay * 10;    // From centi to milliseconds                         
        }
        
        /// <summary>
        /// Returns false when no image is held, which turns every frame method into a no-op.
        /// </summary>
        bool AssertImageLoaded()
        {
            if (!HasImage)
            {
                Debugger.Break();  // Most likely an image not loaded.
                return false;
            }
            return true;
        }
    }
}
