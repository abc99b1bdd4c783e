/*
 * Vertical scroll bar that cannot be selected, so it takes no focus, and can restore its default
 * width.
 */
using System.Windows.Forms;

namespace ModernView
{
    public class MyVScrollBar : VScrollBar
    {
        public MyVScrollBar()
        {
            this.SetStyle(ControlStyles.Selectable, false);
        }
        public void SetDefaultSize()
        {
            this.Width = this.DefaultSize.Width;
        }
    }
}
