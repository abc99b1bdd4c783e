using System.Drawing;
using System.Windows.Forms;

namespace ModernView
{
    /// <summary>
    /// Borderless black window that MainForm sizes to a screen and moves the view onto in
    /// fullscreen, and in single-display fullscreen also the icon strip, status strip and thumb
    /// panel. Its drag, drop and closing events are handled by MainForm.
    /// </summary>
    public class FullScreenForm : Form
    {
        public FullScreenForm()
        {
            this.SuspendLayout();
            this.AllowDrop = true;
            this.BackColor = Color.Black;
            // Same font as MainForm, so the strips moved here keep the font their height is
            // computed from.
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FullScreenForm";
            // Manual, so the bounds MainForm sets before Show are kept.
            this.StartPosition = FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
    }
}
