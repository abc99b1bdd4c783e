namespace ModernView;

/// <summary>
/// Numbering differs from EnumOpenImageIndex, so corner values cannot be cast between them.
/// </summary>
public enum EnumPanoramaOpenImageIndex
{
    AlwaysUseStandardMode = 0,
    FitToWindowLeftBottom = 1,
    FitToWindowRightBottom = 2,
    FitToWindowLeftTop = 3,
    FitToWindowRightTop = 4,
}
