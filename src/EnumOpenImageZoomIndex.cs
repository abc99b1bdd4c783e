/*
 * Defines twelve named zoom choices for opening an image, with fixed integer values 0 to 11.
 */
namespace ModernView;

/// <summary>
/// Casting an integer outside 0–11 still succeeds but yields no named member.
/// </summary>
public enum EnumOpenImageZoomIndex
{
    FitInWindow = 0,
    FitInWindowLargeOnly = 1,
    FitToWindowDefault = 2,
    At100Percent = 3,
    AtInstantZoom = 4,
    FitToWindowLeftBottom = 5,
    FitToWindowRightBottom = 6,
    FitToWindowLeftTop = 7,
    FitToWindowRightTop = 8,
    ApplyViewingState = 9,
    UseLastSetting = 10,
    FitToWindowPanorama = 11,
}
