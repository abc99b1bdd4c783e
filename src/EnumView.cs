namespace ModernView;

public enum EnumZoomMode
{
    Disable,
    AtCursor,
    ToCenter,
    Stay,
    AtCursorShift,
    KeepCurrent,
    LikeInstantZoom,
    ToCenterShift,
    Not,
    PanoramaToCenter,
}

public enum EnumCurveSpeed
{
    DontFrames,
    ScrollbarScrollStart,
    ScrollbarScrollStep,
    ScrollbarScroll,
    ScrollBarShowHide,
    KeyboardScroll,
    Slider,
    ColorFade,
    ZoomOut,
    ZoomInOut,
    InstantZoomThenPanInOut,
    InstantZoomThenPanOut,
    ZoomStepIn,
    ZoomStepOut,
    Rotate,
    ScrollbarScrollEnd,
    PanoramaSurf,
    PanoramaSurfSlideShow,
    PixelPanning,
    SmoothZoomIn,
    SmoothZoomOut,
    SelectRect,
    MinimalFrames,
}

public enum EnumLocked
{
    None,
    KeyHasLocked,
    MouseHasLocked,
    External,
}

public enum EnumClamped
{
    Not,
    Min,
    Max,
}

public enum EnumZoomStepMode
{
    FixedScale,
    ImageScale,
}

public enum EnumZoomStepDirection
{
    None,
    Down,
    Up,
}

/// <summary>
/// Negated to flip the direction, so Default is 0 and the two directions have opposite signs.
/// </summary>
public enum EnumToogleDir
{
    LeftOrBottom = -1,
    Default = 0,
    RightOrTop = 1,
}

/// <summary>
/// The value is the hide timer interval in milliseconds.
/// </summary>
public enum EnumHideCursorDelay
{
    Short = 100,
    Medium = 1000,
    Long = 3000,
}
