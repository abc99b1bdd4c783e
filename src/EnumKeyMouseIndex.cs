namespace ModernView;

/// <summary>
/// Follows the fkeyIndex combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumFKeyIndex
{
    NotAssigned,
    ShowHelp,
    ShowFileProperties,
    OpenConfig,
    OpenFiles,
    FirstFileInList,
    LastFileInList,
    FirstFileNextFolder,
    FirstFilePrevFolder,
    NextFile,
    PreviousFile,
    NextImage,
    DeleteImage,
    ToggleSlideShow,
    TogglePlayImages,
    TogglePlaySpeed,
    TogglePanoramaSurfing,
    ToggleFullscreen,
    ToggleThumbPanel,
    ToggleLockZoom,
    FitInWindow,
    FitToWindow,
    At100Percent,
    AtInstantZoom,
    ZoomStepIn,
    ZoomStepOut,
    RotateClockwise,
    RotateCounterclockwise,
}

/// <summary>
/// Follows the cursorPageKeyIndex combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumCursorPageKeyIndex
{
    FirstLastFileInList,
    PrevNextFolder,
    FirstFileNextFolder,
    PreviousNextFile,
    PreviousNextImage,
    ZoomStepOutIn,
    ZoomStepInOut,
    RotateCounterclockClockwise,
    ScrollKeyLeftRight,
    ScrollKeyUpDown,
    ScrollWheelLeftRight,
    ScrollWheelUpDown,
}

/// <summary>
/// Follows the sideButton1Index and sideButton2Index combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumSideButtonClickIndex
{
    OpenFiles,
    FirstFileInList,
    LastFileInList,
    FirstFileNextFolder,
    FirstFilePrevFolder,
    NextFile,
    PreviousFile,
    NextImage,
    PreviousImage,
    ZoomStepIn,
    ZoomStepOut,
    RotateClockwise,
    RotateCounterclockwise,
    ToggleFullscreen,
    ToggleThumbPanel,
    ToggleLockZoom,
}

/// <summary>
/// Follows the middleClickIndex and rightClickIndex combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumMiddleRightClickIndex
{
    OpenFiles,
    NextFile,
    PreviousFile,
    NextImage,
    TogglePanoramaSurfing,
    ToggleFullscreen,
    ToggleThumbPanel,
    ToggleLockZoom,
    FitInWindow,
    FitToWindow,
    At100Percent,
    AtInstantZoom,
    ZoomStepIn,
}

/// <summary>
/// Follows the leftClickIndex combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumLeftClickIndex
{
    ToggleFitInFitToWindow,
    ToggleLoadZoom100Percent,
    ToggleLoadZoomInstantZoom,
    ToggleLoadZoomFitIn,
    ToggleLoadZoomFitTo,
}

/// <summary>
/// Follows the spaceKeyIndex combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumSpaceKeyIndex
{
    UseInstantZoom,
    UseSmoothZoom,
    UsePanSurfing,
    NextFile,
    ToggleSlideShow,
}

/// <summary>
/// Follows the mouseWheelIndex combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumMouseWheelIndex
{
    FileSelectWheel,
    ImageSelectWheel,
    FolderSelectWheel,
    ZoomSlotWheel,
    ScrollWheel,
}

/// <summary>
/// Follows the wheelScrollModeIndex combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumWheelScrollMode
{
    AdvanceVerticalScroll = 2,
    AdvanceEdge = 3,
}

/// <summary>
/// Follows the wheelScrollDirectionIndex combo box, whose SelectedIndex the setting stores.
/// </summary>
public enum EnumWheelScrollDirection
{
    VerticalAxis = 1,
}
