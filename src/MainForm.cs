using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ModernView.Properties;
using Manina.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

namespace ModernView
{
    #region Commmon Stuff With MainForm
    public partial class MainForm : Form
    { 
        #region Commmon Stuff With MainForm Stuff
        /// <summary>
        /// Describes one background load job: how it was set up (init), what kind of work it is
        /// (task), which load request it serves (imageLoad) and whether DoWork has picked it up
        /// (isRunning). A task of NoTask marks the object as idle.
        /// </summary>
        private class WorkerObject
        {
            public EnumWorkerInit init;
            public EnumWorkerTask task;
            public EnumImageLoad imageLoad;
            public bool isRunning;

            /// <summary>
            /// A new object starts idle, with no task and an undefined load kind.
            /// </summary>
            public WorkerObject()
            {
                this.init = EnumWorkerInit.NotDef;
                this.task = EnumWorkerTask.NoTask;
                this.imageLoad = EnumImageLoad.Undefined;
                this.isRunning = false;
            }

            /// <summary>
            /// Returns the object to idle by clearing task, load kind and the running flag; the
            /// init field keeps the value it already had.
            /// </summary>
            public void Reset(EnumWorkerInit init)
            {
                this.task = EnumWorkerTask.NoTask;
                this.imageLoad = EnumImageLoad.Undefined;
                this.isRunning = false;
            }

            /// <summary>
            /// Stores a new job description; isRunning goes back to false and becomes true only
            /// once loadWorker_DoWork receives the object.
            /// </summary>
            public void Set(EnumWorkerInit init, EnumWorkerTask task, EnumImageLoad imageLoad)
            {
                this.init = init;
                this.task = task;
                this.imageLoad = imageLoad;
                this.isRunning = false;
            }
        }

