using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ModernView
{
    /// <summary>
    /// The program's binding to the OpenGL renderer (libGL with GLX).
    /// </summary>
    public static class OpenGL
    {
        private const string Lib = "libGL.so.1";

        /// <summary>
        /// GL functions (gl prefix dropped) and the constants the code names.
        /// </summary>
        public static class gl
        {
            public const int VENDOR = 0x1F00, VERSION = 0x1F02;
            public const int DEPTH_TEST = 0x0B71, FRONT_AND_BACK = 0x0408, FILL = 0x1B02;
            public const int UNPACK_ALIGNMENT = 0x0CF5, PACK_ALIGNMENT = 0x0D05, MAX_TEXTURE_SIZE = 0x0D33;
            public const int TEXTURE_2D = 0x0DE1, RGB = 0x1907, RGBA = 0x1908, BGR = 0x80E0, BGRA = 0x80E1;
            public const int UNSIGNED_BYTE = 0x1401;

            [DllImport(Lib, EntryPoint = "glBegin")] public static extern void Begin(int mode);
            [DllImport(Lib, EntryPoint = "glEnd")] public static extern void End();
            [DllImport(Lib, EntryPoint = "glBindTexture")] public static extern void BindTexture(int target, uint texture);
            [DllImport(Lib, EntryPoint = "glBlendFunc")] public static extern void BlendFunc(int sfactor, int dfactor);
            [DllImport(Lib, EntryPoint = "glClear")] public static extern void Clear(int mask);
            [DllImport(Lib, EntryPoint = "glClearColor")] public static extern void ClearColor(float red, float green, float blue, float alpha);
            [DllImport(Lib, EntryPoint = "glColor3d")] public static extern void Color3d(double red, double green, double blue);
            [DllImport(Lib, EntryPoint = "glSecondaryColor3d")] public static extern void SecondaryColor3d(double red, double green, double blue);
            [DllImport(Lib, EntryPoint = "glDepthFunc")] public static extern void DepthFunc(int func);
            [DllImport(Lib, EntryPoint = "glEnable")] public static extern void Enable(int cap);
            [DllImport(Lib, EntryPoint = "glDisable")] public static extern void Disable(int cap);
            [DllImport(Lib, EntryPoint = "glGenTextures")] public static extern void GenTextures(int n, [Out] uint[] textures);
            [DllImport(Lib, EntryPoint = "glDeleteTextures")] public static extern void DeleteTextures(int n, uint[] textures);
            [DllImport(Lib, EntryPoint = "glPrioritizeTextures")] public static extern void PrioritizeTextures(int n, uint[] textures, float[] priorities);
            [DllImport(Lib, EntryPoint = "glMatrixMode")] public static extern void MatrixMode(int mode);
            [DllImport(Lib, EntryPoint = "glLoadIdentity")] public static extern void LoadIdentity();
            [DllImport(Lib, EntryPoint = "glOrtho")] public static extern void Ortho(double left, double right, double bottom, double top, double zNear, double zFar);
            [DllImport(Lib, EntryPoint = "glTranslated")] public static extern void Translated(double x, double y, double z);
            [DllImport(Lib, EntryPoint = "glScaled")] public static extern void Scaled(double x, double y, double z);
            [DllImport(Lib, EntryPoint = "glRotated")] public static extern void Rotated(double angle, double x, double y, double z);
            [DllImport(Lib, EntryPoint = "glViewport")] public static extern void Viewport(int x, int y, int width, int height);
            [DllImport(Lib, EntryPoint = "glPixelStorei")] public static extern void PixelStorei(int pname, int param);
            [DllImport(Lib, EntryPoint = "glPolygonMode")] public static extern void PolygonMode(int face, int mode);
            [DllImport(Lib, EntryPoint = "glTexCoord2d")] public static extern void TexCoord2d(double s, double t);
            [DllImport(Lib, EntryPoint = "glVertex2d")] public static extern void Vertex2d(double x, double y);
            [DllImport(Lib, EntryPoint = "glTexEnvf")] public static extern void TexEnvf(int target, int pname, float param);
            [DllImport(Lib, EntryPoint = "glTexParameteri")] public static extern void TexParameteri(int target, int pname, int param);
            [DllImport(Lib, EntryPoint = "glTexImage2D")] public static extern void TexImage2D(int target, int level, int internalformat, int width, int height, int border, int format, int type, IntPtr pixels);
            [DllImport(Lib, EntryPoint = "glTexImage2D")] public static extern void TexImage2D(int target, int level, int internalformat, int width, int height, int border, int format, int type, byte[] pixels);

            [DllImport(Lib)] private static extern IntPtr glGetString(int name);
            [DllImport(Lib)] private static extern void glGetIntegerv(int pname, out int data);

            /// <summary>Swap interval of the current drawable (GLX_MESA_swap_control).</summary>
            [DllImport(Lib, EntryPoint = "glXGetSwapIntervalMESA")] public static extern int GetSwapInterval();
            /// <summary>Sets the swap interval; 0 on success, else a GLX error code.</summary>
            [DllImport(Lib, EntryPoint = "glXSwapIntervalMESA")] public static extern int SwapInterval(int interval);

            public static string GetString(int name)
            {
                return Marshal.PtrToStringAnsi(glGetString(name));
            }

            /// <summary>Value of a single-valued parameter.</summary>
            public static int GetIntegerv(int pname)
            {
                int value;
                glGetIntegerv(pname, out value);
                return value;
            }
        }

        /// <summary>
        /// A GLX rendering context on a control's X11 window, made current on creation.
        /// The window and display connection are those of Mono's WinForms X11 driver.
        /// </summary>
        public sealed class Context : IDisposable
        {
            private const int GLX_RGBA = 4, GLX_DOUBLEBUFFER = 5, GLX_RED_SIZE = 8, GLX_GREEN_SIZE = 9, GLX_BLUE_SIZE = 10;
            private const int GLX_DEPTH_SIZE = 12, GLX_STENCIL_SIZE = 13;

            private IntPtr display, window, context;

            [DllImport(Lib)] private static extern IntPtr glXChooseVisual(IntPtr dpy, int screen, int[] attribList);
            [DllImport(Lib)] private static extern IntPtr glXCreateContext(IntPtr dpy, IntPtr vis, IntPtr shareList, int direct);
            [DllImport(Lib)] private static extern int glXMakeCurrent(IntPtr dpy, IntPtr drawable, IntPtr ctx);
            [DllImport(Lib)] private static extern void glXSwapBuffers(IntPtr dpy, IntPtr drawable);
            [DllImport(Lib)] private static extern void glXDestroyContext(IntPtr dpy, IntPtr ctx);
            [DllImport("libX11.so.6")] private static extern int XFree(IntPtr data);

            /// <summary>
            /// colorBits is split over red, green and blue (8 each for 32); depth and stencil are minimum sizes.
            /// </summary>
            public Context(Control control, int colorBits, int depthBits, int stencilBits)
            {
                Assembly forms = typeof(Control).Assembly;
                Type x11 = forms.GetType("System.Windows.Forms.XplatUIX11", true);
                BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic;
                display = (IntPtr)x11.GetField("DisplayHandle", flags).GetValue(null);
                int screen = (int)x11.GetField("ScreenNo", flags).GetValue(null);
                Type hwnd = forms.GetType("System.Windows.Forms.Hwnd", true);
                object h = hwnd.GetMethod("ObjectFromHandle", BindingFlags.Static | BindingFlags.Public).Invoke(null, new object[] { control.Handle });
                window = (IntPtr)hwnd.GetProperty("ClientWindow").GetValue(h, null);

                int channel = colorBits / 4;
                int[] attribs = { GLX_RGBA, GLX_DOUBLEBUFFER, GLX_RED_SIZE, channel, GLX_GREEN_SIZE, channel, GLX_BLUE_SIZE, channel,
                    GLX_DEPTH_SIZE, depthBits, GLX_STENCIL_SIZE, stencilBits, 0 };
                IntPtr visual = glXChooseVisual(display, screen, attribs);
                if (visual == IntPtr.Zero) throw new NotSupportedException("No GLX visual.");
                context = glXCreateContext(display, visual, IntPtr.Zero, 1);
                XFree(visual);
                if (context == IntPtr.Zero) throw new NotSupportedException("No GLX context.");
                if (glXMakeCurrent(display, window, context) == 0)
                {
                    Dispose();
                    throw new NotSupportedException("GLX context not made current.");
                }

                // Mesa reads the window's size again only after a swap: when the control was resized
                // since the last frame, a swap before painting makes the frame take the new size.
                Size size = control.ClientSize;
                control.Paint += delegate
                {
                    if (context == IntPtr.Zero || control.ClientSize == size) return;
                    size = control.ClientSize;
                    glXSwapBuffers(display, window);
                };
            }

            public void SwapBuffers()
            {
                glXSwapBuffers(display, window);
            }

            public void Dispose()
            {
                if (context == IntPtr.Zero) return;
                glXMakeCurrent(display, IntPtr.Zero, IntPtr.Zero);
                glXDestroyContext(display, context);
                context = IntPtr.Zero;
            }
        }
    }

    /// <summary>
    /// GL_ constants named by the drawing code.
    /// </summary>
    public static class GL
    {
        public const int GL_FALSE = 0, GL_TRUE = 1;
        public const int GL_QUADS = 0x0007, GL_LESS = 0x0201, GL_ALWAYS = 0x0207;
        public const int GL_SRC_ALPHA = 0x0302, GL_ONE_MINUS_SRC_ALPHA = 0x0303, GL_BLEND = 0x0BE2;
        public const int GL_TEXTURE_2D = OpenGL.gl.TEXTURE_2D, GL_COLOR_SUM = 0x8458;
        public const int GL_MODELVIEW = 0x1700, GL_PROJECTION = 0x1701;
        public const int GL_TEXTURE_ENV = 0x2300, GL_TEXTURE_ENV_MODE = 0x2200, GL_MODULATE = 0x2100;
        public const int GL_TEXTURE_FILTER_CONTROL = 0x8500, GL_TEXTURE_LOD_BIAS = 0x8501;
        public const int GL_TEXTURE_MAG_FILTER = 0x2800, GL_TEXTURE_MIN_FILTER = 0x2801;
        public const int GL_TEXTURE_WRAP_S = 0x2802, GL_TEXTURE_WRAP_T = 0x2803, GL_CLAMP_TO_EDGE = 0x812F;
        public const int GL_NEAREST = 0x2600, GL_LINEAR = 0x2601, GL_LINEAR_MIPMAP_LINEAR = 0x2703;
        public const int GL_GENERATE_MIPMAP = 0x8191;
    }
}
