namespace ModernView;

public delegate void AnimateEventHandler(object sender, AnimateEventArgs e);

/// <summary>
/// Hands an axis the size of a scroll bar of the view, in pixels.
/// </summary>
public delegate int ScrollbarSizeDelegate();
