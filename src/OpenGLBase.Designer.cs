using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ModernView;


namespace ModernView
{
    /// <summary>
    /// Displays an OpenGL surface, allowing the user to interact with the surface as with any WinForms control.
    /// </summary>
    public class OpenGLBase : UserControl
    {
        protected OpenGL.Context renderingContext;
        private System.ComponentModel.IContainer components;
        private static int texMaxSize = 2048;

        public OpenGLBase()
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.UpdateStyles();

            if (this.DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            try
            {
                this.renderingContext = new OpenGL.Context(this, 32, 32, 0);
            }
            catch
            { }

            if (this.renderingContext == null)
            {
                string msg = "Couldn't create OpenGL context.\n\nModernView won't work.";

                MessageBox.Show(msg, "ModernView", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);

                return;
            }

            string info = string.Empty;
            bool isNVidia = false;

            string version = string.Empty;
            string versionValue = string.Empty;

            int major = 1;
            int minor = 0;

            try
            {
                info = OpenGL.gl.GetString(OpenGL.gl.VENDOR);
                isNVidia = info.IndexOf("NVIDIA", 0, StringComparison.InvariantCultureIgnoreCase) != -1;

                version = OpenGL.gl.GetString(OpenGL.gl.VERSION);

                for (int i = 0; i < version.Length; i++)
                {
                    if (Char.IsDigit(version[i]) && version[i] != '0')
                    {
                        versionValue = version.Substring(i);
                        break;
                    }
                }

                versionValue = versionValue.Substring(0, Math.Min(versionValue.Length, 3));

                int dot = versionValue.IndexOf('.');

                if (dot == -1) dot = versionValue.IndexOf(',');

                if (dot != -1)
                {
                    major = Convert.ToInt32(versionValue.Substring(0, dot));
                    minor = Convert.ToInt32(versionValue.Substring(dot + 1));
                }
                else major = Convert.ToInt32(versionValue);
            }
            catch
            { 
            
            }

            if (major <= 1 && minor < 5)
            {
                string msg1 = "Your installed OpenGL version (" + version + ")\ndoesn't meet the minimum requirement (1.5).";
                string msg2 = "\n\nAborting since ModernView wouldn't work properly.";
                string msg3 = string.Empty;

                if (major == 1 && minor == 1)
                {
                    msg3 = "\n\nOpenGL 1.1 is Microsoft's outdated software version.\nPlease install the graphics driver from your\ngraphics hardware manufacturer's website to run\nModernView and other OpenGL apps.";
                }

                MessageBox.Show(msg1 + msg3 + msg2, "ModernView", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.renderingContext.Dispose();
                this.renderingContext = null;
                Environment.Exit(-1);
                return;
            }

            int swapInterval = 0;

            try
            {
                swapInterval = OpenGL.gl.GetSwapInterval();

                if (swapInterval != 1) OpenGL.gl.SwapInterval(1);

                swapInterval = OpenGL.gl.GetSwapInterval();

            }
            catch
            {
                string msg = "OpenGL driver doesn't support Vertical sync/refresh.\n\nModernView won't work.";
                MessageBox.Show(msg, "ModernView", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-1);
                return;
            }

            if (swapInterval != 1)
            {
                string msg = "ModernView can't change vertical sync/refresh setting to on!\n\nPlease enable \"Vertical sync/refresh\" in the control panel\nof your 3D graphics adapter and restart ModernView.";

                if (isNVidia)
                {
                    msg += "\n\nNote:\nNVIDIA's drivers are buggy by nature.\nIf the aforementioned tip FAILS then disabling SLI or\nturning on a secondary display usually does the trick.";
                }

                Misc.MessageBoxThreaded(msg, MessageBoxIcon.Error);

            }

       

            OpenGL.gl.Enable(OpenGL.gl.DEPTH_TEST);
            OpenGL.gl.PolygonMode(OpenGL.gl.FRONT_AND_BACK, OpenGL.gl.FILL);
            OpenGL.gl.PixelStorei(OpenGL.gl.UNPACK_ALIGNMENT, 4);
            OpenGL.gl.PixelStorei(OpenGL.gl.PACK_ALIGNMENT, 4);

            TexMaxSize =  OpenGL.gl.GetIntegerv(OpenGL.gl.MAX_TEXTURE_SIZE);
        }

        public static int TexMaxSize
        {
            get { return OpenGLBase.texMaxSize; }
            set { OpenGLBase.texMaxSize = Math.Min(8192, value); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.DesignMode)
            {
                e.Graphics.Clear(base.BackColor);
                e.Graphics.Flush();
                return;
            }
            base.OnPaint(e);
        }

        protected void glTexImage2D(Bitmap bmp)
        {
            var width = bmp.Width;
            var height = bmp.Height;
            var rectangle = new Rectangle(0, 0, width, height);



            if (bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rectangle, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                OpenGL.gl.TexImage2D(OpenGL.gl.TEXTURE_2D, 0, OpenGL.gl.RGB, width, height, 0, OpenGL.gl.BGR, OpenGL.gl.UNSIGNED_BYTE, bmpData.Scan0);
                bmp.UnlockBits(bmpData);
            }
            else
            {
                System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rectangle, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                OpenGL.gl.TexImage2D(OpenGL.gl.TEXTURE_2D, 0, OpenGL.gl.RGBA, width, height, 0, OpenGL.gl.BGRA, OpenGL.gl.UNSIGNED_BYTE, bmpData.Scan0);
                bmp.UnlockBits(bmpData);
            }

    
        }

        protected void glTexImage2D(byte[] pixels, int w, int h, int channels)
        {
            if (channels == 3)
            {
                OpenGL.gl.TexImage2D(OpenGL.gl.TEXTURE_2D, 0, OpenGL.gl.RGB, w, h, 0, OpenGL.gl.BGR, OpenGL.gl.UNSIGNED_BYTE, pixels);
            }
            else
            {
                OpenGL.gl.TexImage2D(OpenGL.gl.TEXTURE_2D, 0, OpenGL.gl.RGBA, w, h, 0, OpenGL.gl.BGRA, OpenGL.gl.UNSIGNED_BYTE, pixels);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            if (disposing && (this.renderingContext != null))
            {
                this.renderingContext.Dispose();
            }
            base.Dispose(disposing);

        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Name = "OpenGLBase";
            this.Size = new System.Drawing.Size(304, 227);
            this.ResumeLayout(false);
        }
        #endregion


    }
}
