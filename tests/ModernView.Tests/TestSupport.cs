using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ModernView.Tests
{
    /// <summary>
    /// Shared test helpers: image files made on the fly, a running MainForm on its own UI thread,
    /// and access to the private parts the program joins together.
    /// </summary>
    public static class TestSupport
    {
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mvtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string MakeImage(string folder, string name, int width, int height, Color color)
        {
            return MakeImage(folder, name, width, height, color, ImageFormatFor(name));
        }

        public static string MakeImage(string folder, string name, int width, int height, Color color, ImageFormat format)
        {
            string path = Path.Combine(folder, name);
            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(color);
                bmp.Save(path, format);
            }
            return path;
        }

        static ImageFormat ImageFormatFor(string name)
        {
            switch (Path.GetExtension(name).ToLowerInvariant())
            {
                case ".jpg": return ImageFormat.Jpeg;
                case ".bmp": return ImageFormat.Bmp;
                case ".gif": return ImageFormat.Gif;
                case ".tif": return ImageFormat.Tiff;
                default: return ImageFormat.Png;
            }
        }

        public static T Get<T>(object target, string field)
        {
            Type type = target.GetType();
            while (type != null)
            {
                FieldInfo f = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(target);
                PropertyInfo p = type.GetProperty(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (p != null)
                    return (T)p.GetValue(target);
                type = type.BaseType;
            }
            throw new MissingMemberException(target.GetType().Name, field);
        }

        public static object Call(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            while (type != null)
            {
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (m.Name == method && m.GetParameters().Length == args.Length)
                        return m.Invoke(target, args);
                type = type.BaseType;
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        // One UI thread for all tests: Mono's WindowsFormsSynchronizationContext posts to a control
        // made on the first UI thread, so a BackgroundWorker's completion never reaches a later one.
        static readonly System.Collections.Concurrent.BlockingCollection<Action> uiQueue = new System.Collections.Concurrent.BlockingCollection<Action>();
        static Thread uiThread;

        /// <summary>Runs the action on the tests' single STA thread and rethrows what it threw.</summary>
        public static void OnUiThread(Action action)
        {
            lock (uiQueue)
                if (uiThread == null)
                {
                    uiThread = new Thread(() => { foreach (Action a in uiQueue.GetConsumingEnumerable()) a(); });
                    uiThread.IsBackground = true;
                    uiThread.SetApartmentState(ApartmentState.STA);
                    uiThread.Start();
                }
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                uiQueue.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                throw new Exception("UI thread failed", error);
        }

        /// <summary>Pumps messages until the condition holds or the time runs out.</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (condition())
                    return true;
                Thread.Sleep(20);
            }
            Application.DoEvents();
            return condition();
        }

        /// <summary>
        /// Starts a MainForm as Program does (Args set before it is shown), waits until its first
        /// file is shown, runs the test body and closes the window.
        /// </summary>
        public static void WithMainForm(string[] args, Action<MainForm> body)
        {
            OnUiThread(() =>
            {
                MainForm form = new MainForm();
                form.Args = args;
                try
                {
                    form.Show();
                    PumpUntil(() => Get<bool>(form, "isReady") && !IsLoading(form));
                    CloseErrorBox(form);
                    body(form);
                }
                finally
                {
                    form.Close();
                    form.Dispose();
                }
            });
        }

        /// <summary>
        /// Closes the vertical sync error box that each start shows on Xvfb, as a user would: while
        /// it is open the window is disabled, and scroll bar updates can hang the UI thread.
        /// </summary>
        static void CloseErrorBox(MainForm form)
        {
            PumpUntil(() => !form.Enabled, 3000);
            foreach (Form box in new System.Collections.Generic.List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                if (box.GetType().Name == "MessageBoxForm")
                    box.Invoke(new Action(box.Close));
            PumpUntil(() => form.Enabled, 3000);
        }

        /// <summary>A key press as the view receives it.</summary>
        public static void Key(MainForm form, Keys key)
        {
            Call(View(form), "OnPreviewKeyDown", new PreviewKeyDownEventArgs(key));
            Call(View(form), "OnKeyUp", new KeyEventArgs(key));
            PumpUntil(() => false, 150);
            PumpUntil(() => !IsLoading(form));
            PumpUntil(() => false, 150);
        }

        public static bool IsLoading(MainForm form)
        {
            return Get<System.ComponentModel.BackgroundWorker>(form, "loadWorker").IsBusy;
        }

        public static ManageImageTexture Files(MainForm form)
        {
            return Get<ManageImageTexture>(form, "manageTex");
        }

        public static OpenGLView View(MainForm form)
        {
            return Get<OpenGLView>(form, "openGLView");
        }

        public static string Status(MainForm form, string label)
        {
            return Get<ToolStripStatusLabel>(form, label).Text;
        }

        /// <summary>Does an action as a key or button would, and waits for the load it starts.</summary>
        public static void Do(MainForm form, Actions action)
        {
            View(form).DoActions(action, EnumZoomMode.Disable);
            PumpUntil(() => !IsLoading(form) && Files(form).CurrentFile != null, 10000);
            PumpUntil(() => false, 200);
        }
    }
}
