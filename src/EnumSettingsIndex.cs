namespace ModernView;

/// <summary>
/// Follows the startupIndex combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumStartUpMode
{
    Default,
    OpenFileExplorer,
}

/// <summary>
/// Follows the hideCursorInFullscreenIndex combo box, whose SelectedIndex the setting stores. AllTheTime shows the cursor all the time.
/// </summary>
public enum EnumHideCursor
{
    AllTheTime,
    SlideShowOnly,
    NoMouseAction,
    AlmostAlways,
}

/// <summary>
/// Follows the imageFrameIndex and imageFrameFullscreenIndex combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumImageFrame
{
    AroundImage,
    OverImage,
    ThickOverImage,
}

/// <summary>
/// Follows the openImagePosIndex combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumOpenImagePosIndex
{
    LeftTop,
    LeftBottom,
    RightTop,
    RightBottom,
    Center,
}
