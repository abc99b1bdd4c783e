/*
 * Keeps the viewer's image sequence as a circular doubly linked chain of TexImg entries, mirrored
 * in texImgList, whose order matches the thumbnail view item by item. Building a list resolves
 * dropped paths into files and folders, sorts them, links them and closes the ends; when nothing
 * is found, an intro image is shown instead. Navigation moves curTexImg along the links, removes
 * the entry being left if it failed to load, and loads the target. loadedList tracks entries with
 * decoded images, and each load or preload unloads one entry that is not current, adjacent or
 * being preloaded. Flags stop thumbnail change events while this code selects or removes thumbs
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;


namespace ModernView
{
	public class ManageImageTexture
	{
    /// <summary>
    /// Entries whose image was loaded from file, in load order. PickFileForUnloading takes the
    /// earliest eligible entry, and the list's size drives the preload and unload limits.
    /// </summary>
    private List<TexImg> loadedList;
    /// <summary>
    /// All entries in display order. Index i here is item i in thumbListView, which SelectThumb and
    /// RemoveThumb depend on.
    /// </summary>
    private List<TexImg> texImgList;
    /// <summary>
    /// With 3, PreLoad loads only while loadedList holds at most 3 entries, and one entry is
    /// unloaded once it holds more than 3. A preload from 3 entries reaches 4, then drops back to
    /// 3.
    /// </summary>
    private int preloadMaxCount = 3;
    /// <summary>
    /// Copy of the paths from the last BuildNewFileList call that built a new list;
    /// BuildNewFileListUseOriginal rescans from them.
    /// </summary>
    private string[] originalLoadFileNameArray;
    private Manina.Windows.Forms.ImageListView thumbListView;
    private MainForm mainForm;
    /// <summary>
    /// Updated by SetLastWalkDirection, which records LoadFile as NextFile. It holds LoadFile only
    /// until the first walk.
    /// </summary>
    private EnumImageLoad lastWalkDirection = EnumImageLoad.LoadFile;
    /// <summary>
    /// True when the latest walk switched between NextFile and PreviousFile; exposed through
    /// LoadDirectionChanged.
    /// </summary>
    private bool walkDirectionChanged;
    /// <summary>
    /// Built once on first use and reused afterwards.
    /// </summary>
    private TexImg introTexImg;
    /// <summary>
    /// Last entry unloaded to make room, reported by GetUnloadFileInfo. Each LoadImageFile call
    /// resets it first.
    /// </summary>
    private TexImg unloadTexImg;
    private string preloadFileName;
    private TexImg curTexImg;
    private bool fileWasRemoved;
    /// <summary>
    /// These three flags guard ThumbChangedEvent. They are set while this class selects thumbs,
    /// while it removes one, and while the handler itself runs, so selection changes made here do
    /// not re-enter it.
    /// </summary>
    private bool selectThumbBlocksThumbChangedEvent;
    private bool thumbChangedEventBlocksItself;
    private bool removeThumbBlocksThumbChangedEvent;

    public ManageImageTexture(Manina.Windows.Forms.ImageListView thumbListView, MainForm mainForm)
    {
      this.thumbListView = thumbListView;
      this.mainForm = mainForm;
      this.originalLoadFileNameArray = new string[0];
      this.preloadFileName = string.Empty;
      // ApplySettings reads only the settings and the thumb view, so it can run before the lists
      // are created.
      this.ApplySettings();
      this.loadedList = new List<TexImg>();
      this.texImgList = new List<TexImg>();
    }

    public void ApplySettings()
    {
      // Assigning the property also writes the value back to AcceptExtensionIndex.
      FileExtensions.ImageExtensionsAccepted = (EnumImageExtensions)Properties.Settings.Default.AcceptExtensionIndex;
      ThumbListView.AutoRotateThumbnails = Properties.Settings.Default.RotateByExifOrientation;
      ThumbListView.UseEmbeddedThumbnails = Properties.Settings.Default.NoEmbeddedThumbnails ? Manina.Windows.Forms.UseEmbeddedThumbnails.Never : Manina.Windows.Forms.UseEmbeddedThumbnails.Always;
    }

    public Manina.Windows.Forms.ImageListView ThumbListView
    {
      get
      {
        return this.thumbListView;
      }
      set
      {
        this.thumbListView = value;
      }
    }

    public bool HasImageList
    {
      get
      {
        return this.texImgList.Count > 0;
      }
    }

    public int FileListCount
    {
      get
      {
        return this.texImgList.Count;
      }
    }

    /// <summary>
    /// Is -1 while the intro is current, because the intro is never added to texImgList.
    /// </summary>
    public int FileListIndex
    {
      get
      {
        return this.texImgList.IndexOf(this.curTexImg);
      }
    }

    public int LoadedFileCount
    {
      get
      {
        return this.loadedList.Count;
      }
    }

    public TexImg CurrentFile
    {
      get
      {
        return this.curTexImg;
      }
    }

    public bool FileWasRemoved
    {
      get
      {
        return this.fileWasRemoved;
      }
    }

    public string PreloadFileName
    {
      get
      {
        return this.preloadFileName;
      }
    }

    public bool IsFirstInList(TexImg texImg)
    {
      return this.HasImageList && texImg == this.texImgList[0];
    }

    public string GetUnloadFileInfo()
    {
      if (this.unloadTexImg == null)
        return "(void)";
      return this.unloadTexImg.ToString();
    }

    private TexImg GetIntro()
    {
      // The self links make next and previous walks from the intro return the intro, so navigation
      // with an empty list stays on it. The power-of-two bitmap is built only if the resource
      // yielded an image.
      if (this.introTexImg == null)
      {
        this.introTexImg = new TexImg(ImageLoader.ResourceModernViewIntro);
        this.introTexImg.LoadFromResource();
        if (this.introTexImg.HasImage)
          this.introTexImg.CreatePow2Bitmap();
        this.introTexImg.nextTexImg = this.introTexImg;
        this.introTexImg.prevTexImg = this.introTexImg;
      }
      return this.introTexImg;
    }

    /// <summary>
    /// A new placeholder is built for each failure, because each one carries its own error message
    /// and file name.
    /// </summary>
    private TexImg GetUnrecognized()
    {
      TexImg texImg = new TexImg(ImageLoader.ResourceUnrecognizedFile);
      texImg.LoadFromResource();
      texImg.CreatePow2Bitmap();
      return texImg;
    }

    /// <summary>
    /// Returns the input on success. If building the bitmap throws, it returns an unrecognized-file
    /// placeholder holding the exception message and the original path, and callers replace their
    /// reference with the result.
    /// </summary>
    private TexImg CreatePow2Bitmap(TexImg texImg)
    {
      try
      {
        texImg.CreatePow2Bitmap();
      }
      catch (Exception ex)
      {
        TexImg unrecognizedTexImg = this.GetUnrecognized();
        // The placeholder takes the old links, and the neighbours are pointed at it, so walking
        // back onto it reaches the entry held in texImgList.
        unrecognizedTexImg.nextTexImg = texImg.nextTexImg;
        unrecognizedTexImg.prevTexImg = texImg.prevTexImg;
        unrecognizedTexImg.nextTexImg.prevTexImg = unrecognizedTexImg;
        unrecognizedTexImg.prevTexImg.nextTexImg = unrecognizedTexImg;
        // The list slot is replaced only when the failed entry is found there; otherwise only the
        // links are patched.
        int index = this.texImgList.IndexOf(texImg);
        if (index != -1)
          this.texImgList[index] = unrecognizedTexImg;
        unrecognizedTexImg.SetError(ex.Message, texImg.LoadFullName);
        texImg.ReleaseImage();
        texImg.UnloadPow2Bitmap();
        return unrecognizedTexImg;
      }
      return texImg;
    }

    /// <summary>
    /// Linear search by exact, case-sensitive path string. Returns the first match, or null with an
    /// empty list.
    /// </summary>
    private TexImg FindByFileName(string filePath)
    {
      if (!HasImageList)
        return null;
      foreach (TexImg texImg in this.texImgList)
      {
        if (texImg.LoadFullName == filePath)
          return texImg;
      }
      return null;
    }

    /// <summary>
    /// Used for resource-backed entries, which SelectThumb, UnloadImageTexture and
    /// RemoveTexImgFromList locate by path instead of by reference.
    /// </summary>
    private int FindIndexByFileName(List<TexImg> mylist, string filePath)
    {
      for (int index = 0; index < mylist.Count; ++index)
      {
        TexImg texImg = mylist[index];
        if (texImg.LoadFullName == filePath)
          return index;
      }
      return -1;
    }

    /// <summary>
    /// LoadFile returns the entry itself. Any other value, such as LastWalkDirection, gives null,
    /// so PeekFile maps that value before calling.
    /// </summary>
    private TexImg WalkTexImg(TexImg texImg, EnumImageLoad walkDirection)
    {
      switch (walkDirection)
      {
        case EnumImageLoad.LoadFile:
          return texImg;
        case EnumImageLoad.NextFile:
          return texImg.nextTexImg;
        case EnumImageLoad.PreviousFile:
          return texImg.prevTexImg;
        default:
          return null;
      }
    }

    public bool LoadDirectionChanged()
    {
      return this.walkDirectionChanged;
    }

    /// <summary>
    /// Only a direct switch between NextFile and PreviousFile counts as a change. Because LoadFile
    /// is stored as NextFile, a PreviousFile right after a load reports a change.
    /// </summary>
    private void SetLastWalkDirection(EnumImageLoad walkDirection)
    {
      if (walkDirection == EnumImageLoad.NextFile && this.lastWalkDirection == EnumImageLoad.PreviousFile)
        this.walkDirectionChanged = true;
      else if (walkDirection == EnumImageLoad.PreviousFile && this.lastWalkDirection == EnumImageLoad.NextFile)
        this.walkDirectionChanged = true;
      else
        this.walkDirectionChanged = false;
      if (walkDirection == EnumImageLoad.LoadFile)
        this.lastWalkDirection = EnumImageLoad.NextFile;
      else
        this.lastWalkDirection = walkDirection;
    }

    /// <summary>
    /// Returns true only when the entry was newly added to loadedList. A single frame image that
    /// already has its bitmap is reused as is, unless its file was written since it was last
    /// accessed. Multi frame images are always rebuilt so the stored frame number is applied.
    /// </summary>
    private bool GetOrLoadImageFile(ref TexImg texImg)
    {
      bool addedToLoadedList = false;
      // Compared in UTC. A file written after the last access loses its cached image and bitmap,
      // so the steps below reload it.
      if (texImg.FileHasChanged(texImg.AccessTime.ToUniversalTime()))
      {
        texImg.ReleaseImage();
        texImg.UnloadPow2Bitmap();
      }
      texImg.RefreshAccessTime();
      if (texImg.IsSingleFrame && texImg.HasPow2Bitmap)
        return addedToLoadedList;
      // Reached for multi-frame entries or entries without a bitmap; the bitmap is rebuilt from
      // the decoded image.
      texImg.UnloadPow2Bitmap();
      if (!texImg.HasImage)
      {
        texImg.LoadFromFile();
        // The Contains check keeps an entry that is reloaded after a file change from being listed
        // twice.
        if (!this.loadedList.Contains(texImg))
        {
          addedToLoadedList = true;
          this.loadedList.Add(texImg);
        }
      }
      if (texImg.HasImage)
      {
        // When a render state is ready, its frame number is applied first, so the bitmap is built
        // from that frame.
        if (texImg.renderImageState.isReady)
          texImg.SetFrameNr(texImg.renderImageState.frameNr);
        // The ref parameter carries a placeholder back to the caller if the conversion fails.
        texImg = this.CreatePow2Bitmap(texImg);
      }
      return addedToLoadedList;
    }

    public uint GetTotalKbSizeTileBuffer()
    {
      uint totalKb = 0;
      // Sums only entries in loadedList, so entries without a loaded image add nothing.
      foreach (TexImg texImg in this.loadedList)
        totalKb += texImg.GetKbSizeTileBuffer;
      return totalKb;
    }

    /// <summary>
    /// Called with the current entry, the first step lands on its neighbour in the last walk
    /// direction. That neighbour is returned if it is not loaded yet; otherwise the result is null.
    /// A single-entry chain returns null, because the step comes back to the current entry, and a
    /// null link also gives null.
    /// </summary>
    private TexImg PickFileForPreloading(TexImg texImg)
    {
      do
      {
        texImg = this.WalkTexImg(texImg, this.lastWalkDirection);
        if (texImg == null)
          return null;
        if (texImg == this.curTexImg)
          return null;
        if (texImg == this.WalkTexImg(this.curTexImg, this.lastWalkDirection))
        {
          if (this.loadedList.Contains(texImg))
            return null;
          return texImg;
        }
      }
      while (this.loadedList.Contains(texImg));
      return texImg;
    }

    /// <summary>
    /// Returns the first loaded entry, in load order, that is not the current entry, not the given
    /// entry and not a direct neighbour of the current entry. Returns null when every loaded entry
    /// is protected.
    /// </summary>
    private TexImg PickFileForUnloading(TexImg preloadTexImg)
    {
      foreach (TexImg texImg in this.loadedList)
      {
        if (texImg != this.curTexImg && texImg != preloadTexImg && (texImg != this.curTexImg.prevTexImg && texImg != this.curTexImg.nextTexImg))
          return texImg;
      }
      return null;
    }

    public void PreLoad()
    {
      // preloadFileName names the file being preloaded only during this call and is empty
      // otherwise.
      this.preloadFileName = string.Empty;
      if (!HasImageList)
        return;
      TexImg texImg = this.PickFileForPreloading(this.curTexImg);
      // Loads only while loadedList has room, that is, at most preloadMaxCount entries.
      if (texImg != null && this.loadedList.Count < this.preloadMaxCount + 1)
      {
        if (texImg.IsSingleFrame && texImg.HasPow2Bitmap)
          System.Diagnostics.Debugger.Break();
        if (this.preloadFileName == texImg.LoadFullName)
          System.Diagnostics.Debugger.Break();
        this.preloadFileName = texImg.LoadFullName;
        this.GetOrLoadImageFile(ref texImg);
        TexImg unloadCandidate = this.PickFileForUnloading(texImg);
        // Unloads one distant entry once the count exceeds preloadMaxCount. Example: 3 loaded, 1
        // preloaded, 4 is above 3, so one is dropped.
        if (unloadCandidate != null && this.loadedList.Count > this.preloadMaxCount)
        {
          this.unloadTexImg = unloadCandidate;
          this.UnloadImageTexture(unloadCandidate);
        }
      }
      this.preloadFileName = string.Empty;
    }

    /// <summary>
    /// Removes the current entry if it failed to load, unless it is the entry about to become
    /// current. That exception keeps LoadFile, whose target is the current entry itself, from
    /// removing what it is about to show.
    /// </summary>
    private void CheckErrorAndRemoveFile(TexImg dontRemoveTexImg)
    {
      this.fileWasRemoved = false;
      if (this.curTexImg != null && this.curTexImg != dontRemoveTexImg && this.curTexImg.LoadError != null)
      {
        this.RemoveTexImgFromList(this.curTexImg);
        this.fileWasRemoved = true;
      }
    }

    private TexImg LoadImageFileDirection(EnumImageLoad walkDirection)
    {
      this.SetLastWalkDirection(walkDirection);
      // The target is taken from the current entry's links before a failed current entry is
      // unlinked, so the walk still starts from the right place.
      TexImg LoadTexImg = this.WalkTexImg(this.curTexImg, walkDirection);
      this.CheckErrorAndRemoveFile(LoadTexImg);
      return this.LoadImageFile(LoadTexImg);
    }

    private TexImg LoadImageFile(TexImg loadTexImg)
    {
      this.unloadTexImg = null;
      this.GetOrLoadImageFile(ref loadTexImg);
      if (this.HasImageList)
      {
        // curTexImg is still the entry being left here, so it, its two neighbours and the newly
        // loaded entry are all protected from unloading.
        TexImg unloadCandidate = this.PickFileForUnloading(loadTexImg);
        if (unloadCandidate != null && this.loadedList.Count > this.preloadMaxCount)
        {
          this.unloadTexImg = unloadCandidate;
          this.UnloadImageTexture(unloadCandidate);
        }
      }
      return loadTexImg;
    }

    public TexImg RemoveCurrentFile()
    {
      this.fileWasRemoved = false;
      if (this.HasImageList)
      {
        // Taken before unlinking. With one entry this is the entry itself, and the list then
        // becomes empty, so the intro is shown.
        TexImg nextTexImg = this.curTexImg.nextTexImg;
        this.RemoveTexImgFromList(this.curTexImg);
        this.fileWasRemoved = true;
        if (!this.HasImageList)
          this.curTexImg = this.GetIntro();
        else
          this.curTexImg = this.LoadImageFile(nextTexImg);
      }
      return this.curTexImg;
    }

    public TexImg LoadFile()
    {
      this.curTexImg = this.LoadImageFileDirection(EnumImageLoad.LoadFile);
      return this.curTexImg;
    }

    /// <summary>
    /// Only moves curTexImg; nothing is loaded here. Returns false and changes nothing when the
    /// path is not listed.
    /// </summary>
    public bool SetCurrent(string fileName)
    {
      TexImg texImg = FindByFileName(fileName);
      if (texImg != null)
      {
        CheckErrorAndRemoveFile(texImg);
        this.curTexImg = texImg;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Follows next links to the first entry in another directory. If the whole circle shares one
    /// directory, the current entry is kept. Example: a/1, a/2, b/1 with a/1 current makes b/1
    /// current.
    /// </summary>
    public void SetNextFolderCurrent()
    {
      TexImg startTexImg = curTexImg;
      string directoryName = Path.GetDirectoryName(startTexImg.LoadFullName);
      for (TexImg folderTexImg = startTexImg.nextTexImg; folderTexImg != startTexImg; folderTexImg = folderTexImg.nextTexImg)
      {
        if (Path.GetDirectoryName(folderTexImg.LoadFullName) != directoryName)
        {
          this.CheckErrorAndRemoveFile(folderTexImg);
          this.curTexImg = folderTexImg;
          break;
        }
      }
    }

    /// <summary>
    /// Lands on the first entry of the previous directory run, not on its last. Example: with a/1,
    /// a/2, b/1, b/2 and b/1 current, the walk reaches a/2, steps back to a/1, sees b/2 before it
    /// and selects a/1. If the scan returns to the start, the current entry is kept.
    /// </summary>
    public void SetPreviousFolderCurrent()
    {
      TexImg startTexImg = this.curTexImg;
      string directoryName = Path.GetDirectoryName(startTexImg.LoadFullName);
      for (TexImg folderTexImg = startTexImg.prevTexImg; folderTexImg != startTexImg; folderTexImg = folderTexImg.prevTexImg)
      {
        if (Path.GetDirectoryName(folderTexImg.LoadFullName) != directoryName)
        {
          string path = Path.GetDirectoryName(folderTexImg.LoadFullName);
          do
          {
            if (Path.GetDirectoryName(folderTexImg.prevTexImg.LoadFullName) != path)
            {
              this.CheckErrorAndRemoveFile(folderTexImg);
              this.curTexImg = folderTexImg;
              return;
            }
            else
            {
              folderTexImg = folderTexImg.prevTexImg;
            }
          }
          while (folderTexImg != startTexImg);
          break;
        }
      }
    }

    public void SetFirstCurrent()
    {
      // Index 0 is read directly, so the list must not be empty.
      TexImg texImg = this.texImgList[0];
      this.CheckErrorAndRemoveFile(texImg);
      this.curTexImg = texImg;
    }

    public void SetLastCurrent()
    {
      TexImg texImg = this.texImgList[this.texImgList.Count - 1];
      this.CheckErrorAndRemoveFile(texImg);
      this.curTexImg = texImg;
    }

    public TexImg PeekFile(EnumImageLoad imageLoad)
    {
      // After any walk the stored direction is NextFile or PreviousFile. Before the first walk it
      // is LoadFile, which returns the current entry. Nothing is loaded.
      if (imageLoad == EnumImageLoad.LastWalkDirection)
        imageLoad = this.lastWalkDirection;
      return this.WalkTexImg(this.curTexImg, imageLoad);
    }

    public TexImg NextFile()
    {
      this.curTexImg = LoadImageFileDirection(EnumImageLoad.NextFile);
      return this.curTexImg;
    }

    public TexImg NextFrame()
    {
      // Advances the frame and rebuilds the bitmap from the already decoded image. A conversion
      // failure replaces the current entry with a placeholder.
      this.curTexImg.SetNextFrame();
      this.curTexImg.UnloadPow2Bitmap();
      this.curTexImg = this.CreatePow2Bitmap(this.curTexImg);
      return this.curTexImg;
    }

    public TexImg PreviousFile()
    {
      this.curTexImg = LoadImageFileDirection(EnumImageLoad.PreviousFile);
      return this.curTexImg;
    }

    public TexImg PreviousFrame()
    {
      this.curTexImg.SetPreviousFrame();
      this.curTexImg.UnloadPow2Bitmap();
      this.curTexImg = this.CreatePow2Bitmap(this.curTexImg);
      return this.curTexImg;
    }

    private void BuildThumbList()
    {
      if (!this.HasImageList)
        return;

      string[] thumbNames = new string[texImgList.Count];
      for (int i = 0; i < texImgList.Count; i++)
      {
        thumbNames[i] = texImgList[i].LoadFullName;
      }

      // Added in texImgList order so that item indexes match list indexes.
      thumbListView.Items.AddRange(thumbNames);

      SelectThumb();
    }

    public void SelectThumb()
    {
      SelectThumb(curTexImg);
    }

    /// <summary>
    /// Resource-backed entries are found by path and others by reference, so an unlisted entry such
    /// as the intro selects nothing. Other selected items are cleared, then the target is focused,
    /// selected and scrolled into view.
    /// </summary>
    private void SelectThumb(TexImg texImg)
    {
      if (texImg != null)
      {
        this.selectThumbBlocksThumbChangedEvent = true;
        if (thumbListView != null && thumbListView.Items.Count > 0)
        {
          int index;
          if (texImg.IsFromResource)
            index = this.FindIndexByFileName(this.texImgList, texImg.LoadFullName);
          else
            index = this.texImgList.IndexOf(texImg);
          if (index >= 0)
          {
            Manina.Windows.Forms.ImageListViewItem imageListViewItem = this.thumbListView.Items[index];
            foreach (Manina.Windows.Forms.ImageListViewItem selectedItem in this.thumbListView.SelectedItems)
            {
              if (selectedItem != imageListViewItem)
                selectedItem.Selected = false;
            }
            this.thumbListView.Items.FocusedItem = imageListViewItem;
            imageListViewItem.Selected = true;
            this.thumbListView.EnsureVisible(index);
          }
        }
        this.selectThumbBlocksThumbChangedEvent = false;
      }
    }

    public void ThumbChangedEvent()
    {
      // Reselects the current thumb when the view has items but no selection. This is skipped
      // while this class is changing the view itself.
      if (!this.selectThumbBlocksThumbChangedEvent && !this.removeThumbBlocksThumbChangedEvent && !this.thumbChangedEventBlocksItself)
      {
        this.thumbChangedEventBlocksItself = true;
        if (this.thumbListView != null && this.thumbListView.Items.Count >= 1 && this.thumbListView.SelectedItems.Count == 0)
          this.SelectThumb();
        this.thumbChangedEventBlocksItself = false;
      }
    }

    private void RemoveThumb(int thumbIndex)
    {
      this.removeThumbBlocksThumbChangedEvent = true;
      // From another thread, the removal runs on the view's thread through Invoke. Invoke waits
      // for it to finish, so the guard flag stays set for its whole duration.
      if (this.thumbListView.InvokeRequired)
        this.thumbListView.Invoke((MethodInvoker)(() => this.thumbListView.Items.RemoveAt(thumbIndex)));
      else
        this.thumbListView.Items.RemoveAt(thumbIndex);
      this.removeThumbBlocksThumbChangedEvent = false;
    }

    private TexImg AddTexImgList(List<string> fileNameList, TexImg prevTexImg)
    {
      foreach (string fileName in fileNameList)
        prevTexImg = AddTexImg(fileName, prevTexImg);
      return prevTexImg;
    }

    /// <summary>
    /// Appends the entry and links it after prevTexImg, returning the new tail. The chain stays
    /// open until WrapTexImgList closes it.
    /// </summary>
    private TexImg AddTexImg(string fileName, TexImg prevTexImg)
    {
      TexImg texImg = new TexImg(fileName);
      if (prevTexImg != null)
      {
        texImg.prevTexImg = prevTexImg;
        prevTexImg.nextTexImg = texImg;
      }
      prevTexImg = texImg;
      this.texImgList.Add(texImg);
      return prevTexImg;
    }

    /// <summary>
    /// Closes the chain into a circle; a single entry ends up linked to itself. The folder walks
    /// stop when they come back to their start, which depends on this.
    /// </summary>
    private void WrapTexImgList()
    {
      if (!this.HasImageList)
        return;
      TexImg lastTexImg = this.texImgList[this.texImgList.Count - 1];
      TexImg firstTexImg = this.texImgList[0];
      firstTexImg.prevTexImg = lastTexImg;
      lastTexImg.nextTexImg = firstTexImg;
    }

    /// <summary>
    /// Rescans the original paths, then keeps only entries whose paths were in the current list.
    /// The result is the same set of files, minus any gone from disk, in freshly sorted order.
    /// </summary>
    public void BuildNewFileListUseOriginal()
    {
      if (!this.HasImageList || this.originalLoadFileNameArray.Length <= 0)
        return;

      List<string> curLoadFileNames = new List<string>(texImgList.Count);
      foreach (TexImg texImg in texImgList)
        curLoadFileNames.Add(texImg.LoadFullName);

      string curTexImgLoadFileName = curTexImg.LoadFullName;
      // Passing true skips the shortcut that keeps the list when a single original file is already
      // listed.
      BuildNewFileListInternal(originalLoadFileNameArray, true);

      if (!this.HasImageList)
        return;

      for (int i = 0; i < texImgList.Count; )
      {
        TexImg removeTexImg = texImgList[i];
        if (!curLoadFileNames.Contains(removeTexImg.LoadFullName))
        {
          // The rebuilt chain is already circular, so both neighbours exist; unlinking before
          // RemoveAt keeps the links and the list in step.
          removeTexImg.prevTexImg.nextTexImg = removeTexImg.nextTexImg;
          removeTexImg.nextTexImg.prevTexImg = removeTexImg.prevTexImg;
          texImgList.RemoveAt(i);
        }
        else
        {
          ++i;
        }
      }

      // Falls back to the first entry when the earlier current file is gone or the setting asks
      // for the first file.
      if (!SetCurrent(curTexImgLoadFileName) || Properties.Settings.Default.SelectFirstFileAfterLoading)
        curTexImg = texImgList[0];

      BuildThumbList();
    }

    /// <summary>
    /// Returns false only when the single path is an existing file already in the list, which lets
    /// the caller keep the list and just select that file.
    /// </summary>
    public bool RebuildFileList(string[] fileNames)
    {
      if (fileNames.Length == 1 && File.Exists(fileNames[0]) && FindByFileName(fileNames[0]) != null)
        return false;
      return true;
    }

    public void BuildNewFileList(string[] fileNames)
    {
      bool newList = BuildNewFileListInternal(fileNames, false);

      // A false result means the single file was already listed and made current, so only the
      // thumb selection is updated.
      if (newList)
      {
        this.originalLoadFileNameArray = new string[fileNames.Length];
        fileNames.CopyTo(this.originalLoadFileNameArray, 0);
        BuildThumbList();
      }
      else
      {
        SelectThumb();
      }
    }

    /// <summary>
    /// Splits the resolved paths into folders and accepted existing files, then takes one of four
    /// cases. A single file loads its whole parent folder and marks itself to become current.
    /// Several files form the list on their own. One folder lists its files and, with LoadSubdirs,
    /// queues its direct subfolders. Anything else lists the loose files and queues the folders.
    /// Queued folders are appended further down.
    /// </summary>
    private bool BuildNewFileListInternal(string[] filePath, bool rebuild)
    {
      List<string> filePathList = FileExtensions.ResolveDirShortcuts(filePath);
      List<string> dirList = new List<string>();
      List<string> fileNameList = new List<string>();
      foreach (string path in filePathList)
      {
        if (Directory.Exists(path))
        {
          dirList.Add(path);
        }
        else if (File.Exists(path) && FileExtensions.IsExtensionAccepted(path))
        {
          fileNameList.Add(path);
        }
      }

      TexImg texImg = null;
      string setCurrentFileName = null;
      // Set only by the two file cases, whose lists are complete; the folder cases leave it false
      // so that queued folders are read below.
      bool hasNewList = false;

      if (dirList.Count == 0 && fileNameList.Count == 1)
      {
        // one image
        if (!rebuild)
        {
          if (SetCurrent(fileNameList[0]))
            return false;
        }
        DeleteImageTextureList();
        thumbListView.Items.Clear();
        mainForm.ClearMetadataInfo();
        setCurrentFileName = fileNameList[0];
        // load directory
        fileNameList = GetFilesInDir(Directory.GetParent(setCurrentFileName).FullName);
        DoSort(ref fileNameList);
        texImg = AddTexImgList(fileNameList, texImg);
        hasNewList = true;
      }
      else if (dirList.Count == 0 && fileNameList.Count > 1)
      {
        // some images
        DeleteImageTextureList();
        thumbListView.Items.Clear();
        mainForm.ClearMetadataInfo();
        DoSort(ref fileNameList);
        texImg = AddTexImgList(fileNameList, texImg);
        hasNewList = true;
      }
      else if (dirList.Count == 1 && fileNameList.Count == 0)
      {
        // one dir
        DeleteImageTextureList();
        thumbListView.Items.Clear();
        mainForm.ClearMetadataInfo();
        string dir = dirList[0];
        fileNameList = GetFilesInDir(dir);
        // With SortDirsFirst, the folder's own files are sorted and linked now, ahead of its
        // subfolders. Otherwise they stay in fileNameList and are sorted together with the
        // subfolder files below.
        if (fileNameList.Count > 0 && Properties.Settings.Default.SortDirsFirst)
        {
          DoSort(ref fileNameList);
          texImg = AddTexImgList(fileNameList, texImg);
        }
        dirList.Clear();
        if (Properties.Settings.Default.LoadSubdirs)
        {
          try // exception access denied
          {
            string[] subDirs = Directory.GetDirectories(dir);
            dirList.AddRange(subDirs);
          }
          catch
          {
          }
        }
      }
      else
      {
        // multible dirs
        DeleteImageTextureList();
        thumbListView.Items.Clear();
        mainForm.ClearMetadataInfo();
        if (fileNameList.Count > 0 && Properties.Settings.Default.SortDirsFirst)
        {
          DoSort(ref fileNameList);
          texImg = AddTexImgList(fileNameList, texImg);
        }
      }

      if (!hasNewList)
      {
        // SortDirsFirst keeps each folder's files together, folder by folder; otherwise all files
        // are merged and sorted as one list. Either way, new entries continue the chain from the
        // tail left by any loose files.
        if (Properties.Settings.Default.SortDirsFirst)
        {
          fileNameList = GetFilesInDirList(dirList);
          AddTexImgList(fileNameList, texImg);
        }
        else
        {
          fileNameList.AddRange(GetFilesInDirList(dirList));
          DoSort(ref fileNameList);
          AddTexImgList(fileNameList, texImg);
        }
      }

      // This setting overrides the file chosen in the single-file case.
      if (Properties.Settings.Default.SelectFirstFileAfterLoading)
        setCurrentFileName = null;

      if (HasImageList)
      {
        if (setCurrentFileName == null)
        {
          curTexImg = texImgList[0];
        }
        else
        {
          TexImg findTexImg = FindByFileName(setCurrentFileName);
          if (findTexImg != null)
            curTexImg = findTexImg;
          else
            System.Diagnostics.Debugger.Break();
        }
      }
      else
      {
        curTexImg = GetIntro();
      }

      fileWasRemoved = false;
      // Makes the chain circular for navigation. With an empty list this does nothing, and the
      // intro's self links serve instead.
      WrapTexImgList();
      return true;
    }

    private void DoSort(ref List<string> fileNameList)
    {
      FileListSort.DoSort(ref fileNameList, mainForm.FileSortBoxLocation());
    }

    /// <summary>
    /// An unreadable folder yields an empty list. Only top-level files are listed, filtered by
    /// accepted extension and by lacking both the Hidden and the System attribute.
    /// </summary>
    private List<string> GetFilesInDir(string dir)
    {
      string[] entries;
      List<string> fileList = new List<string>();

      try
      {
        entries = Directory.GetFiles(dir);
      }
      catch
      {
        return fileList;
      }

      const FileAttributes ignore = (FileAttributes.Hidden | FileAttributes.System);

      foreach (string filename in entries)
      {
        if (FileExtensions.IsExtensionAccepted(filename))
        {
          FileAttributes attributes = File.GetAttributes(filename);
          if ((attributes & ignore) == 0)
            fileList.Add(filename);
        }
      }

      return fileList;
    }

    private List<string> GetFilesInDirList(List<string> dirList)
    {
      // Sorts the caller's list in place by logical comparison, which compares digit runs by
      // value, so dir2 comes before dir10.
      if (Properties.Settings.Default.SortDirsFirst)
        dirList.Sort(new StringLogicalComparerAscending()); // sort in folder order

      List<string> fileList = new List<string>();

      foreach (string dir in dirList)
      {
        List<string> fileNameList = GetFilesInDir(dir);
        // Without SortDirsFirst, files come back in enumeration order for the caller to sort as
        // one list.
        if (Properties.Settings.Default.SortDirsFirst)
          DoSort(ref fileNameList);

        fileList.AddRange(fileNameList);
      }

      return fileList;
    }

    private void UnloadImageTexture(TexImg texImg)
    {
      int index;
      // Resource-backed entries are located by path. The image and bitmap are freed even when the
      // entry is not in loadedList.
      if (texImg.IsFromResource)
        index = FindIndexByFileName(loadedList, texImg.LoadFullName);
      else
        index = this.loadedList.IndexOf(texImg);

      if (index >= 0)
        this.loadedList.RemoveAt(index);

      texImg.ReleaseImage();
      texImg.UnloadPow2Bitmap();
    }

    private void RemoveTexImgFromList(TexImg texImg)
    {
      int index;
      if (texImg.IsFromResource)
        index = FindIndexByFileName(texImgList, texImg.LoadFullName);
      else
        index = this.texImgList.IndexOf(texImg);

      if (index >= 0)
      {
        // The thumb at the same index is removed before the list entry, so view and list stay
        // aligned. The neighbours are then linked across the gap, while the removed entry keeps
        // its own links.
        RemoveThumb(index);
        texImg.prevTexImg.nextTexImg = texImg.nextTexImg;
        texImg.nextTexImg.prevTexImg = texImg.prevTexImg;
        this.texImgList.RemoveAt(index);
      }

      UnloadImageTexture(texImg);
    }

    private void DeleteImageTextureList()
    {
      // Every entry is freed and unlinked, and curTexImg is cleared, so callers must set a new
      // current entry afterwards. ApplySettings then re-reads the extension and thumbnail
      // settings.
      foreach (TexImg texImg in this.texImgList)
      {
        UnloadImageTexture(texImg);
        texImg.prevTexImg = null;
        texImg.nextTexImg = null;
      }
      this.texImgList.Clear();
      this.loadedList.Clear();
      this.unloadTexImg = null;
      this.curTexImg = null;
      ApplySettings();
    }

    /// <summary>
    /// Wraps the Windows shell's logical string comparison for ordering folder paths.
    /// </summary>
    private class StringLogicalComparerAscending : IComparer<string>
    {
      public int Compare(string obj1, string obj2)
      {
        return WinAPI.StrCmpLogicalW(obj1, obj2);
      }
    }
  }
}
