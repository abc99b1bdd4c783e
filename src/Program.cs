using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;

namespace ModernView
{
    static class Program
    {
        /// <summary>
        /// The start: one window for all starts, a second start hands its files to it.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new SingleInstanceApplication().Run(args);
        }
    }

    /// <summary>
    /// Creates the MainForm with the start's arguments, and passes the arguments of every
    /// later start to MainForm.ProcessParameters on the window's thread.
    /// </summary>
    class SingleInstanceApplication : WindowsFormsApplicationBase
    {
        public SingleInstanceApplication()
        {
            IsSingleInstance = true;
        }

        protected override void OnCreateMainForm()
        {
            global::ModernView.MainForm mainForm = new global::ModernView.MainForm();
            mainForm.Args = new List<string>(CommandLineArgs).ToArray();
            MainForm = mainForm;
        }

        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
        {
            global::ModernView.MainForm mainForm = (global::ModernView.MainForm)MainForm;
            mainForm.BeginInvoke(new global::ModernView.MainForm.ProcessParametersDelegate(mainForm.ProcessParameters),
                mainForm, new List<string>(e.CommandLine).ToArray());
        }
    }
}
