using System.Windows.Forms;

//
// Custom Scrollbar for ModernView
// Since Scaling mess up Basic-Based Scrollbar
//

namespace ModernView
{
    public class MyHScrollBar : HScrollBar
    {
        public MyHScrollBar()
        {
            // Clearing Selectable keeps the scrollbar from taking focus when clicked, so keyboard
            // input stays with the owner.
            SetStyle(ControlStyles.Selectable, false);
        }

        // Use this to set Control height to the default scrollbar height
        public void SetDefaultSize()
        {
            Height = DefaultSize.Height;
        }
    }
}
