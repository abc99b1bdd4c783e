namespace ModernView;

/// <summary>
/// Follows the openPanoramaImageIndex combo box; the corners share their values with
/// EnumOpenImagePosIndex, so a corner casts straight to it.
/// </summary>
public enum EnumOpenImagePanoramaIndex
{
    FitToWindowLeftTop = 0,
    FitToWindowLeftBottom = 1,
    FitToWindowRightTop = 2,
    FitToWindowRightBottom = 3,
    AlwaysUseStandardMode = 4,
}
