namespace ModernView;

public enum EnumImageLoad
{
    Undefined,
    LoadFile,
    ReloadImage,
    PlayNextImage,
    NextImage,
    NextFile,
    PreviousImage,
    PreviousFile,
    NextFileSlideShow,
    RemoveFile,
    LastWalkDirection,
}

public enum EnumImageSource
{
    Unknown,
    WpfFile,
    Resource,
    BmpFile,
    Icon,
}

public enum EnumWorkerInit
{
    NotDef,
    Other,
    Starting,
    Finished,
}

public enum EnumWorkerTask
{
    NoTask,
    PreloadThreaded,
    LoadThreaded,
    LoadUpload,
}

/// <summary>
/// Follows the open-file dialog filter order (FilterIndex - 1) and AcceptExtensionIndex.
/// </summary>
public enum EnumImageExtensions
{
    AllImages,
    WinImages,
    RawImages,
    MiscImage,
    AllFiles,
}

/// <summary>
/// Follows the sortPropertyIndex combo box; Unknown is the file name sort. All and None are not stored.
/// </summary>
public enum EnumSortMetaData
{
    Unknown,
    FileExtension,
    ExifDateTaken,
    FileDateModified,
    FileSize,
    Dimension,
    AspectRatio,
    FileRating,
    Random,
    AsProvided,
    All,
    None,
}

/// <summary>
/// Multiplied into comparisons, so the sign flips the order.
/// </summary>
public enum EnumSortOrder
{
    Normal = 1,
    Revert = -1,
}

public enum EnumReaderFileMetaData
{
    MetaData,
    FileInfo,
    Both,
}
