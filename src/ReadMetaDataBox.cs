using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ModernView
{
    /// <summary>
    /// The progress box shown while the files of a list are read for sorting. Start reads them on a
    /// worker thread with ReadFileInfoMetadata and returns when all are read. Its size is 472 x 114,
    /// which MainForm.FileSortBoxLocation centres on the fullscreen display.
    /// </summary>
    public class ReadMetaDataBox : Form
    {
        readonly ReadFileInfoMetadata reader = new ReadFileInfoMetadata();
        readonly Label label = new Label();
        readonly ProgressBar progressBar = new ProgressBar();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        Thread thread;

        public ReadMetaDataBox()
        {
            Text = "Sorting";
            Size = new Size(472, 114);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            label.SetBounds(12, 10, 432, 20);
            progressBar.SetBounds(12, 36, 432, 20);
            Controls.Add(label);
            Controls.Add(progressBar);
            timer.Interval = 100;
            timer.Tick += Timer_Tick;
        }

        public List<string> PathList
        {
            get { return reader.PathList; }
            set { reader.PathList = value; }
        }

        public EnumReaderFileMetaData ReadType
        {
            get { return reader.ReadType; }
            set { reader.ReadType = value; }
        }

        public List<ReadMetaData> MetaDataList { get { return reader.MetaDataList; } }
        public List<FileInfo> FileInfoList { get { return reader.FileInfoList; } }

        /// <summary>
        /// The box only shows when the reading takes longer than a moment. At startup the main window
        /// may not be active yet to own the box, so it is kept on top.
        /// </summary>
        public void Start(bool startUp)
        {
            thread = new Thread(reader.Run);
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(300))
            {
                TopMost = startUp;
                progressBar.Maximum = PathList.Count;
                UpdateProgress();
                timer.Start();
                ShowDialog();
                timer.Dispose();
                thread.Join();
            }
            Dispose();
        }

        void UpdateProgress()
        {
            progressBar.Value = Math.Min(reader.ProgressCount, progressBar.Maximum);
            label.Text = "Reading file " + reader.ProgressCount + " of " + PathList.Count + "...";
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            UpdateProgress();
            if (!thread.IsAlive)
                Close();
        }
    }
}