        /// <summary>
        /// The job currently handed to loadWorker; its task is NoTask whenever the worker is free,
        /// and LoadFileTextureStart checks exactly that before starting a new job.
        /// </summary>
        private WorkerObject workerRun = new WorkerObject();
        /// <summary>
        /// Holds at most one request waiting for the worker to finish; a newer request overwrites
        /// it, so only the latest navigation survives while a load is running.
        /// </summary>
        private WorkerObject workerPend = new WorkerObject();
        /// <summary>
        /// Restarted at the start of each LoadFile call.
        /// </summary>
        private Stopwatch stopWatch = new Stopwatch();
        /// <summary>
        /// When true and no file list exists, the status message shows the version text rather than
        /// "Sorting..."; OnShown sets it from the startup mode.
        /// </summary>
        private bool startUpShowVersion = true;
        #endregion /Commmon Stuff With MainForm Stuff/
        #region Control Declarations
        private IContainer components;
        private OpenGLView openGLView;
        private ToolStrip iconStripMain;
        public ToolStripButton configButton;
        public ToolStripButton fitInWindowButton;
        public ToolStripButton fitToWindowButton;
        public ToolStripButton fullScreenButton;
        public ToolStripButton zoomOrigSizeButton;
        public ToolStripButton backFile;
        public ToolStripButton nextFile;
        private ToolStripButton backImage;
        private ToolStripButton nextImage;
        private ToolStripButton rotateCW;
        private ToolStripButton rotateCCW;
        private ToolStripButton helpButton;
        private OpenFileDialog openFileDialog;
        private ToolStripButton openDialogButton;
        private ToolStripButton playButton;
        private System.Windows.Forms.Timer playTimer;
        private SplitContainer splitContainerMain;
        private Panel panelThumb;
        private ToolStripStatusLabel zoom;
        private StatusStrip statusStripView;
        private ToolStripStatusLabel fileCount;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripStatusLabel message;
        private ImageListView thumbListView;
        private ExifThumbInfo thumbExifInfo;
        private ToolStripStatusLabel sizeImg;
        /// <summary>
        /// Shown in a message box when a list rebuild is refused because the worker is busy.
        /// </summary>
        private const string rebuildFileListLater = "Can't rebuild file list right now.\nTry again in a few seconds.";
        /// <summary>
        /// Placeholder for the image size label when no file is loaded or the current file failed
        /// to load.
        /// </summary>
        private const string sizeImgEmpty = "??? x ???";
        public Panel panelThumbListView;
        private ToolStripButton toggleThumbPanelButton;
        public ToolStripButton instantZoomButton;
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent; its completion event is
        /// raised back on the UI thread.
        /// </summary>
        private BackgroundWorker loadWorker;
        public ToolStripButton deleteFileButton;
        /// <summary>
        /// True from the moment a delete request is accepted until the next worker completion;
        /// while set, drops, list rebuilds, frame steps and slide show starts are refused or
        /// disabled.
        /// </summary>
        private bool deleteFileRunning = false;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton slideShowButton;
        #endregion /Control Declarations/

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns only container-registered items such as playTimer; it is disposed
            // before the base form releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// The icon strip docks at the top, the status strip at the bottom and the split container
        /// fills the rest, with the thumbnail panel (list above the metadata panel) in Panel1 and
        /// the OpenGL view in Panel2. Panel1 is fixed and its splitter cannot be dragged, so its
        /// width is only set from code through splitterDistance.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.fileCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.zoom = new System.Windows.Forms.ToolStripStatusLabel();
            this.iconStripMain = new System.Windows.Forms.ToolStrip();
            this.openDialogButton = new System.Windows.Forms.ToolStripButton();
            this.configButton = new System.Windows.Forms.ToolStripButton();
            this.helpButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toggleThumbPanelButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteFileButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.slideShowButton = new System.Windows.Forms.ToolStripButton();
            this.nextFile = new System.Windows.Forms.ToolStripButton();
            this.backFile = new System.Windows.Forms.ToolStripButton();
            this.backImage = new System.Windows.Forms.ToolStripButton();
            this.playButton = new System.Windows.Forms.ToolStripButton();
            this.nextImage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.fitInWindowButton = new System.Windows.Forms.ToolStripButton();
            this.fitToWindowButton = new System.Windows.Forms.ToolStripButton();
            this.instantZoomButton = new System.Windows.Forms.ToolStripButton();
            this.zoomOrigSizeButton = new System.Windows.Forms.ToolStripButton();
            this.rotateCCW = new System.Windows.Forms.ToolStripButton();
            this.rotateCW = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.fullScreenButton = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.playTimer = new System.Windows.Forms.Timer(this.components);
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.panelThumb = new System.Windows.Forms.Panel();
            this.panelThumbListView = new System.Windows.Forms.Panel();
            this.thumbListView = new Manina.Windows.Forms.ImageListView();
            this.statusStripView = new System.Windows.Forms.StatusStrip();
            this.sizeImg = new System.Windows.Forms.ToolStripStatusLabel();
            this.message = new System.Windows.Forms.ToolStripStatusLabel();
            this.thumbExifInfo = new ModernView.ExifThumbInfo();
            this.openGLView = new ModernView.OpenGLView();
            this.iconStripMain.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.panelThumb.SuspendLayout();
            this.panelThumbListView.SuspendLayout();
            this.statusStripView.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileCount
            // 
            this.fileCount.AutoSize = false;
            this.fileCount.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.fileCount.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.fileCount.ForeColor = System.Drawing.Color.Gainsboro;
            this.fileCount.Name = "fileCount";
            this.fileCount.Size = new System.Drawing.Size(160, 24);
            this.fileCount.Text = "99999   files (999/999)";
            // 
            // zoom
            // 
            this.zoom.AutoSize = false;
            this.zoom.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.zoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.zoom.ForeColor = System.Drawing.Color.Gainsboro;
            this.zoom.Name = "zoom";
            this.zoom.Size = new System.Drawing.Size(115, 24);
            this.zoom.Text = "Zoom:   2.400%";
            // 
            // iconStripMain
            // 
            this.iconStripMain.BackgroundImage = global::ModernView.Properties.Resources.blackGloss;
            this.iconStripMain.CanOverflow = false;
            this.iconStripMain.GripMargin = new System.Windows.Forms.Padding(0);
            this.iconStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.iconStripMain.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.iconStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openDialogButton,
            this.configButton,
            this.helpButton,
            this.toolStripSeparator1,
            this.toggleThumbPanelButton,
            this.toolStripSeparator5,
            this.deleteFileButton,
            this.toolStripSeparator2,
            this.slideShowButton,
            this.nextFile,
            this.backFile,
            this.backImage,
            this.playButton,
            this.nextImage,
            this.toolStripSeparator3,
            this.fitInWindowButton,
            this.fitToWindowButton,
            this.instantZoomButton,
            this.zoomOrigSizeButton,
            this.rotateCCW,
            this.rotateCW,
            this.toolStripSeparator4,
            this.fullScreenButton});
            this.iconStripMain.Location = new System.Drawing.Point(0, 0);
            this.iconStripMain.Name = "iconStripMain";
            this.iconStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.iconStripMain.ShowItemToolTips = false;
            this.iconStripMain.Size = new System.Drawing.Size(942, 39);
            this.iconStripMain.TabIndex = 6;
            this.iconStripMain.Text = "toolStripMain";
            // 
            // openDialogButton
            // 
            this.openDialogButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openDialogButton.Image = global::ModernView.Properties.Resources.fileopen;
            this.openDialogButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.openDialogButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openDialogButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.openDialogButton.Name = "openDialogButton";
            this.openDialogButton.Size = new System.Drawing.Size(36, 36);
            this.openDialogButton.Text = "Open";
            this.openDialogButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.openDialogButton.ToolTipText = "Load files";
            // 
            // configButton
            // 
            this.configButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.configButton.Image = global::ModernView.Properties.Resources.config;
            this.configButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.configButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.configButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.configButton.Name = "configButton";
            this.configButton.Size = new System.Drawing.Size(36, 36);
            this.configButton.Text = "Config";
            this.configButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.configButton.ToolTipText = "Configuration";
            // 
            // helpButton
            // 
            this.helpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpButton.Image = global::ModernView.Properties.Resources.help;
            this.helpButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.helpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(36, 36);
            this.helpButton.Text = "Help";
            this.helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.helpButton.ToolTipText = "Quick help";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toggleThumbPanelButton
            // 
            this.toggleThumbPanelButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toggleThumbPanelButton.Image = global::ModernView.Properties.Resources.view_left_panel;
            this.toggleThumbPanelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toggleThumbPanelButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.toggleThumbPanelButton.Name = "toggleThumbPanelButton";
            this.toggleThumbPanelButton.Size = new System.Drawing.Size(36, 36);
            this.toggleThumbPanelButton.Text = "Thumbs";
            this.toggleThumbPanelButton.ToolTipText = "Toggle thumb panel";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // deleteFileButton
            // 
            this.deleteFileButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteFileButton.Image = ((System.Drawing.Image)(resources.GetObject("deleteFileButton.Image")));
            this.deleteFileButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteFileButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteFileButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.deleteFileButton.Name = "deleteFileButton";
            this.deleteFileButton.Size = new System.Drawing.Size(36, 36);
            this.deleteFileButton.Text = "Del";
            this.deleteFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.deleteFileButton.ToolTipText = "Delete file";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // slideShowButton
            // 
            this.slideShowButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.slideShowButton.Image = ((System.Drawing.Image)(resources.GetObject("slideShowButton.Image")));
            this.slideShowButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.slideShowButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.slideShowButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.slideShowButton.Name = "slideShowButton";
            this.slideShowButton.Size = new System.Drawing.Size(36, 36);
            this.slideShowButton.Text = "Play";
            this.slideShowButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.slideShowButton.ToolTipText = "Start/stop slide show";
            // 
            // nextFile
            // 
            this.nextFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nextFile.Image = global::ModernView.Properties.Resources.nextFile;
            this.nextFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.nextFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nextFile.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.nextFile.Name = "nextFile";
            this.nextFile.Size = new System.Drawing.Size(36, 36);
            this.nextFile.Text = "Next";
            this.nextFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.nextFile.ToolTipText = "Next file";
            // 
            // backFile
            // 
            this.backFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.backFile.Image = global::ModernView.Properties.Resources.backFile;
            this.backFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.backFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.backFile.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.backFile.Name = "backFile";
            this.backFile.Size = new System.Drawing.Size(36, 36);
            this.backFile.Text = "Prev";
            this.backFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.backFile.ToolTipText = "Previous file";
            // 
            // backImage
            // 
            this.backImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.backImage.Enabled = false;
            this.backImage.Image = global::ModernView.Properties.Resources.backImage;
            this.backImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.backImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.backImage.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.backImage.Name = "backImage";
            this.backImage.Size = new System.Drawing.Size(36, 36);
            this.backImage.Text = "Img–";
            this.backImage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.backImage.ToolTipText = "Previous frame/image";
            // 
            // playButton
            // 
            this.playButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.playButton.Enabled = false;
            this.playButton.Image = global::ModernView.Properties.Resources.playFramesNew;
            this.playButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.playButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.playButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.playButton.Name = "playButton";
            this.playButton.Size = new System.Drawing.Size(36, 36);
            this.playButton.Text = "Play";
            this.playButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.playButton.ToolTipText = "Toggle play/stop images";
            // 
            // nextImage
            // 
            this.nextImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nextImage.Enabled = false;
            this.nextImage.Image = global::ModernView.Properties.Resources.nextImage;
            this.nextImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.nextImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nextImage.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.nextImage.Name = "nextImage";
            this.nextImage.Size = new System.Drawing.Size(36, 36);
            this.nextImage.Text = "Img+";
            this.nextImage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.nextImage.ToolTipText = "Next frame/image";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // fitInWindowButton
            // 
            this.fitInWindowButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fitInWindowButton.Image = global::ModernView.Properties.Resources.zoomFitIn;
            this.fitInWindowButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fitInWindowButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fitInWindowButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.fitInWindowButton.Name = "fitInWindowButton";
            this.fitInWindowButton.Size = new System.Drawing.Size(36, 36);
            this.fitInWindowButton.Text = "Fit in";
            this.fitInWindowButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.fitInWindowButton.ToolTipText = "Fit in window (best fit image)";
            // 
            // fitToWindowButton
            // 
            this.fitToWindowButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fitToWindowButton.Image = global::ModernView.Properties.Resources.zoomFitTo;
            this.fitToWindowButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fitToWindowButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fitToWindowButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.fitToWindowButton.Name = "fitToWindowButton";
            this.fitToWindowButton.Size = new System.Drawing.Size(36, 36);
            this.fitToWindowButton.Text = "Fit to";
            this.fitToWindowButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.fitToWindowButton.ToolTipText = "Fit to window (best fit width or height)";
            // 
            // instantZoomButton
            // 
            this.instantZoomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.instantZoomButton.Image = global::ModernView.Properties.Resources.zoomInstant;
            this.instantZoomButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.instantZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.instantZoomButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.instantZoomButton.Name = "instantZoomButton";
            this.instantZoomButton.Size = new System.Drawing.Size(36, 36);
            this.instantZoomButton.Text = "Instant";
            this.instantZoomButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.instantZoomButton.ToolTipText = "Instant zoom";
            // 
            // zoomOrigSizeButton
            // 
            this.zoomOrigSizeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomOrigSizeButton.Image = global::ModernView.Properties.Resources.viewmag100;
            this.zoomOrigSizeButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.zoomOrigSizeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomOrigSizeButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.zoomOrigSizeButton.Name = "zoomOrigSizeButton";
            this.zoomOrigSizeButton.Size = new System.Drawing.Size(36, 36);
            this.zoomOrigSizeButton.Text = "100%";
            this.zoomOrigSizeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.zoomOrigSizeButton.ToolTipText = "Actual image size (zoom 100%)";
            // 
            // rotateCCW
            // 
            this.rotateCCW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rotateCCW.Image = global::ModernView.Properties.Resources.rotate_ccw;
            this.rotateCCW.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.rotateCCW.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rotateCCW.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.rotateCCW.Name = "rotateCCW";
            this.rotateCCW.Size = new System.Drawing.Size(36, 36);
            this.rotateCCW.Text = "CCW";
            this.rotateCCW.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.rotateCCW.ToolTipText = "Rotate 90 degree counter clockwise";
            // 
            // rotateCW
            // 
            this.rotateCW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rotateCW.Image = global::ModernView.Properties.Resources.rotate_cw;
            this.rotateCW.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.rotateCW.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rotateCW.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.rotateCW.Name = "rotateCW";
            this.rotateCW.Size = new System.Drawing.Size(36, 36);
            this.rotateCW.Text = "CW";
            this.rotateCW.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.rotateCW.ToolTipText = "Rotate 90 degree clockwise";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // fullScreenButton
            // 
            this.fullScreenButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fullScreenButton.Image = global::ModernView.Properties.Resources.fullscreen;
            this.fullScreenButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fullScreenButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fullScreenButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.fullScreenButton.Name = "fullScreenButton";
            this.fullScreenButton.Size = new System.Drawing.Size(36, 36);
            this.fullScreenButton.Text = "Fullscreen";
            this.fullScreenButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.fullScreenButton.ToolTipText = "Toogle fullscreen";
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            this.openFileDialog.Multiselect = true;
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
            // 
            // playTimer
            // 
            this.playTimer.Tick += new System.EventHandler(this.playTimer_Tick);
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerMain.IsSplitterFixed = true;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 39);
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.panelThumb);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.openGLView);
            this.splitContainerMain.Size = new System.Drawing.Size(942, 591);
            this.splitContainerMain.SplitterDistance = 176;
            this.splitContainerMain.SplitterWidth = 1;
            this.splitContainerMain.TabIndex = 7;
            this.splitContainerMain.TabStop = false;
            // 
            // panelThumb
            // 
            this.panelThumb.BackColor = System.Drawing.Color.White;
            this.panelThumb.Controls.Add(this.panelThumbListView);
            this.panelThumb.Controls.Add(this.thumbExifInfo);
            this.panelThumb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelThumb.Location = new System.Drawing.Point(0, 0);
            this.panelThumb.Name = "panelThumb";
            this.panelThumb.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panelThumb.Size = new System.Drawing.Size(176, 591);
            this.panelThumb.TabIndex = 0;
            // 
            // panelThumbListView
            // 
            this.panelThumbListView.Controls.Add(this.thumbListView);
            this.panelThumbListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelThumbListView.Location = new System.Drawing.Point(0, 0);
            this.panelThumbListView.Name = "panelThumbListView";
            this.panelThumbListView.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panelThumbListView.Size = new System.Drawing.Size(175, 428);
            this.panelThumbListView.TabIndex = 2;
            // 
            // thumbListView
            // 
            this.thumbListView.AllowCheckBoxClick = false;
            this.thumbListView.AllowColumnClick = false;
            this.thumbListView.AllowColumnResize = false;
            this.thumbListView.AutoRotateThumbnails = false;
            this.thumbListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.thumbListView.CacheLimit = "300MB";
            this.thumbListView.ColumnHeaderFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.thumbListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbListView.GroupHeaderFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.thumbListView.Location = new System.Drawing.Point(0, 0);
            this.thumbListView.MultiSelect = false;
            this.thumbListView.Name = "thumbListView";
            this.thumbListView.PersistentCacheFile = "";
            this.thumbListView.PersistentCacheSize = ((long)(100));
            this.thumbListView.RetryOnError = false;
            this.thumbListView.Size = new System.Drawing.Size(175, 427);
            this.thumbListView.TabIndex = 0;
            this.thumbListView.TabStop = false;
            this.thumbListView.ThumbnailSize = new System.Drawing.Size(20, 20);
            // 
            // statusStripView
            // 
            this.statusStripView.BackColor = System.Drawing.Color.Black;
            this.statusStripView.GripMargin = new System.Windows.Forms.Padding(0);
            this.statusStripView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileCount,
            this.sizeImg,
            this.zoom,
            this.message});
            this.statusStripView.Location = new System.Drawing.Point(0, 630);
            this.statusStripView.Name = "statusStripView";
            this.statusStripView.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStripView.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.statusStripView.Size = new System.Drawing.Size(942, 29);
            this.statusStripView.SizingGrip = false;
            this.statusStripView.TabIndex = 4;
            this.statusStripView.Text = "statusStripView";
            // 
            // sizeImg
            // 
            this.sizeImg.AutoSize = false;
            this.sizeImg.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.sizeImg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.sizeImg.ForeColor = System.Drawing.Color.Gainsboro;
            this.sizeImg.Name = "sizeImg";
            this.sizeImg.Size = new System.Drawing.Size(116, 24);
            this.sizeImg.Text = "99999  x  99999";
            // 
            // message
            // 
            this.message.BackColor = System.Drawing.Color.Black;
            this.message.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.message.ForeColor = System.Drawing.Color.Gainsboro;
            this.message.Name = "message";
            this.message.Size = new System.Drawing.Size(534, 24);
            this.message.Spring = true;
            this.message.Text = "Message";
            this.message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // thumbExifInfo
            // 
            this.thumbExifInfo.BackColor = System.Drawing.Color.Black;
            this.thumbExifInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.thumbExifInfo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.thumbExifInfo.ForeColor = System.Drawing.Color.Gainsboro;
            this.thumbExifInfo.Location = new System.Drawing.Point(0, 428);
            this.thumbExifInfo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.thumbExifInfo.Name = "thumbExifInfo";
            this.thumbExifInfo.Size = new System.Drawing.Size(175, 163);
            this.thumbExifInfo.TabIndex = 3;
            this.thumbExifInfo.TabStop = false;
            // 
            // openGLView
            // 
            this.openGLView.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.openGLView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.openGLView.FullScreenMode = false;
            this.openGLView.Location = new System.Drawing.Point(0, 0);
            this.openGLView.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.openGLView.Name = "openGLView";
            this.openGLView.ResizeLoop = false;
            this.openGLView.Size = new System.Drawing.Size(765, 591);
            this.openGLView.TabIndex = 2;
            this.openGLView.TabStop = false;
            this.openGLView.TwinScreenMode = false;
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(942, 659);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.statusStripView);
            this.Controls.Add(this.iconStripMain);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ModernView";
            this.iconStripMain.ResumeLayout(false);
            this.iconStripMain.PerformLayout();
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.panelThumb.ResumeLayout(false);
            this.panelThumbListView.ResumeLayout(false);
            this.statusStripView.ResumeLayout(false);
            this.statusStripView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion /Windows Form Designer generated code/
    }
    #endregion /Commmon Stuff With MainForm/

    #region ModernView Logic
    public partial class MainForm : Form
    {
        /// <summary>
        /// Owns the file list and the current TexImg; nearly every navigation step asks it for the
        /// file or frame to show next.
        /// </summary>
        private ManageImageTexture manageTex;
        /// <summary>
        /// Non-null only while the configuration window exists; configForm_FormClosing sets it back
        /// to null.
        /// </summary>
        private ConfigForm configForm;
        /// <summary>
        /// Created by FreeControls the first time full screen is entered and then kept, hidden
        /// while not in use.
        /// </summary>
        private FullScreenForm fullScreenForm;
        private KeyMouseMap keyMouseMap;
        /// <summary>
        /// Last non-minimized window state, used to restore the main window after it was minimized.
        /// </summary>
        private FormWindowState restoreWindowState;
        /// <summary>
        /// Set once in OnLoad; before that, loads run synchronously and resizes do not write the
        /// OpenMaximized setting.
        /// </summary>
        private bool isReady = false;
        /// <summary>
        /// Full path of the file last uploaded to the view; a TexImg whose LoadFullName differs
        /// counts as not yet shown, so its view state is not saved and its frames cannot be stepped
        /// or played.
        /// </summary>
        private string currentFileName = string.Empty;
        private string messageInfoText = string.Empty;
        /// <summary>
        /// Command-line arguments, read once in OnShown and set to null there.
        /// </summary>
        public string[] Args;
        public delegate void ProcessParametersDelegate(object sender, string[] args);
        /// <summary>
        /// Set by a left double-click so the ItemClick raised by the same gesture does not load a
        /// file; cleared on the following mouse up.
        /// </summary>
        private bool blockThumbItemClick = false;
        /// <summary>
        /// Target width of the thumbnail column computed by ApplySettings; always an odd number.
        /// </summary>
        private int splitterDistance;
        /// <summary>
        /// Widest the thumbnail column may become: the narrowest screen working area minus 200
        /// pixels.
        /// </summary>
        private int maxThumbControlWidth = 0;
        private int verticalScrollBarWidth;
        /// <summary>
        /// Screen count at the last computation of maxThumbControlWidth, so the width is recomputed
        /// after displays are added or removed.
        /// </summary>
        private int oldScreenCount = 0;
        /// <summary>
        /// Set only while full screen spans all displays: the screens whose corner matches the
        /// virtual desktop's top-left or bottom-left corner, used to place the strips and the sort
        /// box on one physical screen.
        /// </summary>
        private Screen topLeftScreen = null;
        private Screen bottomLeftScreen = null;
        /// <summary>
        /// Blocks ShowFileDialog from being entered again while the modal dialog is open.
        /// </summary>
        private bool fileDialogIsShown = false;
        private bool configDialogIsShown = false;

        /// <summary>
        /// Set when a slide show starts, or when playTimer_Tick reaches the last frame while the
        /// slide show timer still runs; IsPlayingAndNotRewinded reports false while it is set.
        /// </summary>
        private bool playRewinded;
        private bool slideShowEnable;
        /// <summary>
        /// Doubles every frame delay in GetFrameDelay; any load other than PlayNextImage clears it.
        /// </summary>
        private bool halfPlaySpeed;
        /// <summary>
        /// Starting at int.MaxValue makes the first UpdateMessageInfoText call always set the
        /// status strip height, since any line count and font height compare as different.
        /// </summary>
        private int lastMessageLineCount = int.MaxValue;
        private int lastFontHeight = int.MaxValue;

        /// <summary>
        /// The order matters: InitializeComponent creates the controls, manageTex needs the
        /// thumbnail list, and ApplySettings runs once manageTex exists so it can lay out the
        /// thumbnail panel, before openGLView.Init receives the shared key and mouse map. Event
        /// handlers are attached last, so none of them run during this setup.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // Cached once; ApplySettings adds it to the thumbnail column width.
            this.verticalScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
            this.keyMouseMap = new KeyMouseMap();
            this.thumbListView.SetRenderer(new Manina.Windows.Forms.ImageListViewRenderers.DefaultRenderer());
            this.thumbListView.Colors = Manina.Windows.Forms.ImageListViewColor.DarkNoBorder;
            this.manageTex = new ManageImageTexture(this.thumbListView, this);

            this.loadWorker = new System.ComponentModel.BackgroundWorker();
            this.loadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.loadWorker_DoWork);
            this.loadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.loadWorker_RunWorkerCompleted);

            this.ApplySettings();
            this.openGLView.Init(this.keyMouseMap);
            this.IconButtonHandler();

            this.openGLView.ZoomChanged += new OpenGLView.ZoomChangedHandler(this.openGLView_ZoomChanged);
            this.openGLView.LockZoomChanged += new OpenGLView.LockZoomChangedHandler(this.openGLView_LockZoomChanged);
            this.openGLView.RotateSizeChanged += new OpenGLView.RotateSizeChangedHandler(this.openGLView_RotateSizeChanged);

            this.thumbListView.MouseLeave += new System.EventHandler(this.thumbListView_MouseLeave);
            this.thumbListView.MouseDoubleClick += new MouseEventHandler(this.thumbListView_MouseDoubleClick);
            this.thumbListView.MouseDown += new MouseEventHandler(this.thumbListView_MouseDown);
            this.thumbListView.MouseUp += new MouseEventHandler(this.thumbListView_MouseUp);
            this.thumbListView.ItemClick += new ItemClickEventHandler(this.thumbListView_ItemClick);
            this.thumbListView.SelectionChanged += new System.EventHandler(this.thumbListView_SelectionChanged);
            this.thumbListView.PreviewKeyDown += new PreviewKeyDownEventHandler(this.thumbListView_PreviewKeyDown);
            this.thumbListView.KeyDown += new KeyEventHandler(this.thumbListView_KeyDown);
            this.thumbListView.KeyUp += new KeyEventHandler(this.thumbListView_KeyUp);
            this.thumbListView.VisibleChanged += new System.EventHandler(this.thumbListView_VisibleChanged);
            this.thumbListView.LostFocus += thumbListView_LostFocus;
            this.thumbListView.MouseEnter += new System.EventHandler(this.thumbListView_MouseEnter);
            this.thumbExifInfo.MouseEnter += new System.EventHandler(this.thumbExifInfo_MouseEnter);
            this.openGLView.MouseEnter += new System.EventHandler(this.openGLView_MouseEnter);
            this.iconStripMain.MouseEnter += new System.EventHandler(this.iconStripMain_MouseEnter);
            this.iconStripMain.MouseLeave += new System.EventHandler(this.iconStripMain_MouseLeave);
            this.iconStripMain.PreviewKeyDown += new PreviewKeyDownEventHandler(this.iconStripMain_PreviewKeyDown);
            this.iconStripMain.SizeChanged += iconStripMain_SizeChanged;
            this.thumbExifInfo.MouseClick += new MouseEventHandler(this.thumbExifInfo_MouseClick);
            this.statusStripView.SizeChanged += new System.EventHandler(this.statusStripView_SizeChanged);
        }

        /// <summary>
        /// In full screen the icon strip floats over the picture; it is hidden here only once the
        /// cursor has left the full-screen form altogether.
        /// </summary>
        private void iconStripMain_MouseLeave(object sender, EventArgs e)
        {
            if (this.openGLView.FullScreenMode && !this.CursorInsideFullScreen())
                this.HideIconStrip();
        }

        /// <summary>
        /// Same rule for the floating thumbnail panel in full screen.
        /// </summary>
        private void thumbListView_MouseLeave(object sender, EventArgs e)
        {
            if (this.openGLView.FullScreenMode && !this.CursorInsideFullScreen())
                this.HideThumbView();
        }

        private void iconStripMain_SizeChanged(object sender, EventArgs e)
        {
            iconStripMain.Refresh();
        }

        /// <summary>
        /// Repaints the strip right away whenever its height changes, which happens when the
        /// message wraps onto more or fewer lines.
        /// </summary>
        private void statusStripView_SizeChanged(object sender, EventArgs e)
        {
            statusStripView.Refresh();
        }

        /// <summary>
        /// Space without modifiers on the icon strip moves keyboard focus to the thumbnail list.
        /// </summary>
        private void iconStripMain_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Modifiers == Keys.None && e.KeyCode == Keys.Space)
                this.thumbListView.Select();
        }

        /// <summary>
        /// The view sees every press first; focus moves to the list only when no key or mouse
        /// action is locked in the key map.
        /// </summary>
        private void thumbListView_MouseDown(object sender, MouseEventArgs e)
        {
            this.openGLView.ThumbMouseDown(e);
            if (this.keyMouseMap.GetLockedAction == Actions.Undefined && !this.thumbListView.Focused)
                this.thumbListView.Select();
        }

        /// <summary>
        /// After a double-click the thumbnail click was ignored, so the selection is moved back to
        /// the current file and the block is lifted.
        /// </summary>
        private void thumbListView_MouseUp(object sender, MouseEventArgs e)
        {
            this.openGLView.ThumbMouseUp(e);
            if (this.blockThumbItemClick)
            {
                this.manageTex.SelectThumb();
                this.blockThumbItemClick = false;
            }
        }

        /// <summary>
        /// A left double-click toggles full screen when the setting allows it; setting the block
        /// keeps the same gesture's item click from loading the clicked thumbnail.
        /// </summary>
        private void thumbListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!Settings.Default.DoubleClickEnabled || e.Button != MouseButtons.Left)
                return;

            this.blockThumbItemClick = true;
            this.openGLView.DoActions(Actions.ToggleFullScreen, EnumZoomMode.KeepCurrent);
        }

        /// <summary>
        /// Clicking the thumbnail of the shown file does nothing; any other thumbnail saves the
        /// view state of the file being left, stops the slide show and starts a full load of the
        /// clicked file.
        /// </summary>
        private void thumbListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.blockThumbItemClick)
                return;
            if (this.manageTex.CurrentFile.LoadFullName == e.Item.FileName)
                return;

            this.SaveCurrentFileState(this.manageTex.CurrentFile);
            this.StopSlideShow();
            this.manageTex.SetCurrent(e.Item.FileName);
            this.LoadFileTextureStart(EnumImageLoad.LoadFile);
        }

        private void thumbListView_SelectionChanged(object sender, EventArgs e)
        {
            this.manageTex.ThumbChangedEvent();
        }

        private void thumbListView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            this.openGLView.ThumbKeyDown(e);
        }

        /// <summary>
        /// F10 without modifiers is marked handled so the list takes no further action on it.
        /// </summary>
        private void thumbListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.None && e.KeyCode == Keys.F10)
                e.Handled = true;
        }

        private void thumbListView_KeyUp(object sender, KeyEventArgs e)
        {
            this.openGLView.ThumbKeyUp(e);
        }

        /// <summary>
        /// Once the form is ready, losing focus on the list calls the view's ResetByEvent, except
        /// during a slide show.
        /// </summary>
        private void thumbListView_LostFocus(object sender, EventArgs e)
        {
            base.OnLostFocus(e);
            if (this.isReady && !this.openGLView.SlideShowActive)
                this.openGLView.ResetByEvent();
        }

        /// <summary>
        /// Becoming visible moves the list's selection to the current file and repaints it.
        /// </summary>
        private void thumbListView_VisibleChanged(object sender, EventArgs e)
        {
            if (this.thumbListView.Visible)
            {
                this.manageTex.SelectThumb();
                this.thumbListView.Refresh();
            }
        }

        /// <summary>
        /// Focus follows the mouse onto the view; in twin-screen mode the view lives on the
        /// full-screen form, so that form is activated first when focus sat on a main-window
        /// control.
        /// </summary>
        private void openGLView_MouseEnter(object sender, System.EventArgs e)
        {
            if (!this.openGLView.Focused)
            {
                if (this.openGLView.TwinScreenMode && (this.thumbListView.Focused || this.thumbExifInfo.Focused || this.iconStripMain.Focused || this.Focused))
                    this.fullScreenForm.Activate();
                this.openGLView.Select();
            }
        }

        /// <summary>
        /// Focus follows the mouse onto the icon strip when no key or mouse action is locked, or
        /// during a slide show; the main form is activated first when focus was on the list, the
        /// metadata panel or the view.
        /// </summary>
        private void iconStripMain_MouseEnter(object sender, System.EventArgs e)
        {
            if (!this.iconStripMain.Focused && (this.keyMouseMap.GetLockedAction == Actions.Undefined || this.openGLView.SlideShowActive))
            {
                if (this.thumbListView.Focused || this.thumbExifInfo.Focused || this.openGLView.Focused)
                    this.Activate();
                this.iconStripMain.Select();
            }
        }

        /// <summary>
        /// Focus follows the mouse onto the thumbnail list when no action is locked or the view
        /// reports a keyboard or mouse action; the main form is activated first if the view or the
        /// full-screen form held focus.
        /// </summary>
        private void thumbListView_MouseEnter(object sender, System.EventArgs e)
        {
            if (!this.thumbListView.Focused)
            {
                if (this.openGLView.TwinScreenMode && this.openGLView.SlideShowActive && (this.thumbListView.Focused || this.thumbExifInfo.Focused || this.iconStripMain.Focused || this.Focused))
                {
                    this.fullScreenForm.Activate();
                    this.openGLView.Select();
                }

                if ((this.keyMouseMap.GetLockedAction == Actions.Undefined) || this.openGLView.IsKeyboardMouseAction)
                {
                    if (this.openGLView.Focused || (this.openGLView.FullScreenMode && this.fullScreenForm.Focused))
                        this.Activate();
                    this.thumbListView.Select();
                }
            }
        }

        /// <summary>
        /// Hovering the metadata panel with no locked action reselects the current thumbnail and
        /// puts focus on the list, activating the main form first in twin-screen mode when the view
        /// side had focus.
        /// </summary>
        private void thumbExifInfo_MouseEnter(object sender, EventArgs e)
        {
            if (this.keyMouseMap.GetLockedAction == Actions.Undefined)
            {
                if (this.openGLView.TwinScreenMode && (this.openGLView.Focused || this.fullScreenForm.Focused))
                    this.Activate();
                this.manageTex.SelectThumb();
                this.thumbListView.Select();
            }
        }

        /// <summary>
        /// A click on the metadata panel during a slide show calls the view's ResetByEvent.
        /// </summary>
        private void thumbExifInfo_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.openGLView.SlideShowActive)
                this.openGLView.ResetByEvent();
        }

        public void CheckFocusDebug()
        {
            if (this.Focused)
                return;
            if (this.thumbListView.Focused)
                return;
            if (this.thumbExifInfo.Focused)
                return;
            if (this.iconStripMain.Focused)
                return;
            if (this.statusStripView.Focused)
                return;
            if (this.splitContainerMain.Focused)
                return;
            if (openGLView.Focused)
                return;
            if (fullScreenForm != null)
                if (fullScreenForm.Focused)
                    return;
        }

        /// <summary>
        /// The four Select...Thumb methods follow the pattern of a thumbnail click: save the state
        /// of the file being left, stop the slide show, move manageTex to the new current file and
        /// start a full load; with no file list they do nothing.
        /// </summary>
        public void SelectFirstThumb()
        {
            this.CheckFocusDebug();

            if (this.manageTex.HasImageList)
            {
                this.SaveCurrentFileState(this.manageTex.CurrentFile);
                this.StopSlideShow();
                this.manageTex.SetFirstCurrent();
                this.LoadFileTextureStart(EnumImageLoad.LoadFile);
            }
        }

        public void SelectLastThumb()
        {
            if (this.manageTex.HasImageList)
            {
                this.SaveCurrentFileState(this.manageTex.CurrentFile);
                this.StopSlideShow();
                this.manageTex.SetLastCurrent();
                this.LoadFileTextureStart(EnumImageLoad.LoadFile);
            }
        }

        public void SelectNextFolderThumb()
        {
            if (this.manageTex.HasImageList)
            {
                this.SaveCurrentFileState(this.manageTex.CurrentFile);
                this.StopSlideShow();
                this.manageTex.SetNextFolderCurrent();
                this.LoadFileTextureStart(EnumImageLoad.LoadFile);
            }
        }

        public void SelectPreviousFolderThumb()
        {
            if (this.manageTex.HasImageList)
            {
                this.SaveCurrentFileState(this.manageTex.CurrentFile);
                this.StopSlideShow();
                this.manageTex.SetPreviousFolderCurrent();
                this.LoadFileTextureStart(EnumImageLoad.LoadFile);
            }
        }

        public void ClearMetadataInfo()
        {
            this.thumbExifInfo.Clear();
        }

        /// <summary>
        /// Recomputes the thumbnail column from the settings: thumbnail size, column count and
        /// pixel width, then applies them to the split container, the panel and the list.
        /// </summary>
        public void ApplySettings()
        {
            this.thumbExifInfo.Visible = Settings.Default.ShowExifInfo;

            // Example: screens with working areas 1920 and 1280 pixels wide give 1280 - 200 =
            // 1080.
            if (maxThumbControlWidth == 0 || oldScreenCount != Screen.AllScreens.Length)
            {
                oldScreenCount = Screen.AllScreens.Length;

                int minWidth = int.MaxValue;
                foreach (Screen scrn in Screen.AllScreens)
                    if (scrn.WorkingArea.Width < minWidth)
                        minWidth = scrn.WorkingArea.Width;

                maxThumbControlWidth = minWidth - 200;
            }

            // Sizes come from index tables in ConfigForm; for example a height of 100 with an
            // aspect of 1.5 gives a width of 150.
            int thumbHeight = ConfigForm.thumbHeightList[Settings.Default.ThumbHeightIndex];
            int thumbWidth = (int)Math.Round(thumbHeight * ConfigForm.thumbAspectList[Settings.Default.ThumbAspectIndex]);

            int controlWidth = 0;
            int numberColumns = 0;
            // Full screen may use its own column count; 0 there means the window count applies.
            if (this.openGLView.FullScreenMode && Settings.Default.NumberThumbColsFullscreen != 0)
                numberColumns = Settings.Default.NumberThumbColsFullscreen;
            else
                numberColumns = Settings.Default.NumberThumbColsWindow;

            // Tries the requested column count first and drops one column at a time until the
            // width fits; each column takes the thumbnail width plus 12 pixels. Example: 4 columns
            // of 150 give 648, and with a limit of 600 the loop settles on 3 columns at 486. A
            // single column is kept even if too wide, and a count of 0 leaves the width at 0.
            for (int i = numberColumns; i >= 1; i--)
            {
                controlWidth = i * (thumbWidth + 12);
                if (controlWidth <= this.maxThumbControlWidth)
                    break;
            }

            // Adds the scroll bar and 3 pixels, then forces an odd width: with a 17-pixel scroll
            // bar, 486 gives 506, which becomes 505, while an odd sum stays unchanged.
            int width = controlWidth + this.verticalScrollBarWidth + 3;
            this.splitterDistance = width - (width + 1) % 2;

            // The full-screen bounds can depend on the settings just read, so they are recomputed
            // before the panel uses them.
            this.SetFullscreenDisplay();

            if (this.manageTex != null)
            {
                this.UpdateStatusThumbPanel();
                // The thumbnail size is assigned only when it differs, and the list is then
                // reselected on the current file.
                if (this.thumbListView.ThumbnailSize.Height != thumbHeight || this.thumbListView.ThumbnailSize.Width != thumbWidth)
                {
                    this.thumbListView.ThumbnailSize = new Size(thumbWidth, thumbHeight);
                    this.manageTex.SelectThumb();
                }
            }
        }

        /// <summary>
        /// Shows or collapses the thumbnail column, sets its width and the metadata panel height,
        /// and updates the delete and thumb-panel buttons. In twin-screen mode the collapse state
        /// and splitter are left untouched and only the metadata height is adjusted.
        /// </summary>
        private void UpdateStatusThumbPanel()
        {
            if (this.manageTex.HasImageList)
            {
                // With files, the column is collapsed only when the user hid it and the window is
                // not in full screen; without files it is always collapsed.
                if (!this.openGLView.TwinScreenMode)
                    this.splitContainerMain.Panel1Collapsed = !Settings.Default.ShowThumbPanel && !this.openGLView.FullScreenMode;
            }
            else
            {
                if (!this.openGLView.TwinScreenMode)
                    this.splitContainerMain.Panel1Collapsed = true;
            }

            if (!this.openGLView.TwinScreenMode)    // window mode
            {
                // SplitContainer limits SplitterDistance by its current width, so the container is
                // widened to the screen width, the distance set and the old width restored, all
                // with layout suspended.
                if (this.splitContainerMain.SplitterDistance != this.splitterDistance)
                {
                    this.SuspendLayout();
                    int width = this.splitContainerMain.Width;
                    this.splitContainerMain.Width = Screen.FromControl(this).Bounds.Width;
                    this.splitContainerMain.SplitterDistance = this.splitterDistance;
                    this.splitContainerMain.Width = width;
                    this.ResumeLayout(false);
                }
                // The panel width is compared with one extra pixel in window mode and none in full
                // screen; on a mismatch it is set to splitterDistance.
                int rightSpace = this.openGLView.FullScreenMode ? 0 : 1;
                if ((this.panelThumb.Width + rightSpace) != this.splitterDistance)
                    this.panelThumb.Width = this.splitterDistance;

                // Narrow columns get 10 lines of metadata, wider ones 5; with a 20-pixel font that
                // is 205 or 105 pixels.
                int colLines = splitterDistance < ExifThumbInfo.widthSwitch ? 10 : 5;
                int exifInfoHeight = colLines * this.Font.Height + 5;
                if (this.thumbExifInfo.Height != exifInfoHeight)
                    this.thumbExifInfo.Height = exifInfoHeight;

                this.manageTex.SelectThumb();
            }
            else    // twinscreen mode
            {
                // In twin-screen mode the main window's client width decides the line count
                // instead of the splitter.
                int colLines = this.ClientSize.Width - 1 < ExifThumbInfo.widthSwitch ? 10 : 5;
                int exifInfoHeight = colLines * this.Font.Height + 5;
                if (this.thumbExifInfo.Height != exifInfoHeight)
                    this.thumbExifInfo.Height = exifInfoHeight;
            }

            // Delete is offered only with a file list and no running slide show; the thumb-panel
            // toggle only outside full screen.
            this.deleteFileButton.Enabled = this.manageTex.HasImageList && !this.slideShowEnable;
            this.toggleThumbPanelButton.Enabled = this.manageTex.HasImageList && !this.openGLView.FullScreenMode;
            if (!this.splitContainerMain.Panel1Collapsed)
                this.toggleThumbPanelButton.CheckState = CheckState.Checked;
            else
                this.toggleThumbPanelButton.CheckState = CheckState.Unchecked;

            // The one-pixel bottom padding separates the list from the metadata panel only while
            // that panel is shown.
            if (Settings.Default.ShowExifInfo)
                this.panelThumbListView.Padding = new Padding(0, 0, 0, 1);
            else
                this.panelThumbListView.Padding = new Padding(0, 0, 0, 0);
        }

        /// <summary>
        /// The first load happens here with a one-element array whose only entry is null, before
        /// the window is visible; isReady becomes true only afterwards, so this load runs
        /// synchronously.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.manageTex.BuildNewFileList(new string[1]);
            this.LoadFileTextureStart(EnumImageLoad.LoadFile);

            if (!isReady)
            {
                this.isReady = true;
                if (Settings.Default.OpenMaximized)
                    this.WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// Startup once the window is shown: decide whether to reopen the last directory, load an
        /// empty list and process pending window messages so the empty view appears, then build the
        /// real list from the arguments or the last directory and load its current file.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            bool noStartParameters = this.Args.Length == 0;
            EnumStartUpMode startUpMode = (EnumStartUpMode)Settings.Default.StartupIndex;

            // The last directory is reused only without command-line arguments, with the default
            // startup mode and a stored directory.
            bool startUpLastDir = noStartParameters && startUpMode == EnumStartUpMode.Default && Settings.Default.LastDirectory != string.Empty;
            bool startUpOpenFileExplorer = noStartParameters && startUpMode == EnumStartUpMode.OpenFileExplorer;

            // Without arguments the version is shown until files arrive, except when the last
            // directory is about to be opened.
            this.startUpShowVersion = startUpLastDir ? false : noStartParameters;

            this.manageTex.BuildNewFileList(new string[0]);
            this.LoadFileTextureStart(EnumImageLoad.LoadFile);
            Application.DoEvents();

            if (startUpLastDir)
            {
                Args = new string[] { Settings.Default.LastDirectory };
            }
            // Args may still be empty here, in which case the list built from it has no files.
            this.manageTex.BuildNewFileList(Args);

            FileListSort.startUp = false;
            this.Args = null;
            this.LoadFileTextureStart(EnumImageLoad.LoadFile);

            // In the file-explorer startup mode the open dialog follows the first load.
            if (startUpOpenFileExplorer)
                this.ShowFileDialog();
        }

        /// <summary>
        /// Handles a later set of arguments: brings forward the full-screen form or restores the
        /// window state, then rebuilds the list if any names were given. Nothing happens before
        /// OnLoad has run or when args is null.
        /// </summary>
        public void ProcessParameters(object sender, string[] args)
        {
            if (args != null && this.openGLView != null && this.isReady)
            {
                if (this.openGLView.FullScreenMode && !this.openGLView.TwinScreenMode)
                    this.fullScreenForm.Select();
                else
                    this.WindowState = this.restoreWindowState;

                if (args.Length != 0)
                    this.BuildListLoadSequence(args);

                this.UpdateStatusThumbPanel();
            }
        }

        /// <summary>
        /// Attached to the full-screen form's drag events so drops there reuse the main form's
        /// logic.
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            this.OnDragEnter(e);
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            this.OnDragDropAll(e);
        }

        /// <summary>
        /// Drops are refused while a delete is running, and accepted only when the dropped file
        /// list passes FileExtensions.ExtensionAccepted.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            if (this.deleteFileRunning)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (!FileExtensions.ExtensionAccepted((string[])e.Data.GetData(DataFormats.FileDrop)))
                    e.Effect = DragDropEffects.None;
                else
                    e.Effect = DragDropEffects.All;
            }
            else
                e.Effect = DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            this.OnDragDropAll(e);
        }

        private void OnDragDropAll(DragEventArgs e)
        {
            this.BuildListLoadSequence((string[])e.Data.GetData(DataFormats.FileDrop));
        }

        /// <summary>
        /// Rebuilds the list through BuildNewFileListUseOriginal, but only while the worker is
        /// idle; otherwise a message box asks to try again. Any queued request is dropped and the
        /// configuration window closed before rebuilding.
        /// </summary>
        public void BuildListLoadSequenceUseOriginal()
        {
            if (deleteFileRunning)
                return;

            this.StopSlideShow();
            this.StopLoopImages();

            if (this.workerRun.task == EnumWorkerTask.NoTask) // rebuild file list if worker doesn't run
            {
                this.workerRun.Reset(EnumWorkerInit.Other);
                this.workerPend.Reset(EnumWorkerInit.Other);

                this.BringToFront();
                this.SaveCurrentFileState(this.manageTex.CurrentFile);

                if (this.configForm != null)
                    configForm.Close();

                this.manageTex.BuildNewFileListUseOriginal();
                this.openGLView.NewImageListLoaded();
                this.LoadFileTextureStart(EnumImageLoad.LoadFile);
                return;
            }

            Misc.MessageBoxThreaded(rebuildFileListLater, 0);
        }

        /// <summary>
        /// Rebuilds the list from the given names. RebuildFileList reports whether they lead to the
        /// same path; the condition reduces to "worker idle or different path", so the rebuild is
        /// refused only when a load is running and the path is unchanged.
        /// </summary>
        public void BuildListLoadSequence(string[] filenames)
        {
            if (deleteFileRunning)
                return;

            this.StopSlideShow();
            this.StopLoopImages();

            bool samePath = this.manageTex.RebuildFileList(filenames);
            if ((!samePath && (this.workerRun.task != EnumWorkerTask.NoTask)) || this.workerRun.task == EnumWorkerTask.NoTask) // rebuild file list if worker doesn't run
            {
                // With the same path the worker was found idle and workerRun is cleared; with a
                // different path a running job keeps its description until it completes.
                if (samePath)
                    this.workerRun.Reset(EnumWorkerInit.Other);
                this.workerPend.Reset(EnumWorkerInit.Other);

                this.BringToFront();
                this.SaveCurrentFileState(this.manageTex.CurrentFile);

                if (this.configForm != null)
                    configForm.Close();

                this.manageTex.BuildNewFileList(filenames);
                this.openGLView.NewImageListLoaded();
                this.LoadFileTextureStart(EnumImageLoad.LoadFile);
                return;
            }

            Misc.MessageBoxThreaded(rebuildFileListLater, 0);
        }

        /// <summary>
        /// Lets the view store its render state into the file only when that file is the one
        /// currently shown; for any other file the view holds a different image's state.
        /// </summary>
        private void SaveCurrentFileState(TexImg saveBmpTex)
        {
            if (this.currentFileName == saveBmpTex.LoadFullName)
                this.openGLView.SaveRenderImageState(saveBmpTex);
        }

        /// <summary>
        /// Entry point for every file or frame change. It first normalises the request (reload,
        /// frame steps on single-frame files, slide show steps), handles the end of a slide show
        /// and the delete case, and then chooses between a synchronous load, a new background job
        /// or a queued pending request.
        /// </summary>
        public void LoadFileTextureStart(EnumImageLoad imageLoad)
        {
            // A reload only re-uploads while the bitmap is still in memory; otherwise it becomes a
            // full load of the current file.
            if (imageLoad == EnumImageLoad.ReloadImage)
            {
                if (this.manageTex.CurrentFile.HasPow2Bitmap)
                {
                    this.openGLView.UploadTexture(this.manageTex.CurrentFile);
                    return;
                }
                this.SaveCurrentFileState(this.manageTex.CurrentFile);
                imageLoad = EnumImageLoad.LoadFile;
            }

            if (imageLoad != EnumImageLoad.PlayNextImage)
                this.halfPlaySpeed = false;

            // True while deleting, or when the current file has no bitmap or has not been shown
            // yet; frame steps are refused in that case.
            bool notFullyLoadedFile = this.deleteFileRunning || !(this.manageTex.CurrentFile.HasPow2Bitmap && this.currentFileName == this.manageTex.CurrentFile.LoadFullName);
            if (imageLoad == EnumImageLoad.NextImage || imageLoad == EnumImageLoad.PlayNextImage)
            {
                // A frame step on a single-frame file moves to the next file instead.
                if (this.manageTex.CurrentFile.IsSingleFrame)
                {
                    imageLoad = EnumImageLoad.NextFile;
                }
                else
                {
                    if (notFullyLoadedFile)
                        return;
                    // A manual NextImage also toggles playback through TogglePlayImages;
                    // PlayNextImage, sent by the timer, does not.
                    if (imageLoad == EnumImageLoad.NextImage)
                        this.TogglePlayImages();
                }
            }
            else if (imageLoad == EnumImageLoad.PreviousImage)
            {
                if (this.manageTex.CurrentFile.IsSingleFrame)
                    imageLoad = EnumImageLoad.PreviousFile;
                else
                {
                    if (notFullyLoadedFile)
                        return;
                    this.TogglePlayImages();
                }
            }

            // Every request other than a plain load leaves the current file or frame, so its view
            // state is saved first.
            if (imageLoad != EnumImageLoad.LoadFile)
                this.SaveCurrentFileState(this.manageTex.CurrentFile);

            // A slide show step walks through the frames of a multi-frame file and moves to the
            // next file only after the last frame, rewinding that file to frame 0 on the way out.
            if (imageLoad == EnumImageLoad.NextFileSlideShow)
            {
                if (this.manageTex.CurrentFile.IsMultiFrame)
                {
                    if (this.manageTex.CurrentFile.IsLastFrame)
                    {
                        this.manageTex.CurrentFile.SetFirstFrame();
                        this.manageTex.CurrentFile.renderImageState.frameNr = 0;
                        imageLoad = EnumImageLoad.NextFile;
                    }
                    else
                        imageLoad = EnumImageLoad.NextImage;
                }
                else
                    imageLoad = EnumImageLoad.NextFile;
            }

            // For file moves the file that will become current is peeked without moving, so the
            // following checks can look at it.
            TexImg peekedFile = this.manageTex.CurrentFile;
            if (imageLoad == EnumImageLoad.PreviousFile || imageLoad == EnumImageLoad.NextFile)
                peekedFile = this.manageTex.PeekFile(imageLoad);
            if (peekedFile == null)
                Debugger.Break();

            // With SlideShowStopsAtListEnd, a slide show step that would wrap round to the first
            // file ends the slide show and leaves full screen instead of loading.
            if (Settings.Default.SlideShowStopsAtListEnd && this.slideShowEnable && imageLoad == EnumImageLoad.NextFile && this.manageTex.IsFirstInList(peekedFile))
            {
                this.StopSlideShow();
                if (this.openGLView.FullScreenMode)
                    this.openGLView.DoActions(Actions.ToggleFullScreen, EnumZoomMode.Disable);
                return;
            }

            // Any load except the timer's next frame stops frame playback.
            if (imageLoad != EnumImageLoad.PlayNextImage)
                this.StopLoopImages();

            // A delete applies only to the file already shown. When allowed, deleteFileRunning is
            // set, and with a delete option above 0 the image is closed and the file deleted; the
            // request then continues as a RemoveFile load handled by manageTex.RemoveCurrentFile.
            // deleteFileRunning is cleared only in loadWorker_RunWorkerCompleted.
            if(imageLoad == EnumImageLoad.RemoveFile)
            {
                if (this.currentFileName != this.manageTex.CurrentFile.LoadFullName)
                    return;
                if (!this.deleteFileRunning && this.manageTex.HasImageList && !this.slideShowEnable)
                {
                    this.deleteFileRunning = true;
                    if (Settings.Default.DeleteFileOptionIndex > 0)
                    {
                        this.manageTex.CurrentFile.CloseImage();
                        this.DeleteFileConfirmation(this.manageTex.CurrentFile.LoadFullName);
                    }
                }
                else
                {
                    this.deleteFileButton.Enabled = this.manageTex.HasImageList && !this.slideShowEnable && !deleteFileRunning;
                    return;
                }
            }
            this.deleteFileButton.Enabled = this.manageTex.HasImageList && !this.slideShowEnable && !deleteFileRunning;

            // "Loading..." is shown when the target has no bitmap yet, or is multi-frame but not
            // animated.
            if (!peekedFile.HasPow2Bitmap || (!peekedFile.IsSingleFrame && !peekedFile.IsAnimated))
            {
                this.message.Text = "Loading...";
                this.messageInfoText = this.message.Text;
            }

            // Worker idle. Before startup completes or with no files, and for single frame steps,
            // the load runs here on the UI thread and is uploaded immediately.
            if (this.workerRun.task == EnumWorkerTask.NoTask)
            {
                if (!this.isReady || !this.manageTex.HasImageList)
                {
                    this.LoadFile(imageLoad);
                    this.UploadTextureUpdate();
                    this.workerPend.Reset(EnumWorkerInit.Starting);
                    return;
                }

                if (imageLoad == EnumImageLoad.NextImage || imageLoad == EnumImageLoad.PreviousImage)
                {
                    this.LoadFile(imageLoad);
                    this.UploadTextureUpdate();
                    this.workerPend.Reset(EnumWorkerInit.Starting);
                    return;
                }
                else if (imageLoad == EnumImageLoad.PlayNextImage)
                {
                    // Timer frames load synchronously too; if the neighbour in the last walk
                    // direction has no bitmap, the idle worker is given a preload of it.
                    this.LoadFile(imageLoad);
                    this.UploadTextureUpdate();
                    this.workerPend.Reset(EnumWorkerInit.Starting);

                    if (!(this.manageTex.PeekFile(EnumImageLoad.LastWalkDirection).HasPow2Bitmap))
                    {
                        this.workerRun.Set(EnumWorkerInit.Starting, EnumWorkerTask.PreloadThreaded, EnumImageLoad.Undefined);
                        this.loadWorker.RunWorkerAsync(this.workerRun);
                    }
                }
                else
                {
                    // Every other request becomes a background load job.
                    this.workerPend.Reset(EnumWorkerInit.Starting);
                    this.workerRun.Set(EnumWorkerInit.Starting, EnumWorkerTask.LoadThreaded, imageLoad);
                    this.loadWorker.RunWorkerAsync(this.workerRun);
                }
            }
            else
            {
                // Worker busy. Frame steps and the empty-list case still load synchronously; file
                // loads are queued in workerPend, replacing any request queued earlier.
                if (!this.manageTex.HasImageList)
                {
                    this.LoadFile(imageLoad);
                    this.UploadTextureUpdate();
                    this.workerPend.Reset(EnumWorkerInit.Starting);
                    return;
                }

                if (imageLoad == EnumImageLoad.PlayNextImage || imageLoad == EnumImageLoad.NextImage || imageLoad == EnumImageLoad.PreviousImage)
                {
                    this.LoadFile(imageLoad);
                    this.UploadTextureUpdate();
                    this.workerPend.Reset(EnumWorkerInit.Starting);
                    return;
                }
                this.workerPend.Set(EnumWorkerInit.Starting, EnumWorkerTask.LoadThreaded, imageLoad);
            }
        }

        /// <summary>
        /// Runs on a worker thread: either preloads a neighbour through manageTex or performs the
        /// requested LoadFile; the upload to the view happens later on the UI thread.
        /// </summary>
        private void loadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkerObject workerObject = (WorkerObject)e.Argument; 
            workerObject.isRunning = true;
            if (workerObject.task == EnumWorkerTask.PreloadThreaded)
                this.manageTex.PreLoad();
            else
                this.LoadFile(workerObject.imageLoad);
        }

        /// <summary>
        /// Runs on the UI thread after each job. A pending request takes priority; otherwise a
        /// finished load is uploaded. Whenever the worker becomes free it is given a preload of the
        /// next file in the last walk direction if that file has no bitmap, so workerRun returns to
        /// NoTask only when nothing is left to do.
        /// </summary>
        private void loadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A LoadUpload request is loaded and uploaded here directly, followed by a preload if
            // needed.
            if (this.workerPend.task == EnumWorkerTask.LoadUpload)
            {
                this.LoadFile(this.workerPend.imageLoad);
                this.UploadTextureUpdate();
                this.workerPend.Reset(EnumWorkerInit.Finished);

                if (!(this.manageTex.PeekFile(EnumImageLoad.LastWalkDirection).HasPow2Bitmap))
                {
                    this.workerRun.Set(EnumWorkerInit.Finished, EnumWorkerTask.PreloadThreaded, EnumImageLoad.Undefined);
                    this.loadWorker.RunWorkerAsync(this.workerRun);
                }
                else
                {
                    this.workerRun.Reset(EnumWorkerInit.Finished);
                }
            }
            else if (this.workerPend.task == EnumWorkerTask.LoadThreaded)
            {
                // A queued load whose target already has its bitmap is finished synchronously;
                // otherwise the worker is restarted for it. Example: while the worker preloads the
                // next file the user presses next; NextFile waits in workerPend, and when the
                // preload ends the peeked next file already has its bitmap, so it is shown without
                // another background pass.
                bool isLoaded = false;
                if(this.workerPend.imageLoad == EnumImageLoad.LoadFile && this.manageTex.CurrentFile.HasPow2Bitmap)
                    isLoaded = true;
                else if(this.workerPend.imageLoad == EnumImageLoad.NextFile && this.manageTex.PeekFile(EnumImageLoad.NextFile).HasPow2Bitmap)
                    isLoaded = true;
                else if(this.workerPend.imageLoad == EnumImageLoad.PreviousFile && this.manageTex.PeekFile(EnumImageLoad.PreviousFile).HasPow2Bitmap)
                    isLoaded = true;

                if (isLoaded)
                {
                    this.LoadFile(this.workerPend.imageLoad);
                    this.UploadTextureUpdate();
                    this.workerPend.Reset(EnumWorkerInit.Finished);

                    if (!(this.manageTex.PeekFile(EnumImageLoad.LastWalkDirection).HasPow2Bitmap))
                    {
                        this.workerRun.Set(EnumWorkerInit.Finished, EnumWorkerTask.PreloadThreaded, EnumImageLoad.Undefined);
                        this.loadWorker.RunWorkerAsync(this.workerRun);
                    }
                    else
                    {
                        this.workerRun.Reset(EnumWorkerInit.Finished);
                    }
                }
                else
                {
                    this.workerRun.Set(EnumWorkerInit.Finished, EnumWorkerTask.LoadThreaded, this.workerPend.imageLoad);
                    this.workerPend.Reset(EnumWorkerInit.Finished);
                    this.loadWorker.RunWorkerAsync(this.workerRun);
                }
            }
            else
            {
                this.workerPend.Reset(EnumWorkerInit.Finished);
                // No pending request: a finished load is uploaded, then a preload follows unless
                // there is no list, the neighbour already has its bitmap or manageTex reports that
                // the load direction changed.
                if (this.workerRun.task == EnumWorkerTask.LoadThreaded)
                {
                    UploadTextureUpdate();
                    if (!this.manageTex.HasImageList || this.manageTex.PeekFile(EnumImageLoad.LastWalkDirection).HasPow2Bitmap || this.manageTex.LoadDirectionChanged())
                    {
                        this.workerRun.Reset(EnumWorkerInit.Finished);
                    }
                    else
                    {
                        this.workerRun.Set(EnumWorkerInit.Finished, EnumWorkerTask.PreloadThreaded, EnumImageLoad.Undefined);
                        this.loadWorker.RunWorkerAsync(this.workerRun);
                    }
                }
                else
                    this.workerRun.Reset(EnumWorkerInit.Finished);
            }
            // Any completion ends a delete in progress and re-enables the delete button where
            // allowed.
            this.deleteFileRunning = false;
            this.deleteFileButton.Enabled = this.manageTex.HasImageList && !this.slideShowEnable;
        }

        /// <summary>
        /// Maps the load kind to the manageTex call that moves the current file or frame, and
        /// stamps the kind on the returned TexImg so UploadTextureUpdate and FileIOUpdate can tell
        /// frame steps from file changes. Called both on the UI thread and on the worker thread
        /// from loadWorker_DoWork.
        /// </summary>
        private void LoadFile(EnumImageLoad imageLoad)
        {
            this.stopWatch.Reset();
            this.stopWatch.Start();

            TexImg newFile = null;
            switch (imageLoad)
            {
                case EnumImageLoad.PlayNextImage:
                    newFile = this.manageTex.NextFrame();
                    break;
                case EnumImageLoad.NextImage:
                    newFile = this.manageTex.NextFrame();
                    break;
                case EnumImageLoad.PreviousImage:
                    newFile = this.manageTex.PreviousFrame();
                    break;
                case EnumImageLoad.LoadFile:
                    newFile = this.manageTex.LoadFile();
                    break;
                case EnumImageLoad.RemoveFile:
                    newFile = this.manageTex.RemoveCurrentFile();
                    break;
                case EnumImageLoad.NextFile:
                    newFile = this.manageTex.NextFile();
                    break;
                case EnumImageLoad.PreviousFile:
                    newFile = this.manageTex.PreviousFile();
                    break;
                default:
                    Debugger.Break();
                    break;
            }

            newFile.imageLoad = imageLoad;
        }

        /// <summary>
        /// Shows the current file once its bitmap exists; without one it does nothing, which leaves
        /// currentFileName unchanged.
        /// </summary>
        private void UploadTextureUpdate()
        {
            TexImg fileBmpTex = this.manageTex.CurrentFile;
            if (fileBmpTex.HasPow2Bitmap)
            {
                if (this.manageTex.HasImageList)
                {
                    try
                    {
                        // Keeps the open dialog pointed at the shown file's folder; errors while
                        // reading the parent path are ignored.
                        InitOpenFileDialogDirectory(Directory.GetParent(fileBmpTex.LoadFullName).FullName);
                    }
                    catch { ;}
                }

                this.openGLView.UploadTexture(fileBmpTex);

                // A new image restores a minimized main window except in twin-screen mode, and
                // shows whichever form hosts the view.
                if (this.WindowState == FormWindowState.Minimized && !this.openGLView.TwinScreenMode)
                    this.WindowState = restoreWindowState;
                if (this.WindowState != FormWindowState.Minimized)
                {
                    if (this.fullScreenForm != null && this.openGLView.FullScreenMode)
                        this.fullScreenForm.Show();
                    else if (!this.openGLView.TwinScreenMode)
                        this.Show();
                }

                // For an animated file already on screen, a frame step counts as a multi-frame
                // update and skips the thumbnail panel, selection and metadata refresh, which are
                // the same for every frame.
                bool isMultiFrame = false;
                if (fileBmpTex.IsAnimated && this.currentFileName == fileBmpTex.LoadFullName)
                {
                    if (fileBmpTex.imageLoad == EnumImageLoad.PlayNextImage || fileBmpTex.imageLoad == EnumImageLoad.NextImage || fileBmpTex.imageLoad == EnumImageLoad.PreviousImage)
                        isMultiFrame = true;
                }

                if (!isMultiFrame)
                    this.UpdateStatusThumbPanel();

                this.SetMessageInfoText(fileBmpTex);
                this.UpdateMessageInfoText(true, false);
                this.openGLView.ResetLoadImage(fileBmpTex, isMultiFrame);
                this.FileIOUpdate(fileBmpTex);

                if (!isMultiFrame)
                {
                    // update thumbpanel
                    this.manageTex.SelectThumb();

                    // update metadata
                    this.thumbExifInfo.Set(fileBmpTex);
                    this.thumbExifInfo.Invalidate();
                }

                // Recording currentFileName last marks the file as fully shown; from now on
                // SaveCurrentFileState and frame steps accept it.
                fileBmpTex.renderImageState.isReady = true;
                this.currentFileName = fileBmpTex.LoadFullName;
                this.openGLView.SaveRenderImageState(fileBmpTex);
            }
        }

        /// <summary>
        /// Updates the window title, the file or frame counter, the image size label and the frame
        /// and slide show buttons for the given file.
        /// </summary>
        private void FileIOUpdate(TexImg fileBmpTex)
        {
            if (!this.manageTex.HasImageList)
            {
                this.Text = "ModernView";
                this.sizeImg.Text = sizeImgEmpty;
                this.fileCount.Text = "No files loaded";
            }
            else
            {
                this.Text = Misc.ShortenPath(fileBmpTex.LoadFullName) + " ● ModernView";

                // Example with a 250-file list: a multi-frame file on frame index 2 of 12 shows
                // "250 files (03/12)", the frame number padded to the digits of the frame count; a
                // single-frame file at list index 4 shows "5/250 files".
                string total = this.manageTex.FileListCount.ToString();
                string file = this.manageTex.FileListCount == 1 ? " file" : " files";
                if (!fileBmpTex.IsSingleFrame)
                {
                    string totalFrames = fileBmpTex.FrameCount.ToString();
                    string current = (fileBmpTex.FrameNumber + 1).ToString();
                    string fileNumberGif = " (" + current.PadLeft(totalFrames.Length, '0') + "/" + totalFrames + ")";
                    this.fileCount.Text = total + file + fileNumberGif;
                }
                else
                {
                    string fileNumber = (this.manageTex.FileListIndex + 1).ToString();
                    this.fileCount.Text = fileNumber + "/" + total + file;
                }

                if (fileBmpTex.LoadError != null)
                    this.sizeImg.Text = sizeImgEmpty;
                else
                    this.sizeImg.Text = this.openGLView.viewCore.xDim.ImageSize + " x " + this.openGLView.viewCore.yDim.ImageSize;
            }

            if (this.fullScreenForm != null)
                this.fullScreenForm.Text = this.Text;

            // Frame buttons stay enabled only for a loaded multi-frame file. After a file change
            // to an animated file, playback restarts when its render state is not ready yet or it
            // was playing when left; after a file change to a non-animated one the play button is
            // disabled.
            if (this.UpdateIsMultiFrameEnabled())
            {
                if(fileBmpTex.imageLoad == EnumImageLoad.LoadFile || fileBmpTex.imageLoad == EnumImageLoad.RemoveFile || fileBmpTex.imageLoad == EnumImageLoad.NextFile || fileBmpTex.imageLoad == EnumImageLoad.PreviousFile)
                {
                    if (fileBmpTex.IsAnimated && fileBmpTex.HasPow2Bitmap)
                    {
                        this.playButton.Enabled = true;
                        this.playButton.CheckState = CheckState.Unchecked;

                        if (!fileBmpTex.renderImageState.isReady || (fileBmpTex.renderImageState.isReady && fileBmpTex.renderImageState.isPlaying))
                            this.RestartLoopImages(true);
                    }
                    else if (fileBmpTex.imageLoad != EnumImageLoad.PlayNextImage)
                    {
                        this.playButton.CheckState = CheckState.Unchecked;
                        this.playButton.Enabled = false;
                    }
                }
                this.backImage.Enabled = true;
                this.nextImage.Enabled = true;
            }

            this.UpdateSlideShowButton(false);
            openGLView.Invalidate();
        }

        /// <summary>
        /// True for a loaded file with more than one frame; otherwise the play and frame buttons
        /// are disabled as a side effect.
        /// </summary>
        private bool UpdateIsMultiFrameEnabled()
        {
            TexImg fileBmpTex = this.manageTex.CurrentFile;
            if (fileBmpTex.HasPow2Bitmap && !fileBmpTex.IsSingleFrame)
                return true;
            this.playButton.Enabled = false;
            this.backImage.Enabled = false;
            this.nextImage.Enabled = false;
            return false;
        }

        public void UpdateMetadataInfo()
        {
            this.thumbExifInfo.Invalidate();
        }

        public void SetMessageInfoText()
        {
            this.SetMessageInfoText(this.manageTex.CurrentFile);
        }

        /// <summary>
        /// Builds the status text with this precedence: a load error alone; otherwise description
        /// or title, then user comment, then artist.
        /// </summary>
        private void SetMessageInfoText(TexImg fileBmpTex)
        {
            this.messageInfoText = string.Empty;

            if (this.manageTex.HasImageList)
            {
                if (fileBmpTex == null)
                    return;
                if (fileBmpTex.LoadError != null)
                {
                    this.messageInfoText = fileBmpTex.LoadError;
                    return;
                }
                if (fileBmpTex.exifInfo != null)
                {
                    // The description wins when there is no title, or when both exist and the
                    // description is longer. Example: title "Beach" and description "Sunset over
                    // the bay" give the description; with only a title the title is used.
                    bool preferDescription = fileBmpTex.exifInfo.Title == null;
                    if ((fileBmpTex.exifInfo.ImageDescription != null) && (fileBmpTex.exifInfo.Title != null))
                        preferDescription = fileBmpTex.exifInfo.ImageDescription.Length > fileBmpTex.exifInfo.Title.Length;
                    if ((fileBmpTex.exifInfo.ImageDescription != null) && preferDescription)
                        this.messageInfoText = fileBmpTex.exifInfo.ImageDescription;
                    else if (fileBmpTex.exifInfo.Title != null)
                        this.messageInfoText = fileBmpTex.exifInfo.Title;
                    // The comment is joined with " ● " unless it is turned off in the settings.
                    if ((!Settings.Default.NoUserComment) && (fileBmpTex.exifInfo.Comment != null))
                    {
                        if (this.messageInfoText == string.Empty)
                            this.messageInfoText = fileBmpTex.exifInfo.Comment;
                        else
                            this.messageInfoText = this.messageInfoText + " ● " + fileBmpTex.exifInfo.Comment;
                    }
                    // The artist is added as "Photo: ..." unless turned off or already contained
                    // in the text, compared case-insensitively.
                    if ((!Settings.Default.NoArtist) && (fileBmpTex.exifInfo.Artist != null))
                    {
                        if (this.messageInfoText == string.Empty)
                        {
                            this.messageInfoText = "Photo: " + fileBmpTex.exifInfo.Artist;
                            return;
                        }
                        if (!this.messageInfoText.ToUpper().Contains(fileBmpTex.exifInfo.Artist.ToUpper()))
                        {
                            this.messageInfoText = this.messageInfoText + " ● Photo: " + fileBmpTex.exifInfo.Artist;
                            return;
                        }
                    }
                }
            }
            else
            {
                // With no files the message shows "Sorting..." while the startup sort runs,
                // otherwise the version.
                if (!this.startUpShowVersion && FileListSort.StartUpSorting())
                    this.messageInfoText = "Sorting...";
                else
                    this.messageInfoText = Misc.GetVersion();
            }
        }

        /// <summary>
        /// Wraps the message into the status strip and sets the strip height from the line count.
        /// The height is recomputed only when forced, when the line count drops below the previous
        /// call's, or when the font height changed.
        /// </summary>
        public void UpdateMessageInfoText(bool blockResizeAction, bool forceHeightUpdate)
        {
            // Full screen on a single display always forces the update, because the strip is
            // positioned by hand there.
            forceHeightUpdate = forceHeightUpdate || (this.openGLView.FullScreenMode && !this.openGLView.TwinScreenMode);

            // The view's BlockResizeAction flag stays raised while the text and height change and
            // is dropped at the end.
            if (blockResizeAction)
                this.openGLView.BlockResizeAction = true;

            int amtLines;
            this.message.Text = WrapMessageInfoText(this.messageInfoText, out amtLines);

            // A fixed setting reserves the maximum number of lines whatever the text.
            if (Settings.Default.MaxStatusStripLinesFixed)
                amtLines = Settings.Default.MaxStatusStripLines;

            if (forceHeightUpdate || (amtLines < this.lastMessageLineCount) || (this.lastFontHeight != this.Font.Height))
            {
                int heightOdd = statusStripView.Height % 2;

                // Each line takes one font height, plus 7 pixels in total; the parity step then
                // leaves the view with an even height, assuming the view gives up or gains exactly
                // the difference. Example: strip 29, view 591, two lines at 20 pixels give 47,
                // which has the same parity as 29, so 48, and the view shrinks by 19 to 572.
                int height = 7 + amtLines * this.Font.Height;
                int nextHeightOdd = height % 2;
                if (openGLView.Height % 2 != 0)
                {
                    if(nextHeightOdd == heightOdd)
                        height += 1;
                }
                else if(nextHeightOdd != heightOdd)
                    height += 1;

                // In single-display full screen the strip is not docked, so its bounds are set to
                // sit at the bottom of the full-screen form.
                if (this.openGLView.FullScreenMode && !this.openGLView.TwinScreenMode)
                {
                    Rectangle rect = new Rectangle(this.statusStripView.Location, this.statusStripView.Size);
                    rect.Y = this.fullScreenForm.Bounds.Height - height;
                    rect.Height = height;
                    this.statusStripView.Bounds = rect;
                }
                else
                    this.statusStripView.Height = height;
            }
            this.lastMessageLineCount = amtLines;
            this.lastFontHeight = this.Font.Height;

            if (blockResizeAction)
                this.openGLView.BlockResizeAction = false;
        }

        /// <summary>
        /// Breaks the text at whitespace into at most MaxStatusStripLines lines that fit the label,
        /// reporting the count. Empty text, a label under 140 pixels, a single-line setting or text
        /// that already fits is returned unchanged with a count of 1.
        /// </summary>
        private string WrapMessageInfoText(string text, out int lineCount)
        {
            lineCount = 1;
            int width = this.message.Width;
            if (text.Length == 0 || width < 140)
                return text;
            SizeF size = (SizeF)TextRenderer.MeasureText(text, this.Font);
            int maxLines = Settings.Default.MaxStatusStripLines;
            if (maxLines > 1 && size.Width > width)
            {
                string res = string.Empty;
                string restText = text;
                // The first break estimate scales the length by the width ratio and doubles it,
                // capped at the last character; the loop then scans backwards for whitespace whose
                // prefix fits. Example: 100 characters measuring 800 pixels in a 400-pixel label
                // give 50, doubled to 100, capped at 99.
                int breakIndex = (int)((restText.Length * width) / size.Width);
                breakIndex = Math.Min(restText.Length - 1, breakIndex * 2);
                do
                {
                    if (char.IsWhiteSpace(restText[breakIndex]))
                    {
                        string newLine = restText.Remove(breakIndex);
                        size = (SizeF)TextRenderer.MeasureText(newLine, this.Font);
                        if (size.Width <= width)
                        {
                            if (res == string.Empty)
                                res += newLine;
                            else
                                res = res + Environment.NewLine + newLine;
                            // TrimStart with an empty array removes leading whitespace. The rest
                            // is taken whole once it fits or the line limit is reached, so the
                            // last line may be wider than the label.
                            restText = restText.Substring(breakIndex).TrimStart(new char[0]);
                            if (restText.Length == 0)
                                return res;
                            size = (SizeF)TextRenderer.MeasureText(restText, this.Font);
                            lineCount++;
                            if (size.Width <= width || lineCount >= maxLines)
                            {
                                res = res + Environment.NewLine + restText.TrimStart(new char[0]);
                                return res;
                            }
                            // The next scan starts about 20 characters past the proportional
                            // estimate; the increment offsets the decrement at the loop end.
                            // Example: 60 remaining characters measuring 600 pixels in 400 give
                            // 40, capped at 59.
                            breakIndex = (int)((restText.Length * width) / size.Width);
                            breakIndex = Math.Min(restText.Length - 1, breakIndex + 20);
                            breakIndex++;
                        }
                    }
                    breakIndex--;
                } while (breakIndex >= 0);
                // If no fitting break is found after at least one line, the rest becomes the last
                // line; with no line found at all the original text is returned.
                if (lineCount > 1)
                    return res + Environment.NewLine + restText.TrimStart(new char[0]);
            }
            return text;
        }

        public static void DebugTime(string text, long time)
        {
            string output = text + " " + time.ToString().PadLeft(4);
        }

        public static string DebugTime(DateTime time)
        {
            return time.ToLongTimeString() + "." + time.Millisecond.ToString();
        }

        /// <summary>
        /// Tests a one-pixel rectangle at the cursor against the full-screen form's bounds;
        /// fullScreenForm must already exist.
        /// </summary>
        private bool CursorInsideFullScreen()
        {
            Point pos = Cursor.Position;
            Rectangle cursor = new Rectangle(pos.X, Cursor.Position.Y, 1, 1);
            return this.fullScreenForm.Bounds.IntersectsWith(cursor);
        }

        /// <summary>
        /// Full-screen hit test for popping up the strips. The icon strip's rectangle is converted
        /// through the full-screen form, and while the strip is hidden only its top
        /// FullscreenPopupHitsize pixels count. On a miss with a positive hit size the band is
        /// widened to the whole form: hitStatusStrip is true anywhere in it, and its one-pixel top
        /// row also counts as an icon strip hit. Example: a hit size of 4 with a hidden strip
        /// reacts only in the top 4 pixels.
        /// </summary>
        public bool CursorHitIconStatusStrip(out bool hitStatusStrip)
        {
            Point pos = Cursor.Position;
            Rectangle cursor = new Rectangle(pos.X, Cursor.Position.Y, 1, 1);
            Rectangle hit = this.fullScreenForm.RectangleToScreen(iconStripMain.Bounds);
            if (!iconStripMain.Visible)
                hit.Height = Math.Min(Settings.Default.FullscreenPopupHitsize, hit.Height);
            bool res = hit.IntersectsWith(cursor);

            hitStatusStrip = false;
            if (!res)
            {
                if (Settings.Default.FullscreenPopupHitsize > 0)
                {
                    hit.X = this.fullScreenForm.Bounds.X;
                    hit.Width = this.fullScreenForm.Width;
                    hitStatusStrip = hit.IntersectsWith(cursor);
                    hit.Height = 1;
                    bool hitTopRow = hit.IntersectsWith(cursor);
                    hitStatusStrip = hitTopRow ? true : hitStatusStrip;
                    res = hitTopRow ? true : res;
                }
            }
            return res;
        }

        /// <summary>
        /// Same idea for the thumbnail panel: a hidden panel reacts in a column
        /// FullscreenPopupHitsize pixels wide, while a visible one counts 32 extra pixels to its
        /// right.
        /// </summary>
        public bool CursorHitPanelThumb()
        {
            if (!Settings.Default.ShowThumbPanel && !this.openGLView.FullScreenMode)
                return false;

            int xpos = Cursor.Position.X;
            int ypos = Cursor.Position.Y;
            Rectangle hit = this.fullScreenForm.RectangleToScreen(this.panelThumb.Bounds);
            if (!this.panelThumb.Visible)
                hit.Width = Math.Min(Settings.Default.FullscreenPopupHitsize, hit.Width);
            else
                hit.Width += 32;
            return hit.IntersectsWith(new Rectangle(xpos, ypos, 1, 1));
        }

        /// <summary>
        /// Sizes the full-screen form, and only while full screen is active: either over the whole
        /// virtual desktop or over one chosen display.
        /// </summary>
        private void SetFullscreenDisplay()
        {
            if (this.fullScreenForm == null)
                return;

            if (!this.openGLView.FullScreenMode)
                return;

            // Spanning all displays: topLeftScreen and bottomLeftScreen are the screens whose
            // corner coincides with the virtual desktop's corner, and twin-screen mode is off.
            if (Screen.AllScreens.Length > 1 && Settings.Default.FullscreenDeviceName == ConfigForm.FullscreenOnAllDisplays)
            {
                topLeftScreen = null;
                bottomLeftScreen = null;
                Rectangle fillScreen = SystemInformation.VirtualScreen;
                foreach (Screen screen in Screen.AllScreens)
                {
                    if ((screen.Bounds.X == fillScreen.X) && (screen.Bounds.Y == fillScreen.Y))
                        topLeftScreen = screen;
                    if ((screen.Bounds.X == fillScreen.X) && (screen.Bounds.Y + screen.Bounds.Height == fillScreen.Y + fillScreen.Height))
                        bottomLeftScreen = screen;
                }
                this.fullScreenForm.Bounds = fillScreen;
                this.openGLView.TwinScreenMode = false;
            }
            else
            {
                topLeftScreen = null;
                bottomLeftScreen = null;

                Screen fullScreenScreen = null;
                foreach (Screen screen in Screen.AllScreens)
                    if (Settings.Default.FullscreenDeviceName == screen.DeviceName)
                    {
                        fullScreenScreen = screen;
                        break;
                    }

                // An unknown or missing device name falls back to the primary screen.
                if (fullScreenScreen == null)
                    fullScreenScreen = Screen.PrimaryScreen;

                // Twin-screen mode is only switched on here, when multi-display use is enabled and
                // the chosen screen is not the one holding the main window; EmbedControls switches
                // it off.
                if (!openGLView.TwinScreenMode)
                    openGLView.TwinScreenMode = Settings.Default.UseMultiDisplay && fullScreenScreen.DeviceName != Screen.FromControl(this).DeviceName;

                // FullScreenExcludeTaskbar picks the working area instead of the full screen
                // bounds.
                this.fullScreenForm.Bounds = this.openGLView.FullScreenExcludeTaskbar ? fullScreenScreen.WorkingArea : fullScreenScreen.Bounds;
            }

            // Outside twin-screen mode the thumbnail overlay spans the full-screen form's height.
            if (!this.openGLView.TwinScreenMode)
            {
                this.panelThumb.Bounds = new Rectangle(0, 0, this.panelThumb.Width, this.fullScreenForm.Bounds.Height);
            }
        }

        /// <summary>
        /// Closing the full-screen form is turned into leaving full screen, so the form object
        /// stays alive for reuse.
        /// </summary>
        private void FullScreenFormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.openGLView.DoActions(Actions.ToggleFullScreen, EnumZoomMode.Disable);
            this.Activate();
        }

        /// <summary>
        /// Enters full screen by moving controls onto fullScreenForm. In twin-screen mode only the
        /// view moves and the main window keeps the thumbnails; otherwise the view, icon strip,
        /// thumbnail panel and status strip all move, become undocked overlays and the main window
        /// is hidden.
        /// </summary>
        public void FreeControls()
        {
            if (this.configForm != null)
                this.configForm.Close();

            // The form and its drag, drop and closing handlers are set up only once.
            if (this.fullScreenForm == null)
            {
                this.fullScreenForm = new FullScreenForm();
                this.fullScreenForm.Text = this.Text;
                this.fullScreenForm.DragEnter += OnDragEnter;
                this.fullScreenForm.DragDrop += OnDragDrop;
                this.fullScreenForm.FormClosing += FullScreenFormClosing;
            }
            this.SetFullscreenDisplay();

            if (this.openGLView.TwinScreenMode)
            {
                this.ApplySettings();
                this.splitContainerMain.Panel2.Controls.Remove(this.openGLView);
                this.fullScreenForm.Controls.Add(this.openGLView);

                this.fullScreenButton.CheckState = CheckState.Checked;
                this.splitContainerMain.Panel2Collapsed = true;

                this.fullScreenForm.Show();
                this.fullScreenForm.BringToFront();
            }
            else
            {
                // The overlays start hidden, and ApplySettings runs before they move so the column
                // width reflects the full-screen settings.
                this.panelThumb.Hide();
                this.iconStripMain.Hide();
                this.statusStripView.Hide();
                this.ApplySettings();

                this.splitContainerMain.Panel2.Controls.Remove(this.openGLView);
                this.fullScreenForm.Controls.Add(this.openGLView);

                this.fullScreenButton.CheckState = CheckState.Checked;

                this.Controls.Remove(this.iconStripMain);
                this.iconStripMain.Dock = DockStyle.None;
                // The strip is centred assuming a total width of 728 pixels, on the top-left
                // screen when full screen spans several displays.
                int halfIconStripWidth = 364;
                if (topLeftScreen != null)
                    this.iconStripMain.Left = topLeftScreen.Bounds.Width / 2 - halfIconStripWidth;
                else
                    this.iconStripMain.Left = this.fullScreenForm.Bounds.Width / 2 - halfIconStripWidth;
                this.iconStripMain.Top = 0;
                this.fullScreenForm.Controls.Add(this.iconStripMain);

                this.splitContainerMain.Panel1.Controls.Remove(this.panelThumb);
                this.panelThumb.Dock = DockStyle.None;
                Rectangle rect = new Rectangle(0, 0, this.panelThumb.Width, this.fullScreenForm.Bounds.Height);
                this.panelThumb.Bounds = rect;
                this.fullScreenForm.Controls.Add(this.panelThumb);

                this.Controls.Remove(this.statusStripView);
                this.statusStripView.Dock = DockStyle.None;
                // The status strip sits at the bottom of the bottom-left screen when spanning
                // displays, otherwise at the bottom of the form.
                if (bottomLeftScreen != null)
                {
                    int yPos = bottomLeftScreen.Bounds.Height - statusStripView.Bounds.Height;
                    rect = new Rectangle(0, yPos, bottomLeftScreen.Bounds.Width, statusStripView.Bounds.Height);
                }
                else
                {
                    int yPos = this.fullScreenForm.Bounds.Height - statusStripView.Bounds.Height;
                    rect = new Rectangle(0, yPos, this.fullScreenForm.Bounds.Width, statusStripView.Bounds.Height);
                }
                this.statusStripView.Bounds = rect;
                this.UpdateMessageInfoText(true, true);
                // AutoSize is turned off so the strip keeps the bounds set by hand; EmbedControls
                // turns it back on.
                this.statusStripView.AutoSize = false;
                this.fullScreenForm.Controls.Add(this.statusStripView);
            }

            // A minimized state is not stored, so restoreWindowState keeps the last visible state.
            if (this.WindowState != FormWindowState.Minimized)
                this.restoreWindowState = this.WindowState;

            if (!this.openGLView.TwinScreenMode)
            {
                this.fullScreenForm.Show();
                this.fullScreenForm.Select();
                this.Hide();
            }
            this.manageTex.SelectThumb();
        }

        /// <summary>
        /// Leaves full screen by moving every control back to its docked place in the main window,
        /// clears twin-screen mode and reapplies the settings. Outside twin-screen mode the main
        /// window is shown again and the full-screen form hidden.
        /// </summary>
        public void EmbedControls()
        {
            if (this.configForm != null)
                this.configForm.Close();

            // The mode is captured before TwinScreenMode is cleared, because the final show step
            // depends on the old value.
            bool twinmode = this.openGLView.TwinScreenMode;

            if (this.openGLView.TwinScreenMode)
            {
                this.fullScreenForm.Controls.Remove(this.openGLView);
                this.splitContainerMain.Panel2.Controls.Add(this.openGLView);

                this.fullScreenForm.Hide();
                this.fullScreenButton.CheckState = CheckState.Unchecked;
                this.splitContainerMain.Panel2Collapsed = false;
            }
            else
            {
                this.fullScreenForm.Controls.Remove(this.openGLView);
                this.splitContainerMain.Panel2.Controls.Add(this.openGLView);

                this.fullScreenButton.CheckState = CheckState.Unchecked;

                this.fullScreenForm.Controls.Remove(this.iconStripMain);
                this.iconStripMain.Dock = DockStyle.Top;
                this.Controls.Add(this.iconStripMain);
                this.iconStripMain.Show();

                this.fullScreenForm.Controls.Remove(this.panelThumb);
                this.panelThumb.Dock = DockStyle.Fill;
                this.splitContainerMain.Panel1.Controls.Add(this.panelThumb);
                this.panelThumb.Show();

                this.fullScreenForm.Controls.Remove(this.statusStripView);
                this.statusStripView.AutoSize = true;
                this.statusStripView.Dock = DockStyle.Bottom;
                this.Controls.Add(this.statusStripView);
                this.statusStripView.Show();
                this.UpdateMessageInfoText(true, true);
            }
            this.openGLView.TwinScreenMode = false;

            this.ApplySettings();
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = this.restoreWindowState;
            if (!twinmode)
            {
                this.Show();
                this.BringToFront();
                this.fullScreenForm.Hide();
            }
            this.manageTex.SelectThumb();
        }

        /// <summary>
        /// The show and hide methods for the strips and panel do nothing in twin-screen mode, where
        /// they stay docked in the main window, and act only when the visibility actually changes.
        /// </summary>
        public void ShowIconStrip()
        {
            if (!this.openGLView.TwinScreenMode && !this.iconStripMain.Visible)
            {
                this.iconStripMain.Show();
                this.iconStripMain.BringToFront();
            }
        }

        public void HideIconStrip()
        {
            if (!this.openGLView.TwinScreenMode && this.iconStripMain.Visible)
                this.iconStripMain.Hide();
        }

        public void ShowStatusStrip()
        {
            if (!this.openGLView.TwinScreenMode && !this.statusStripView.Visible)
            {
                this.statusStripView.Show();
                this.statusStripView.BringToFront();
            }
        }

        public void HideStatusStrip()
        {
            if (!this.openGLView.TwinScreenMode && this.statusStripView.Visible)
                this.statusStripView.Hide();
        }

        /// <summary>
        /// In twin-screen mode this reports whether the cursor is outside the full-screen form
        /// rather than any control's visibility.
        /// </summary>
        public bool IconStatusStripThumbViewVisible()
        {
            if (this.openGLView.TwinScreenMode)
                return !CursorInsideFullScreen();
            return (this.iconStripMain.Visible || this.statusStripView.Visible || this.panelThumb.Visible);
        }

        /// <summary>
        /// Without a file list the panel is hidden instead.
        /// </summary>
        public void ShowThumbView()
        {
            if (!this.manageTex.HasImageList)
            {
                this.HideThumbView();
                return;
            }

            if (!this.openGLView.TwinScreenMode && !this.panelThumb.Visible)
                if (Settings.Default.ShowThumbPanel || this.openGLView.FullScreenMode)
                {
                    this.panelThumb.Show();
                    this.panelThumb.BringToFront();
                    this.manageTex.SelectThumb();
                }
        }

        public void HideThumbView()
        {
            if (!this.openGLView.TwinScreenMode && this.panelThumb.Visible)
                panelThumb.Hide();
        }

        /// <summary>
        /// Resets the window state and, when a list exists, clears the stored last directory and
        /// reinitialises the open dialog.
        /// </summary>
        public void ResetSettingOpenFileDialog()
        {
            if (!Settings.Default.OpenMaximized && this.WindowState == FormWindowState.Maximized)
                this.WindowState = FormWindowState.Normal;

            if (this.manageTex.HasImageList)
            {
                Settings.Default.LastDirectory = string.Empty;
                InitOpenFileDialogDirectory(null);
                InitOpenFileDialogFilter();
            }
        }

        /// <summary>
        /// Builds a five-entry filter: all images, Windows images, raw, misc and all files.
        /// FilterIndex is one-based, so it is the ImageExtensionsAccepted value plus one;
        /// openFileDialog_FileOk subtracts one again, which ties the enum order to this filter
        /// order.
        /// </summary>
        private void InitOpenFileDialogFilter()
        {
            string winImages = FileExtensions.ExtensionsToDialogFilter(EnumImageExtensions.WinImages);
            string wicRawImages = FileExtensions.ExtensionsToDialogFilter(EnumImageExtensions.RawImages);
            string wicMiscImages = FileExtensions.ExtensionsToDialogFilter(EnumImageExtensions.MiscImage);

            this.openFileDialog.Filter = "All Images|" + winImages + ";" + wicRawImages + ";" + wicMiscImages +"|Windows Images|" + winImages + "|WIC Raw Images|" +  wicRawImages + "|WIC Misc Images|" +  wicMiscImages + "|All Files|*.*";
            this.openFileDialog.FilterIndex = (int)FileExtensions.ImageExtensionsAccepted + 1;
        }

        /// <summary>
        /// Picks the dialog's start folder. A null or missing path falls back to My Pictures, then
        /// to the personal folder. A valid path is stored as LastDirectory, and with
        /// OpenParentDirectory the dialog opens one level up.
        /// </summary>
        private void InitOpenFileDialogDirectory(string directoryPath)
        {
            if (!Settings.Default.OpenParentDirectory)
            {
                if (directoryPath == null || !Directory.Exists(directoryPath))
                {
                    directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    if (!Directory.Exists(directoryPath))
                        directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                    Settings.Default.LastDirectory = directoryPath;
            }
            else
            {
                if (directoryPath == null || !Directory.Exists(directoryPath))
                {
                    directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    if (!Directory.Exists(directoryPath))
                        directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    Settings.Default.LastDirectory = directoryPath;
                    DirectoryInfo parent = Directory.GetParent(directoryPath);
                    if (parent != null)
                        directoryPath = parent.FullName;
                }
            }
            this.openFileDialog.InitialDirectory = directoryPath;
            this.openFileDialog.FileName = string.Empty;
            // Settings are saved only when the stored directory differs from the start folder, as
            // in parent mode or after a fallback.
            if (Settings.Default.LastDirectory != directoryPath)
                Settings.Default.Save();
        }

        /// <summary>
        /// Records the chosen filter and keeps the dialog open when the selected names do not pass
        /// FileExtensions.ExtensionAccepted.
        /// </summary>
        private void openFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            FileExtensions.ImageExtensionsAccepted = (EnumImageExtensions)(this.openFileDialog.FilterIndex - 1);

            if (FileExtensions.ExtensionAccepted(this.openFileDialog.FileNames))
                e.Cancel = false;
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Shows the modal open dialog one at a time, with the open button checked meanwhile, and
        /// rebuilds the list from the selected files.
        /// </summary>
        public void ShowFileDialog()
        {
            if (this.fileDialogIsShown)
                return;
            this.fileDialogIsShown = true;

            this.openDialogButton.Checked = true;
            if (this.configForm != null)
                this.configForm.Close();
            // The form that should own the dialog is selected first: the main form, or the
            // full-screen form when it covers a single display.
            if (this.openGLView.TwinScreenMode || !this.openGLView.FullScreenMode)
                base.Select();
            else
                this.fullScreenForm.Select();

            InitOpenFileDialogDirectory(Settings.Default.LastDirectory);
            InitOpenFileDialogFilter();
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileExtensions.ImageExtensionsAccepted = (EnumImageExtensions)(this.openFileDialog.FilterIndex - 1);

                if (FileExtensions.ExtensionAccepted(this.openFileDialog.FileNames))
                    this.BuildListLoadSequence(this.openFileDialog.FileNames);
                else
                    Misc.MessageBoxThreaded("Couldn't find any image files.");
            }
            this.fileDialogIsShown = false;
            this.openDialogButton.Checked = false;
        }

        /// <summary>
        /// Centre of the top-left screen or the full-screen form, shifted by (236, 57); outside
        /// single-display full screen an empty Point. Example: a 1920 by 1080 form at 0,0 gives
        /// (724, 483).
        /// </summary>
        public Point FileSortBoxLocation()
        {
            if (this.openGLView.TwinScreenMode || !this.openGLView.FullScreenMode)
                return new Point();
            int x, y;

            if (this.topLeftScreen != null)
            {
                x = this.topLeftScreen.Bounds.X + this.topLeftScreen.Bounds.Width / 2;
                y = this.topLeftScreen.Bounds.Y + this.topLeftScreen.Bounds.Height / 2;
            }
            else
            {
                x = this.fullScreenForm.Bounds.X + this.fullScreenForm.Bounds.Width / 2;
                y = this.fullScreenForm.Bounds.Y + this.fullScreenForm.Bounds.Height / 2;
            }

            return new Point(x - 236, y - 57);
        }

        /// <summary>
        /// Creates the configuration window on first use, placed 120 by 100 pixels from the hosting
        /// form, and brings it up. configDialogIsShown blocks re-entry while the window is created
        /// and shown.
        /// </summary>
        public void ShowConfig()
        {
            if (this.configDialogIsShown)
                return;
            this.configButton.Checked = true;
            this.configDialogIsShown = true;
            if (this.configForm == null)
            {
                this.configForm = new ConfigForm();
                Size formOffset = new Size(120, 100);
                Point screenPos;
                if (this.openGLView.TwinScreenMode || !this.openGLView.FullScreenMode)
                {
                    base.Select();
                    // In twin-screen mode with a minimized main window, RestoreBounds gives the
                    // window's normal-state position.
                    if (this.openGLView.TwinScreenMode && this.WindowState == FormWindowState.Minimized)
                        screenPos = Point.Add(this.RestoreBounds.Location, formOffset);
                    else
                        screenPos = Point.Add(this.Location, formOffset);
                }
                else
                {
                    this.fullScreenForm.Select();
                    screenPos = Point.Add(this.fullScreenForm.Location, formOffset);
                }
                configForm.Location = screenPos;
                configForm.FormClosing += new FormClosingEventHandler(configForm_FormClosing);
                this.configForm.Init(this, this.openGLView, this.keyMouseMap, this.manageTex);
            }

            this.configForm.Show();
            this.configForm.BringToFront();
            this.configDialogIsShown = false;
        }

        /// <summary>
        /// Saves settings, unhooks itself and clears configForm so ShowConfig builds a new window
        /// next time.
        /// </summary>
        private void configForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.Save();
            this.configForm.FormClosing -= new FormClosingEventHandler(configForm_FormClosing);
            this.configButton.Checked = false;
            this.configDialogIsShown = false;
            this.configForm = null;
        }

        /// <summary>
        /// Opens the help HTML file next to the executable if it exists; errors are ignored.
        /// </summary>
        public void ShowHelp()
        {
            try
            {
                string Folder = Assembly.GetExecutingAssembly().Location;
                Folder = Path.GetDirectoryName(Folder);
                string HelpFile = Path.Combine(Folder, "ModernView Help.html");

                if (File.Exists(HelpFile))
                    Process.Start(HelpFile);
            }
            catch { ;}
        }

        /// <summary>
        /// Shows the system properties of the current file; files loaded from embedded resources
        /// are skipped and errors ignored.
        /// </summary>
        public void ShowFileProperties()
        {
            TexImg current = this.manageTex.CurrentFile;
            if (current == null || current.IsFromResource)
                return;
            try
            {
                if (File.Exists(current.LoadFullName))
                    WinAPI.ShowFileDetailsProperty(current.LoadFullName);
            }
            catch { ;}
        }

        /// <summary>
        /// Switching on also sets playRewinded; UpdateSlideShowButton then passes the new state to
        /// the view.
        /// </summary>
        public void ToggleSlideShow()
        {
            this.slideShowEnable = !this.slideShowEnable;
            this.playRewinded = this.slideShowEnable;
            UpdateSlideShowButton(true);
        }

        /// <summary>
        /// Does nothing when no slide show runs.
        /// </summary>
        private void StopSlideShow()
        {
            if (slideShowEnable)
            {
                this.slideShowEnable = false;
                this.playRewinded = false;
                UpdateSlideShowButton(true);
            }
        }

        /// <summary>
        /// Syncs the slide show state with the view and the buttons. Without files or during a
        /// delete the slide show is forced off, and setSlideShow takes the previous state so a
        /// running slide show is still reported off to the view.
        /// </summary>
        private void UpdateSlideShowButton(bool setSlideShow)
        {
            if (!this.manageTex.HasImageList || this.deleteFileRunning)
            {
                setSlideShow = this.slideShowEnable;
                this.slideShowEnable = false;
                this.playRewinded = false;
            }

            if (setSlideShow)
            {
                if (this.configForm != null)
                    this.configForm.Close();
                this.ReassignFocus();
                this.openGLView.SetSlideShow(this.slideShowEnable);
            }
            this.deleteFileButton.Enabled = this.manageTex.HasImageList && !this.slideShowEnable;
            this.slideShowButton.Enabled = this.manageTex.HasImageList;
            this.slideShowButton.CheckState = this.slideShowEnable ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// Gives focus to what lies under the cursor: the thumbnail list (not during a slide show),
        /// the icon strip, or, during a slide show, the view.
        /// </summary>
        public void ReassignFocus()
        {
            Point pos = Cursor.Position;
            Rectangle cursor = new Rectangle(pos.X, Cursor.Position.Y, 1, 1);
            Rectangle fileList = this.thumbListView.RectangleToClient(cursor);
            Rectangle icon = this.iconStripMain.RectangleToClient(cursor);

            if (!this.slideShowEnable && this.thumbListView.Bounds.IntersectsWith(fileList))
            {
                if (this.openGLView.FullScreenMode)
                    this.Activate();
                this.thumbListView.Select();
            }
            else if (this.iconStripMain.Bounds.IntersectsWith(icon))
            {
                this.Activate();
                this.iconStripMain.Select();
            }
            else if (this.slideShowEnable)
            {
                if (this.configForm != null)
                    this.configForm.Close();
                if (this.openGLView.FullScreenMode)
                    this.fullScreenForm.Activate();
                this.openGLView.Select();
            }
        }

        public void TogglePlaySpeed()
        {
            if (this.manageTex.CurrentFile.IsAnimated)
                this.halfPlaySpeed = !this.halfPlaySpeed;
        }

        /// <summary>
        /// Clamps the frame delay in milliseconds: 0 or less becomes 100, above 10000 becomes
        /// 10000, below 30 becomes 30, and half speed doubles it. Example: 20 becomes 30, then 60
        /// at half speed.
        /// </summary>
        private int GetFrameDelay()
        {
            int delayTime = this.manageTex.CurrentFile.GetCurrentDelay();
            if (delayTime <= 0)
                delayTime = 100;
            else if (delayTime > 10000)
                delayTime = 10000;
            else if (delayTime < 30)
                delayTime = 30;

            if (this.halfPlaySpeed)
                delayTime *= 2;
            return delayTime;
        }

        /// <summary>
        /// Stops frame playback and clears the current file's imageLoad; the file's isPlaying flag
        /// is left as it is, so FileIOUpdate restarts playback when that file is shown again.
        /// </summary>
        public void StopLoopImages()
        {
            this.playRewinded = false;
            this.manageTex.CurrentFile.imageLoad = EnumImageLoad.Undefined;
            this.playTimer.Stop();
            if (this.playButton.CheckState != CheckState.Unchecked)
                this.playButton.CheckState = CheckState.Unchecked;
        }

        /// <summary>
        /// Marks the file as playing and restarts the timer with the current frame's delay, or 50
        /// ms when readDelay is false.
        /// </summary>
        public void RestartLoopImages(bool readDelay)
        {
            this.manageTex.CurrentFile.renderImageState.isPlaying = true;
            int interval = 50;
            if (readDelay)
                interval = this.GetFrameDelay();
            this.playTimer.Stop();
            this.playTimer.Interval = interval;
            this.playTimer.Start();
            if (this.playButton.CheckState != CheckState.Checked)
                this.playButton.CheckState = CheckState.Checked;
            if (!this.playButton.Enabled)
                this.playButton.Enabled = true;
        }

        /// <summary>
        /// Toggles playback of a loaded multi-frame file that is already shown; a stop here also
        /// clears isPlaying so the file does not restart when shown again.
        /// </summary>
        public void TogglePlayImages()
        {
            if (this.UpdateIsMultiFrameEnabled() && this.playButton.Enabled)
            {
                if (this.deleteFileRunning || this.currentFileName != this.manageTex.CurrentFile.LoadFullName)
                    return;

                if (playButton.CheckState == CheckState.Checked)
                {
                    this.StopLoopImages();
                    this.manageTex.CurrentFile.renderImageState.isPlaying = false;
                }
                else
                {
                    this.RestartLoopImages(false);
                }
            }
        }

        public bool IsPlayingAndNotRewinded()
        {
            return this.manageTex.CurrentFile.renderImageState.isPlaying && !this.playRewinded && !this.manageTex.CurrentFile.IsFromResource;
        }

        /// <summary>
        /// Each tick either advances the animation or, in a slide show on the last frame, moves to
        /// the next file. When another action is locked, or the window is minimized without twin
        /// screen, the timer only retries every 100 ms.
        /// </summary>
        private void playTimer_Tick(object sender, EventArgs e)
        {
            if (!keyMouseMap.ActionIsLocked || keyMouseMap.GetLockedAction == Actions.SlideShowNormal)
            {
                if (this.WindowState != FormWindowState.Minimized || this.openGLView.TwinScreenMode)
                {

                    // On the last frame in a slide show: while the slide show timer still runs the
                    // animation keeps looping and playRewinded is set; otherwise the file is
                    // rewound and the next file loaded.
                    if (this.keyMouseMap.GetLockedAction == Actions.SlideShowNormal && this.manageTex.CurrentFile.IsLastFrame)
                    {
                        if (this.openGLView.SlideShowTimerRunning())
                            this.playRewinded = true;
                        else
                        {
                            this.manageTex.CurrentFile.SetFirstFrame();
                            this.manageTex.CurrentFile.renderImageState.frameNr = 0;
                            this.LoadFileTextureStart(EnumImageLoad.NextFile);
                            return;
                        }
                    }

                    // The delay read here belongs to the frame still shown, before PlayNextImage
                    // advances.
                    this.RestartLoopImages(true);
                    this.LoadFileTextureStart(EnumImageLoad.PlayNextImage);
                    return;
                }
            }

            this.playTimer.Stop();                                                                       
            this.playTimer.Interval = 100;
            this.playTimer.Start();
        }

        /// <summary>
        /// Most buttons go through openGLView.DoActions, so clicks share the code path of keyboard
        /// and mouse actions; slide show and delete are handled here directly.
        /// </summary>
        private void IconButtonHandler()
        {
            this.fullScreenButton.Click += new EventHandler(this.FullScreenButton_Click);
            this.fitToWindowButton.Click += new EventHandler(this.FitToWindowButton_Click);
            this.fitInWindowButton.Click += new EventHandler(this.FitInWindowButton_Click);
            this.zoomOrigSizeButton.Click += new EventHandler(this.ZoomOrigSizeButton_Click);
            this.backFile.Click += new EventHandler(this.BackFile_Click);
            this.nextFile.Click += new EventHandler(this.NextFile_Click);
            this.backImage.Click += new EventHandler(this.BackImage_Click);
            this.nextImage.Click += new EventHandler(this.NextImage_Click);
            this.configButton.Click += new EventHandler(this.Config_Click);
            this.rotateCW.Click += new EventHandler(this.RotateCW_Click);
            this.rotateCCW.Click += new EventHandler(this.RotateCCW_Click);
            this.openDialogButton.Click += new EventHandler(this.OpenDialogButton_Click);
            this.helpButton.Click += new EventHandler(this.HelpButton_Click);
            this.playButton.Click += new EventHandler(this.PlayButton_Click);
            this.toggleThumbPanelButton.Click += new EventHandler(this.ToggleThumbPanelButton_Click);
            this.instantZoomButton.Click += new EventHandler(this.InstantZoomButton_Click);
            this.slideShowButton.Click += new EventHandler(this.slideShowButton_Click);
            this.deleteFileButton.Click += new EventHandler(this.deleteFileButton_Click);
        }

        /// <summary>
        /// Deleting is a RemoveFile load, so LoadFileTextureStart checks the state and performs the
        /// deletion.
        /// </summary>
        private void deleteFileButton_Click(object sender, EventArgs e)
        {
            this.LoadFileTextureStart(EnumImageLoad.RemoveFile);
        }

        /// <summary>
        /// Sends the file to the recycle bin: option 1 shows all dialogs with both forms disabled
        /// meanwhile, option 2 only error dialogs. Exceptions are ignored and the forms are
        /// re-enabled in every case.
        /// </summary>
        private void DeleteFileConfirmation(string filePath)
        {
            if (filePath != null)
            {
                if (File.Exists(filePath))
                {
                    try
                    {
                        if (Settings.Default.DeleteFileOptionIndex == 1)
                        {
                            if (this.configForm != null)
                                this.configForm.Close();
                            this.Enabled = false;
                            if (this.openGLView.FullScreenMode)
                                this.fullScreenForm.Enabled = false;
                            FileSystem.DeleteFile(filePath, UIOption.AllDialogs, RecycleOption.SendToRecycleBin, UICancelOption.DoNothing);
                        }
                        else if (Settings.Default.DeleteFileOptionIndex == 2)
                            FileSystem.DeleteFile(filePath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin, UICancelOption.DoNothing);
                    }
                    catch { ;}
                    finally
                    {
                        if (this.openGLView.FullScreenMode)
                            this.fullScreenForm.Enabled = true;
                        this.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// With AbsoluteInstantZoom the click acts only while the button is unchecked; otherwise
        /// every click is passed to the view.
        /// </summary>
        private void InstantZoomButton_Click(object sender, EventArgs e)
        {
            if (!instantZoomButton.Checked && Settings.Default.AbsoluteInstantZoom || !Settings.Default.AbsoluteInstantZoom)
                this.openGLView.DoActions(Actions.InstantZoomClickKeep, EnumZoomMode.KeepCurrent);
        }

        private void ToggleThumbPanelButton_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.ToggleThumbPanel, EnumZoomMode.Disable);
        }

        /// <summary>
        /// Flips ShowThumbPanel and reapplies the layout of form and view with layout suspended;
        /// ignored while the toggle button is disabled.
        /// </summary>
        public void ToggleThumbPanel()
        {
            if (!this.toggleThumbPanelButton.Enabled)
                return;

            this.SuspendLayout();
            this.openGLView.SuspendLayout();
            this.thumbListView.SuspendLayout();

            Settings.Default.ShowThumbPanel = !Settings.Default.ShowThumbPanel;
            this.ApplySettings();
            this.openGLView.ApplySettings();

            this.ResumeLayout(true);
            this.openGLView.ResumeLayout();
            this.thumbListView.ResumeLayout();
        }

        private void OpenDialogButton_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.ShowFileDialog, EnumZoomMode.Disable);
        }

        private void RotateCW_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.RotateCW, EnumZoomMode.KeepCurrent);
        }

        private void RotateCCW_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.RotateCCW, EnumZoomMode.KeepCurrent);
        }

        private void FullScreenButton_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.ToggleFullScreen, EnumZoomMode.KeepCurrent);
        }

        /// <summary>
        /// The fit buttons act only when that mode is not already checked, or during a slide show.
        /// </summary>
        private void FitToWindowButton_Click(object sender, EventArgs e)
        {
            if (!this.fitToWindowButton.Checked || this.slideShowEnable)
                openGLView.DoActions(Actions.FitToWindow, EnumZoomMode.KeepCurrent);
        }

        private void FitInWindowButton_Click(object sender, EventArgs e)
        {
            if (!this.fitInWindowButton.Checked || this.slideShowEnable)
                openGLView.DoActions(Actions.FitInWindow, EnumZoomMode.KeepCurrent);
        }

        private void ZoomOrigSizeButton_Click(object sender, EventArgs e)
        {
            if (!this.zoomOrigSizeButton.Checked || this.slideShowEnable)
                openGLView.DoActions(Actions.ZoomOrigSize, EnumZoomMode.KeepCurrent);
        }

        private void NextFile_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.NextFile, EnumZoomMode.Disable);
        }

        private void NextImage_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.NextImage, EnumZoomMode.Disable);
        }

        private void BackImage_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.PreviousImage, EnumZoomMode.Disable);
        }

        private void BackFile_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.PreviousFile, EnumZoomMode.Disable);
        }

        private void Config_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.ShowConfig, EnumZoomMode.Disable);
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.ShowHelp, EnumZoomMode.Disable);
        }

        private void PlayButton_Click(object sender, EventArgs e)
        {
            this.openGLView.DoActions(Actions.TogglePlayImages, EnumZoomMode.Disable);
        }

        private void slideShowButton_Click(object sender, EventArgs e)
        {
            this.ToggleSlideShow();
        }

        /// <summary>
        /// Zoom uses two decimals below 1%, one below 100% and none above; for example 0.256 shows
        /// about 25.6% and 2.4 about 240%.
        /// </summary>
        private void openGLView_LockZoomChanged(object sender, LockZoomChangedEventArgs e)
        {
            string format = (e.Zoom < 1.0)? ((e.Zoom < 0.01)? "P2" : "P1" ) : "P0";
            string formattedZoom = e.Zoom.ToString(format);
            string lockDefine =  e.LockZoom ? "Lock: " : "Zoom: " ;
            this.zoom.Text = lockDefine + formattedZoom;
        }

        /// <summary>
        /// Same format, with the prefix taken from OpenImageApplyViewingState, and the four zoom
        /// buttons checked to match the reported fit mode.
        /// </summary>
        private void openGLView_ZoomChanged(object sender, ZoomFitEventArgs e)
        {
            string format = (e.Zoom < 1.0)? ((e.Zoom < 0.01)? "P2" : "P1" ) : "P0";
            string formattedZoom = e.Zoom.ToString(format);
            string lockDefine = Settings.Default.OpenImageApplyViewingState ? "Lock: " : "Zoom: " ;
            this.zoom.Text = lockDefine + formattedZoom;

            this.fitInWindowButton.CheckState = e.IsFitInWindow ? CheckState.Checked : CheckState.Unchecked;
            this.fitToWindowButton.CheckState = e.IsFitToWindow || e.IsFitToWindowNoScrollbars ? CheckState.Checked : CheckState.Unchecked;
            this.zoomOrigSizeButton.CheckState = e.IsFit100 ? CheckState.Checked : CheckState.Unchecked;
            this.instantZoomButton.CheckState = e.IsInstantZoom ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// Shows the rotated display size, or the placeholder for a file that failed to load.
        /// </summary>
        private void openGLView_RotateSizeChanged(object sender, OpenGLView.RotateSizeEventArgs e)
        {
            if(this.manageTex.HasImageList)
            {
                if (this.manageTex.CurrentFile.LoadError != null)
                    this.sizeImg.Text = sizeImgEmpty;
                else
                    this.sizeImg.Text = e.DisplaySize.Width + " x " + e.DisplaySize.Height;
            }
        }

        /// <summary>
        /// Any resize stops the view's slide show; a non-minimized state is remembered and, after
        /// startup, stored as OpenMaximized. During an interactive resize (ResizeLoop) the message
        /// height is not forced and the thumbnails are not reselected.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            this.openGLView.ResizeStopSlideShow();
            if (this.WindowState != FormWindowState.Minimized)
            {
                this.restoreWindowState = this.WindowState;
                if (this.isReady)
                    Settings.Default.OpenMaximized = this.WindowState == FormWindowState.Maximized;
            }

            this.UpdateMessageInfoText(false, !this.openGLView.ResizeLoop);

            if (!openGLView.ResizeLoop)
            {
                // An open configuration window is closed when the window is maximized or
                // minimized.
                if (this.configForm != null && this.WindowState != FormWindowState.Normal)
                    this.configForm.Close();

                if (manageTex != null)
                {
                    if (this.openGLView.TwinScreenMode)
                        this.UpdateStatusThumbPanel();
                    this.manageTex.SelectThumb();
                }                
            }
            else
            {
                if (manageTex != null)
                    if(this.openGLView.TwinScreenMode)
                        this.UpdateStatusThumbPanel();
            }
        }

        /// <summary>
        /// ResizeLoop marks an interactive drag of the window border; outside twin-screen mode it
        /// also stops the slide show.
        /// </summary>
        protected override void OnResizeBegin(EventArgs e)
        {
            base.OnResizeBegin(e);

            this.openGLView.ResizeLoop = true;

            if (!this.openGLView.TwinScreenMode)
                this.StopSlideShow();
        }

        /// <summary>
        /// The thumbnail selection is restored once the drag ends.
        /// </summary>
        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            if (this.manageTex != null)
                this.manageTex.SelectThumb();
            this.openGLView.ResizeLoop = false;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.BringToFront();
        }

        /// <summary>
        /// Closing an open configuration window saves the settings through its closing handler;
        /// otherwise they are saved here.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (this.configForm != null)
                this.configForm.Close();
            else
                Settings.Default.Save();
        }
    }
    #endregion /ModernView Logic/
}
