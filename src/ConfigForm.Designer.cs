namespace ModernView
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class ConfigForm : Form
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            this.zoomTab = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.zoom100FitToIndex = new System.Windows.Forms.ComboBox();
            this.smoothZoomBox = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.smoothZoomPerPixel = new System.Windows.Forms.NumericUpDown();
            this.invertZoomSmooth = new System.Windows.Forms.CheckBox();
            this.zoomMagnifierBox = new System.Windows.Forms.GroupBox();
            this.instantZoomIndex = new System.Windows.Forms.ComboBox();
            this.relativeInstantZoomRadio = new System.Windows.Forms.RadioButton();
            this.absoluteInstantZoomRadio = new System.Windows.Forms.RadioButton();
            this.instantZoomPercentage = new System.Windows.Forms.NumericUpDown();
            this.instantZoomLabel = new System.Windows.Forms.Label();
            this.zoomStepsBox = new System.Windows.Forms.GroupBox();
            this.zoomStepsFitToStop = new System.Windows.Forms.CheckBox();
            this.zoomStepsIndex = new System.Windows.Forms.ComboBox();
            this.invertWheelZoomSteps = new System.Windows.Forms.CheckBox();
            this.zoomStepsFitInStop = new System.Windows.Forms.CheckBox();
            this.zoomStepsRelativeRadio = new System.Windows.Forms.RadioButton();
            this.zoomStepsConstantRadio = new System.Windows.Forms.RadioButton();
            this.zoomStepsLabel = new System.Windows.Forms.Label();
            this.zoomStepsPercentage = new System.Windows.Forms.NumericUpDown();
            this.miscTab = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ignoreDeleteKey = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.deleteFileOptionIndex = new System.Windows.Forms.ComboBox();
            this.aboutButton = new System.Windows.Forms.Button();
            this.restoreSettingsButton = new System.Windows.Forms.Button();
            this.configTab = new System.Windows.Forms.TabControl();
            this.renderTab = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.multiDisplayBox = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.fullscreenPopupHitsize = new System.Windows.Forms.NumericUpDown();
            this.hideCursorInFullscreenIndex = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.useMultiDisplay = new System.Windows.Forms.CheckBox();
            this.fullScreenComboBox = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.renderColorBox = new System.Windows.Forms.GroupBox();
            this.imageFrameIndex = new System.Windows.Forms.ComboBox();
            this.imageFrameFullscreenIndex = new System.Windows.Forms.ComboBox();
            this.fullscreenFrameColorBox = new System.Windows.Forms.PictureBox();
            this.fullscreenBackColorBox = new System.Windows.Forms.PictureBox();
            this.fullscreenFrameColorButton = new System.Windows.Forms.Button();
            this.fullscreenBackColorButton = new System.Windows.Forms.Button();
            this.frameColorDialogButton = new System.Windows.Forms.Button();
            this.frameColorBox = new System.Windows.Forms.PictureBox();
            this.backColorDialogButton = new System.Windows.Forms.Button();
            this.backColorBox = new System.Windows.Forms.PictureBox();
            this.label22 = new System.Windows.Forms.Label();
            this.imageFilteringBox = new System.Windows.Forms.GroupBox();
            this.enableMipmap = new System.Windows.Forms.CheckBox();
            this.enableMagFilter = new System.Windows.Forms.CheckBox();
            this.lodBiasLabel = new System.Windows.Forms.Label();
            this.lodBias = new System.Windows.Forms.NumericUpDown();
            this.animationLength = new System.Windows.Forms.TrackBar();
            this.thumbsTab = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.metadataDateDisplayIndex = new System.Windows.Forms.ComboBox();
            this.noArtist = new System.Windows.Forms.CheckBox();
            this.noUserComment = new System.Windows.Forms.CheckBox();
            this.maxStatusStripLinesFixed = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.maxStatusStripLines = new System.Windows.Forms.NumericUpDown();
            this.showExifInfo = new System.Windows.Forms.CheckBox();
            this.labelFullscreenColumns = new System.Windows.Forms.Label();
            this.numberThumbColsFullscreen = new System.Windows.Forms.NumericUpDown();
            this.labelWindowColumns = new System.Windows.Forms.Label();
            this.numberThumbColsWindow = new System.Windows.Forms.NumericUpDown();
            this.labelThumbColumns = new System.Windows.Forms.Label();
            this.thumbHeightLabel = new System.Windows.Forms.Label();
            this.thumbHeightListBox = new System.Windows.Forms.ListBox();
            this.thumbAspectListBox = new System.Windows.Forms.ListBox();
            this.thumbAspectLabel = new System.Windows.Forms.Label();
            this.loadTab = new System.Windows.Forms.TabPage();
            this.reopenImageBox = new System.Windows.Forms.GroupBox();
            this.openDefaultPosLabel = new System.Windows.Forms.Label();
            this.strictLockZoom = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.openPanoramaLabel2 = new System.Windows.Forms.Label();
            this.openPanoramaLabel1 = new System.Windows.Forms.Label();
            this.panoramaMinVerticalImageRatio = new System.Windows.Forms.NumericUpDown();
            this.panoramaMinImageRatioLabel = new System.Windows.Forms.Label();
            this.panoramaMinHorizontalImageRatio = new System.Windows.Forms.NumericUpDown();
            this.panoramaMinDimSize = new System.Windows.Forms.NumericUpDown();
            this.panoramaMinDimLabel = new System.Windows.Forms.Label();
            this.openPanoramaLabel4 = new System.Windows.Forms.Label();
            this.panoramaMinRatioLabel = new System.Windows.Forms.Label();
            this.openPanoramaLabel3 = new System.Windows.Forms.Label();
            this.panoramaMinVerticalPercent = new System.Windows.Forms.NumericUpDown();
            this.panoramaMinHorizontalPercent = new System.Windows.Forms.NumericUpDown();
            this.openImagePosIndex = new System.Windows.Forms.ComboBox();
            this.openPanoramaLabel = new System.Windows.Forms.Label();
            this.openDefaultZoomLabel = new System.Windows.Forms.Label();
            this.openPanoramaImageIndex = new System.Windows.Forms.ComboBox();
            this.applyLastViewingState = new System.Windows.Forms.CheckBox();
            this.openImageZoomIndex = new System.Windows.Forms.ComboBox();
            this.reopenImageLastSetting = new System.Windows.Forms.CheckBox();
            this.sortTab = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.startupIndex = new System.Windows.Forms.ComboBox();
            this.useEmbeddedColorProfile = new System.Windows.Forms.CheckBox();
            this.selectFirstFileAfterLoading = new System.Windows.Forms.CheckBox();
            this.openParentDirectory = new System.Windows.Forms.CheckBox();
            this.loadSubdirs = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.acceptButton = new System.Windows.Forms.Button();
            this.noEmbeddedThumbnails = new System.Windows.Forms.CheckBox();
            this.rotateByExifOrientation = new System.Windows.Forms.CheckBox();
            this.sortDirsFirst = new System.Windows.Forms.CheckBox();
            this.sortRevert = new System.Windows.Forms.CheckBox();
            this.sortPropertyIndex = new System.Windows.Forms.ComboBox();
            this.panTab = new System.Windows.Forms.TabPage();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.wheelScrollAttemptsLabel = new System.Windows.Forms.Label();
            this.wheelScrollAttempts = new System.Windows.Forms.NumericUpDown();
            this.wheelScrollDirectionIndex = new System.Windows.Forms.ComboBox();
            this.wheelScrollModeIndex = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.wheelScrollPercentage = new System.Windows.Forms.NumericUpDown();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.panSurfingInvertDirection = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panSurfingMouseSensivity = new System.Windows.Forms.TrackBar();
            this.panSurfingBox = new System.Windows.Forms.GroupBox();
            this.panoramaSurfingAutoPan = new System.Windows.Forms.CheckBox();
            this.panoramaSurfingSpeedLabel = new System.Windows.Forms.Label();
            this.panoramaSurfingSpeed = new System.Windows.Forms.NumericUpDown();
            this.scrollbarPanningBox = new System.Windows.Forms.GroupBox();
            this.scrollbarPanInvertDirection = new System.Windows.Forms.CheckBox();
            this.scrollbarPanClampLabel = new System.Windows.Forms.Label();
            this.scrollbarPanClampFactor = new System.Windows.Forms.NumericUpDown();
            this.slideTab = new System.Windows.Forms.TabPage();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.usePanoramaSpeedAfterLoading = new System.Windows.Forms.CheckBox();
            this.enterPanoramaSurfingAfterLoading = new System.Windows.Forms.CheckBox();
            this.slideShowTogglePanDirection = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.slideShowPanoramaDelay = new System.Windows.Forms.NumericUpDown();
            this.panoramaSurfingLoadDelayLabel = new System.Windows.Forms.Label();
            this.panoramaSurfingLoadDelay = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.slideShowStopsAtListEnd = new System.Windows.Forms.CheckBox();
            this.slideShowStartEntersFullscreen = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.slideShowDefaultDelay = new System.Windows.Forms.NumericUpDown();
            this.inputTab = new System.Windows.Forms.TabPage();
            this.useFreehandPanning = new System.Windows.Forms.CheckBox();
            this.mouseWheelSelect = new System.Windows.Forms.ComboBox();
            this.mouseWheelIndex = new System.Windows.Forms.ComboBox();
            this.doubleClickEnabled = new System.Windows.Forms.CheckBox();
            this.cursorPageKeyIndex = new System.Windows.Forms.ComboBox();
            this.cursorPageKeySelect = new System.Windows.Forms.ComboBox();
            this.fkeyIndex = new System.Windows.Forms.ComboBox();
            this.fkeySelect = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.sideButton2Index = new System.Windows.Forms.ComboBox();
            this.sideButton1Index = new System.Windows.Forms.ComboBox();
            this.rightClickIndex = new System.Windows.Forms.ComboBox();
            this.middleClickIndex = new System.Windows.Forms.ComboBox();
            this.leftClickIndex = new System.Windows.Forms.ComboBox();
            this.toogleSelectRectPanSurf = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.spaceKeyIndex = new System.Windows.Forms.ComboBox();
            this.colorDialog = new System.Windows.Forms.ColorDialog();

            this.zoomTab.SuspendLayout();
            this.smoothZoomBox.SuspendLayout();
            ((ISupportInitialize)(this.smoothZoomPerPixel)).BeginInit();
            this.zoomMagnifierBox.SuspendLayout();
            ((ISupportInitialize)(this.instantZoomPercentage)).BeginInit();
            this.zoomStepsBox.SuspendLayout();
            ((ISupportInitialize)(this.zoomStepsPercentage)).BeginInit();
            this.miscTab.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.configTab.SuspendLayout();
            this.renderTab.SuspendLayout();
            this.multiDisplayBox.SuspendLayout();
            ((ISupportInitialize)(this.fullscreenPopupHitsize)).BeginInit();
            this.renderColorBox.SuspendLayout();
            ((ISupportInitialize)(this.fullscreenFrameColorBox)).BeginInit();
            ((ISupportInitialize)(this.fullscreenBackColorBox)).BeginInit();
            ((ISupportInitialize)(this.frameColorBox)).BeginInit();
            ((ISupportInitialize)(this.backColorBox)).BeginInit();
            this.imageFilteringBox.SuspendLayout();
            ((ISupportInitialize)(this.lodBias)).BeginInit();
            ((ISupportInitialize)(this.animationLength)).BeginInit();
            this.thumbsTab.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)(this.maxStatusStripLines)).BeginInit();
            ((ISupportInitialize)(this.numberThumbColsFullscreen)).BeginInit();
            ((ISupportInitialize)(this.numberThumbColsWindow)).BeginInit();
            this.loadTab.SuspendLayout();
            this.reopenImageBox.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)(this.panoramaMinVerticalImageRatio)).BeginInit();
            ((ISupportInitialize)(this.panoramaMinHorizontalImageRatio)).BeginInit();
            ((ISupportInitialize)(this.panoramaMinDimSize)).BeginInit();
            ((ISupportInitialize)(this.panoramaMinVerticalPercent)).BeginInit();
            ((ISupportInitialize)(this.panoramaMinHorizontalPercent)).BeginInit();
            this.sortTab.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.panTab.SuspendLayout();
            this.groupBox10.SuspendLayout();
            ((ISupportInitialize)(this.wheelScrollAttempts)).BeginInit();
            ((ISupportInitialize)(this.wheelScrollPercentage)).BeginInit();
            this.groupBox9.SuspendLayout();
            ((ISupportInitialize)(this.panSurfingMouseSensivity)).BeginInit();
            this.panSurfingBox.SuspendLayout();
            ((ISupportInitialize)(this.panoramaSurfingSpeed)).BeginInit();
            this.scrollbarPanningBox.SuspendLayout();
            ((ISupportInitialize)(this.scrollbarPanClampFactor)).BeginInit();
            this.slideTab.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((ISupportInitialize)(this.slideShowPanoramaDelay)).BeginInit();
            ((ISupportInitialize)(this.panoramaSurfingLoadDelay)).BeginInit();
            ((ISupportInitialize)(this.slideShowDefaultDelay)).BeginInit();
            this.inputTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // zoomTab
            // 
            this.zoomTab.Controls.Add(this.label1);
            this.zoomTab.Controls.Add(this.zoom100FitToIndex);
            this.zoomTab.Controls.Add(this.smoothZoomBox);
            this.zoomTab.Controls.Add(this.zoomMagnifierBox);
            this.zoomTab.Controls.Add(this.zoomStepsBox);
            this.zoomTab.Location = new System.Drawing.Point(4, 29);
            this.zoomTab.Name = "zoomTab";
            this.zoomTab.Padding = new System.Windows.Forms.Padding(3);
            this.zoomTab.Size = new System.Drawing.Size(576, 587);
            this.zoomTab.TabIndex = 3;
            this.zoomTab.Text = "Zoom";
            this.zoomTab.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(244, 344);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(239, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "for 100% Zoom and Fit-to-window";
            // 
            // zoom100FitToIndex
            // 
            this.zoom100FitToIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zoom100FitToIndex.FormattingEnabled = true;
            this.zoom100FitToIndex.Items.AddRange(new object[] {
            "Zoom in/Pan to center",
            "Zoom at cursor",
            "Zoom at center",
            "Like Instant zoom"});
            this.zoom100FitToIndex.Location = new System.Drawing.Point(8, 341);
            this.zoom100FitToIndex.Name = "zoom100FitToIndex";
            this.zoom100FitToIndex.Size = new System.Drawing.Size(228, 28);
            this.zoom100FitToIndex.TabIndex = 2;
            this.zoom100FitToIndex.SelectedIndexChanged += new System.EventHandler(this.zoom100FitToIndex_SelectedIndexChanged);
            // 
            // smoothZoomBox
            // 
            this.smoothZoomBox.Controls.Add(this.label15);
            this.smoothZoomBox.Controls.Add(this.smoothZoomPerPixel);
            this.smoothZoomBox.Controls.Add(this.invertZoomSmooth);
            this.smoothZoomBox.Location = new System.Drawing.Point(8, 375);
            this.smoothZoomBox.Name = "smoothZoomBox";
            this.smoothZoomBox.Size = new System.Drawing.Size(560, 96);
            this.smoothZoomBox.TabIndex = 4;
            this.smoothZoomBox.TabStop = false;
            this.smoothZoomBox.Text = "Smooth zoom ";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(72, 28);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(292, 20);
            this.label15.TabIndex = 1;
            this.label15.Text = "% Increment per pixel (decrement derived)";
            // 
            // smoothZoomPerPixel
            // 
            this.smoothZoomPerPixel.DecimalPlaces = 2;
            this.smoothZoomPerPixel.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.smoothZoomPerPixel.Location = new System.Drawing.Point(6, 26);
            this.smoothZoomPerPixel.Maximum = new decimal(new int[] { 30, 0, 0, 65536 });
            this.smoothZoomPerPixel.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.smoothZoomPerPixel.Name = "smoothZoomPerPixel";
            this.smoothZoomPerPixel.Size = new System.Drawing.Size(60, 27);
            this.smoothZoomPerPixel.TabIndex = 0;
            this.smoothZoomPerPixel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.smoothZoomPerPixel.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.smoothZoomPerPixel.ValueChanged += new System.EventHandler(this.smoothZoomPerPixel_ValueChanged);
            // 
            // invertZoomSmooth
            // 
            this.invertZoomSmooth.AutoSize = true;
            this.invertZoomSmooth.Location = new System.Drawing.Point(6, 61);
            this.invertZoomSmooth.Name = "invertZoomSmooth";
            this.invertZoomSmooth.Size = new System.Drawing.Size(231, 24);
            this.invertZoomSmooth.TabIndex = 2;
            this.invertZoomSmooth.Text = "Invert vertical mouse direction";
            this.invertZoomSmooth.UseVisualStyleBackColor = true;
            this.invertZoomSmooth.CheckedChanged += new System.EventHandler(this.invertZoomSmooth_CheckedChanged);
            // 
            // zoomMagnifierBox
            // 
            this.zoomMagnifierBox.Controls.Add(this.instantZoomIndex);
            this.zoomMagnifierBox.Controls.Add(this.relativeInstantZoomRadio);
            this.zoomMagnifierBox.Controls.Add(this.absoluteInstantZoomRadio);
            this.zoomMagnifierBox.Controls.Add(this.instantZoomPercentage);
            this.zoomMagnifierBox.Controls.Add(this.instantZoomLabel);
            this.zoomMagnifierBox.Location = new System.Drawing.Point(8, 207);
            this.zoomMagnifierBox.Name = "zoomMagnifierBox";
            this.zoomMagnifierBox.Size = new System.Drawing.Size(560, 128);
            this.zoomMagnifierBox.TabIndex = 1;
            this.zoomMagnifierBox.TabStop = false;
            this.zoomMagnifierBox.Text = "Instant zoom (window-sized magnifier/minifier)";
            // 
            // instantZoomIndex
            // 
            this.instantZoomIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.instantZoomIndex.FormattingEnabled = true;
            this.instantZoomIndex.Items.AddRange(new object[] {
            "Zoom in/Pan to center",
            "Zoom at cursor",
            "Zoom at center"});
            this.instantZoomIndex.Location = new System.Drawing.Point(6, 90);
            this.instantZoomIndex.Name = "instantZoomIndex";
            this.instantZoomIndex.Size = new System.Drawing.Size(222, 28);
            this.instantZoomIndex.TabIndex = 4;
            this.instantZoomIndex.SelectedIndexChanged += new System.EventHandler(this.instantZoomIndex_SelectedIndexChanged);
            // 
            // relativeInstantZoomRadio
            // 
            this.relativeInstantZoomRadio.AutoSize = true;
            this.relativeInstantZoomRadio.Checked = true;
            this.relativeInstantZoomRadio.Location = new System.Drawing.Point(6, 26);
            this.relativeInstantZoomRadio.Name = "relativeInstantZoomRadio";
            this.relativeInstantZoomRadio.Size = new System.Drawing.Size(83, 24);
            this.relativeInstantZoomRadio.TabIndex = 0;
            this.relativeInstantZoomRadio.TabStop = true;
            this.relativeInstantZoomRadio.Text = "Relative";
            this.relativeInstantZoomRadio.UseVisualStyleBackColor = true;
            // 
            // absoluteInstantZoomRadio
            // 
            this.absoluteInstantZoomRadio.AutoSize = true;
            this.absoluteInstantZoomRadio.Location = new System.Drawing.Point(111, 26);
            this.absoluteInstantZoomRadio.Name = "absoluteInstantZoomRadio";
            this.absoluteInstantZoomRadio.Size = new System.Drawing.Size(89, 24);
            this.absoluteInstantZoomRadio.TabIndex = 1;
            this.absoluteInstantZoomRadio.Text = "Absolute";
            this.absoluteInstantZoomRadio.UseVisualStyleBackColor = true;
            this.absoluteInstantZoomRadio.CheckedChanged += new System.EventHandler(this.absoluteInstantZoomRadio_CheckedChanged);
            // 
            // instantZoomPercentage
            // 
            this.instantZoomPercentage.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.instantZoomPercentage.Location = new System.Drawing.Point(6, 56);
            this.instantZoomPercentage.Maximum = new decimal(new int[] { 2400, 0, 0, 0 });
            this.instantZoomPercentage.Name = "instantZoomPercentage";
            this.instantZoomPercentage.Size = new System.Drawing.Size(62, 27);
            this.instantZoomPercentage.TabIndex = 2;
            this.instantZoomPercentage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.instantZoomPercentage.Value = new decimal(new int[] { 600, 0, 0, 0 });
            this.instantZoomPercentage.ValueChanged += new System.EventHandler(this.instantZoomPercentage_ValueChanged);
            // 
            // instantZoomLabel
            // 
            this.instantZoomLabel.AutoSize = true;
            this.instantZoomLabel.Location = new System.Drawing.Point(74, 58);
            this.instantZoomLabel.Name = "instantZoomLabel";
            this.instantZoomLabel.Size = new System.Drawing.Size(197, 20);
            this.instantZoomLabel.TabIndex = 3;
            this.instantZoomLabel.Text = "% Zoom (0 = Fit-in-window)";
            // 
            // zoomStepsBox
            // 
            this.zoomStepsBox.Controls.Add(this.zoomStepsFitToStop);
            this.zoomStepsBox.Controls.Add(this.zoomStepsIndex);
            this.zoomStepsBox.Controls.Add(this.invertWheelZoomSteps);
            this.zoomStepsBox.Controls.Add(this.zoomStepsFitInStop);
            this.zoomStepsBox.Controls.Add(this.zoomStepsRelativeRadio);
            this.zoomStepsBox.Controls.Add(this.zoomStepsConstantRadio);
            this.zoomStepsBox.Controls.Add(this.zoomStepsLabel);
            this.zoomStepsBox.Controls.Add(this.zoomStepsPercentage);
            this.zoomStepsBox.Location = new System.Drawing.Point(8, 7);
            this.zoomStepsBox.Name = "zoomStepsBox";
            this.zoomStepsBox.Size = new System.Drawing.Size(560, 194);
            this.zoomStepsBox.TabIndex = 0;
            this.zoomStepsBox.TabStop = false;
            this.zoomStepsBox.Text = "Zoom steps (use large increments to mimic Instant zoom)";
            // 
            // zoomStepsFitToStop
            // 
            this.zoomStepsFitToStop.AutoSize = true;
            this.zoomStepsFitToStop.Location = new System.Drawing.Point(6, 123);
            this.zoomStepsFitToStop.Name = "zoomStepsFitToStop";
            this.zoomStepsFitToStop.Size = new System.Drawing.Size(364, 24);
            this.zoomStepsFitToStop.TabIndex = 5;
            this.zoomStepsFitToStop.Text = "Additional stop at Fit-to-window (width or height)";
            this.zoomStepsFitToStop.UseVisualStyleBackColor = true;
            this.zoomStepsFitToStop.CheckedChanged += new System.EventHandler(this.zoomStepsFitToStop_CheckedChanged);
            // 
            // zoomStepsIndex
            // 
            this.zoomStepsIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zoomStepsIndex.FormattingEnabled = true;
            this.zoomStepsIndex.Items.AddRange(new object[] {
            "Zoom in/Pan to center",
            "Zoom at cursor",
            "Zoom at center"});
            this.zoomStepsIndex.Location = new System.Drawing.Point(6, 153);
            this.zoomStepsIndex.Name = "zoomStepsIndex";
            this.zoomStepsIndex.Size = new System.Drawing.Size(222, 28);
            this.zoomStepsIndex.TabIndex = 6;
            this.zoomStepsIndex.SelectedIndexChanged += new System.EventHandler(this.zoomStepsIndex_SelectedIndexChanged);
            // 
            // invertWheelZoomSteps
            // 
            this.invertWheelZoomSteps.AutoSize = true;
            this.invertWheelZoomSteps.Location = new System.Drawing.Point(240, 155);
            this.invertWheelZoomSteps.Name = "invertWheelZoomSteps";
            this.invertWheelZoomSteps.Size = new System.Drawing.Size(222, 24);
            this.invertWheelZoomSteps.TabIndex = 7;
            this.invertWheelZoomSteps.Text = "Invert mouse wheel direction";
            this.invertWheelZoomSteps.UseVisualStyleBackColor = true;
            this.invertWheelZoomSteps.CheckedChanged += new System.EventHandler(this.invertWheelZoomSteps_CheckedChanged);
            // 
            // zoomStepsFitInStop
            // 
            this.zoomStepsFitInStop.AutoSize = true;
            this.zoomStepsFitInStop.Location = new System.Drawing.Point(6, 93);
            this.zoomStepsFitInStop.Name = "zoomStepsFitInStop";
            this.zoomStepsFitInStop.Size = new System.Drawing.Size(247, 24);
            this.zoomStepsFitInStop.TabIndex = 4;
            this.zoomStepsFitInStop.Text = "Additional stop at Fit-in-window";
            this.zoomStepsFitInStop.UseVisualStyleBackColor = true;
            this.zoomStepsFitInStop.CheckedChanged += new System.EventHandler(this.zoomStepsFitInStop_CheckedChanged);
            // 
            // zoomStepsRelativeRadio
            // 
            this.zoomStepsRelativeRadio.AutoSize = true;
            this.zoomStepsRelativeRadio.Checked = true;
            this.zoomStepsRelativeRadio.Location = new System.Drawing.Point(6, 26);
            this.zoomStepsRelativeRadio.Name = "zoomStepsRelativeRadio";
            this.zoomStepsRelativeRadio.Size = new System.Drawing.Size(156, 24);
            this.zoomStepsRelativeRadio.TabIndex = 0;
            this.zoomStepsRelativeRadio.TabStop = true;
            this.zoomStepsRelativeRadio.Text = "From current zoom";
            this.zoomStepsRelativeRadio.UseVisualStyleBackColor = true;
            this.zoomStepsRelativeRadio.CheckedChanged += new System.EventHandler(this.zoomStepsRelativeRadio_CheckedChanged);
            // 
            // zoomStepsConstantRadio
            // 
            this.zoomStepsConstantRadio.AutoSize = true;
            this.zoomStepsConstantRadio.Location = new System.Drawing.Point(184, 26);
            this.zoomStepsConstantRadio.Name = "zoomStepsConstantRadio";
            this.zoomStepsConstantRadio.Size = new System.Drawing.Size(208, 24);
            this.zoomStepsConstantRadio.TabIndex = 1;
            this.zoomStepsConstantRadio.Text = "From 100% (constant slots)";
            this.zoomStepsConstantRadio.UseVisualStyleBackColor = true;
            // 
            // zoomStepsLabel
            // 
            this.zoomStepsLabel.AutoSize = true;
            this.zoomStepsLabel.Location = new System.Drawing.Point(74, 59);
            this.zoomStepsLabel.Name = "zoomStepsLabel";
            this.zoomStepsLabel.Size = new System.Drawing.Size(230, 20);
            this.zoomStepsLabel.TabIndex = 3;
            this.zoomStepsLabel.Text = "% Increment (decrement derived)";
            // 
            // zoomStepsPercentage
            // 
            this.zoomStepsPercentage.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.zoomStepsPercentage.Location = new System.Drawing.Point(6, 57);
            this.zoomStepsPercentage.Maximum = new decimal(new int[] { 1600, 0, 0, 0 });
            this.zoomStepsPercentage.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.zoomStepsPercentage.Name = "zoomStepsPercentage";
            this.zoomStepsPercentage.Size = new System.Drawing.Size(62, 27);
            this.zoomStepsPercentage.TabIndex = 2;
            this.zoomStepsPercentage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.zoomStepsPercentage.Value = new decimal(new int[] { 80, 0, 0, 0 });
            this.zoomStepsPercentage.ValueChanged += new System.EventHandler(this.zoomStepsPercentage_ValueChanged);
            // 
            // miscTab
            // 
            this.miscTab.Controls.Add(this.groupBox4);
            this.miscTab.Controls.Add(this.aboutButton);
            this.miscTab.Controls.Add(this.restoreSettingsButton);
            this.miscTab.Location = new System.Drawing.Point(4, 29);
            this.miscTab.Name = "miscTab";
            this.miscTab.Padding = new System.Windows.Forms.Padding(3);
            this.miscTab.Size = new System.Drawing.Size(576, 587);
            this.miscTab.TabIndex = 0;
            this.miscTab.Text = "Misc";
            this.miscTab.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.ignoreDeleteKey);
            this.groupBox4.Controls.Add(this.label20);
            this.groupBox4.Controls.Add(this.deleteFileOptionIndex);
            this.groupBox4.Location = new System.Drawing.Point(8, 7);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(560, 85);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Miscellaneous";
            // 
            // ignoreDeleteKey
            // 
            this.ignoreDeleteKey.AutoSize = true;
            this.ignoreDeleteKey.Location = new System.Drawing.Point(408, 48);
            this.ignoreDeleteKey.Name = "ignoreDeleteKey";
            this.ignoreDeleteKey.Size = new System.Drawing.Size(146, 24);
            this.ignoreDeleteKey.TabIndex = 2;
            this.ignoreDeleteKey.Text = "Ignore delete key";
            this.ignoreDeleteKey.UseVisualStyleBackColor = true;
            this.ignoreDeleteKey.CheckedChanged += new System.EventHandler(this.ignoreDeleteKey_CheckedChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 23);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(122, 20);
            this.label20.TabIndex = 0;
            this.label20.Text = "Removing image";
            // 
            // deleteFileOptionIndex
            // 
            this.deleteFileOptionIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deleteFileOptionIndex.FormattingEnabled = true;
            this.deleteFileOptionIndex.Items.AddRange(new object[] {
            "Removes image from list only",
            "Also deletes file into trash if confirmed",
            "Also deletes file into trash without confirmation"});
            this.deleteFileOptionIndex.Location = new System.Drawing.Point(6, 46);
            this.deleteFileOptionIndex.Name = "deleteFileOptionIndex";
            this.deleteFileOptionIndex.Size = new System.Drawing.Size(396, 28);
            this.deleteFileOptionIndex.TabIndex = 1;
            this.deleteFileOptionIndex.SelectedIndexChanged += new System.EventHandler(this.deleteFileOptionIndex_SelectedIndexChanged);
            // 
            // aboutButton
            // 
            this.aboutButton.Location = new System.Drawing.Point(8, 140);
            this.aboutButton.Name = "aboutButton";
            this.aboutButton.Size = new System.Drawing.Size(560, 32);
            this.aboutButton.TabIndex = 2;
            this.aboutButton.Text = "About ModernView ...";
            this.aboutButton.UseVisualStyleBackColor = true;
            this.aboutButton.Click += new System.EventHandler(this.aboutButton_Click);
            // 
            // restoreSettingsButton
            // 
            this.restoreSettingsButton.Location = new System.Drawing.Point(8, 100);
            this.restoreSettingsButton.Name = "restoreSettingsButton";
            this.restoreSettingsButton.Size = new System.Drawing.Size(560, 32);
            this.restoreSettingsButton.TabIndex = 1;
            this.restoreSettingsButton.Text = "Reset all settings to default (Reload)";
            this.restoreSettingsButton.UseVisualStyleBackColor = false;
            this.restoreSettingsButton.Click += new System.EventHandler(this.restoreSettingsButton_Click);
            // 
            // configTab
            // 
            this.configTab.Controls.Add(this.renderTab);
            this.configTab.Controls.Add(this.thumbsTab);
            this.configTab.Controls.Add(this.loadTab);
            this.configTab.Controls.Add(this.sortTab);
            this.configTab.Controls.Add(this.zoomTab);
            this.configTab.Controls.Add(this.panTab);
            this.configTab.Controls.Add(this.slideTab);
            this.configTab.Controls.Add(this.inputTab);
            this.configTab.Controls.Add(this.miscTab);
            this.configTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configTab.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.configTab.Location = new System.Drawing.Point(0, 0);
            this.configTab.Name = "configTab";
            this.configTab.Padding = new System.Drawing.Point(0, 0);
            this.configTab.SelectedIndex = 0;
            this.configTab.Size = new System.Drawing.Size(584, 620);
            this.configTab.TabIndex = 0;
            this.configTab.SelectedIndexChanged += new System.EventHandler(this.ConfigTab_SelectedIndexChanged);
            // 
            // renderTab
            // 
            this.renderTab.BackColor = System.Drawing.Color.Transparent;
            this.renderTab.Controls.Add(this.label10);
            this.renderTab.Controls.Add(this.multiDisplayBox);
            this.renderTab.Controls.Add(this.label14);
            this.renderTab.Controls.Add(this.renderColorBox);
            this.renderTab.Controls.Add(this.label22);
            this.renderTab.Controls.Add(this.imageFilteringBox);
            this.renderTab.Controls.Add(this.animationLength);
            this.renderTab.Location = new System.Drawing.Point(4, 29);
            this.renderTab.Name = "renderTab";
            this.renderTab.Padding = new System.Windows.Forms.Padding(3);
            this.renderTab.Size = new System.Drawing.Size(576, 587);
            this.renderTab.TabIndex = 6;
            this.renderTab.Text = "Render";
            this.renderTab.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(497, 516);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(66, 20);
            this.label10.TabIndex = 6;
            this.label10.Text = "Leisurely";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // multiDisplayBox
            // 
            this.multiDisplayBox.Controls.Add(this.label21);
            this.multiDisplayBox.Controls.Add(this.fullscreenPopupHitsize);
            this.multiDisplayBox.Controls.Add(this.hideCursorInFullscreenIndex);
            this.multiDisplayBox.Controls.Add(this.label24);
            this.multiDisplayBox.Controls.Add(this.useMultiDisplay);
            this.multiDisplayBox.Controls.Add(this.fullScreenComboBox);
            this.multiDisplayBox.Location = new System.Drawing.Point(8, 7);
            this.multiDisplayBox.Name = "multiDisplayBox";
            this.multiDisplayBox.Size = new System.Drawing.Size(560, 172);
            this.multiDisplayBox.TabIndex = 0;
            this.multiDisplayBox.TabStop = false;
            this.multiDisplayBox.Text = "Multi-Display/Fullscreen";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(64, 124);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(443, 40);
            this.label21.TabIndex = 5;
            this.label21.Text = "Max. cursor distance (pixels) to screen edges for panels to pop up\r\n(set to 0 if " +
    "it won\'t work with buggy AMD/ATI graphics drivers)";
            // 
            // fullscreenPopupHitsize
            // 
            this.fullscreenPopupHitsize.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.fullscreenPopupHitsize.Increment = new decimal(new int[] { 2, 0, 0, 0 });
            this.fullscreenPopupHitsize.Location = new System.Drawing.Point(6, 130);
            this.fullscreenPopupHitsize.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.fullscreenPopupHitsize.Name = "fullscreenPopupHitsize";
            this.fullscreenPopupHitsize.Size = new System.Drawing.Size(52, 27);
            this.fullscreenPopupHitsize.TabIndex = 4;
            this.fullscreenPopupHitsize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.fullscreenPopupHitsize.Value = new decimal(new int[] { 200, 0, 0, 0 });
            this.fullscreenPopupHitsize.ValueChanged += new System.EventHandler(this.fullscreenPopupHitsize_ValueChanged);
            // 
            // hideCursorInFullscreenIndex
            // 
            this.hideCursorInFullscreenIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hideCursorInFullscreenIndex.FormattingEnabled = true;
            this.hideCursorInFullscreenIndex.Items.AddRange(new object[] {
            "Never",
            "In slideshow mode only",
            "In slideshow mode and if mouse doesn\'t move",
            "Always except if no mouse action and mouse moves"});
            this.hideCursorInFullscreenIndex.Location = new System.Drawing.Point(6, 90);
            this.hideCursorInFullscreenIndex.Name = "hideCursorInFullscreenIndex";
            this.hideCursorInFullscreenIndex.Size = new System.Drawing.Size(457, 28);
            this.hideCursorInFullscreenIndex.TabIndex = 2;
            this.hideCursorInFullscreenIndex.SelectedIndexChanged += new System.EventHandler(this.hideCursorInFullscreenIndex_SelectedIndexChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(469, 93);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(85, 20);
            this.label24.TabIndex = 3;
            this.label24.Text = "Hide cursor";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // useMultiDisplay
            // 
            this.useMultiDisplay.AutoSize = true;
            this.useMultiDisplay.Location = new System.Drawing.Point(6, 60);
            this.useMultiDisplay.Name = "useMultiDisplay";
            this.useMultiDisplay.Size = new System.Drawing.Size(437, 24);
            this.useMultiDisplay.TabIndex = 1;
            this.useMultiDisplay.Text = "Show thumbs and fullscreen on different displays (if possible)";
            this.useMultiDisplay.UseVisualStyleBackColor = true;
            this.useMultiDisplay.CheckedChanged += new System.EventHandler(this.useMultiDisplay_CheckedChanged);
            // 
            // fullScreenComboBox
            // 
            this.fullScreenComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fullScreenComboBox.FormattingEnabled = true;
            this.fullScreenComboBox.Location = new System.Drawing.Point(6, 26);
            this.fullScreenComboBox.Name = "fullScreenComboBox";
            this.fullScreenComboBox.Size = new System.Drawing.Size(548, 28);
            this.fullScreenComboBox.TabIndex = 0;
            this.fullScreenComboBox.SelectedIndexChanged += new System.EventHandler(this.fullScreenComboBox_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(10, 517);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(58, 20);
            this.label14.TabIndex = 4;
            this.label14.Text = "Snappy";
            // 
            // renderColorBox
            // 
            this.renderColorBox.Controls.Add(this.imageFrameIndex);
            this.renderColorBox.Controls.Add(this.imageFrameFullscreenIndex);
            this.renderColorBox.Controls.Add(this.fullscreenFrameColorBox);
            this.renderColorBox.Controls.Add(this.fullscreenBackColorBox);
            this.renderColorBox.Controls.Add(this.fullscreenFrameColorButton);
            this.renderColorBox.Controls.Add(this.fullscreenBackColorButton);
            this.renderColorBox.Controls.Add(this.frameColorDialogButton);
            this.renderColorBox.Controls.Add(this.frameColorBox);
            this.renderColorBox.Controls.Add(this.backColorDialogButton);
            this.renderColorBox.Controls.Add(this.backColorBox);
            this.renderColorBox.Location = new System.Drawing.Point(8, 186);
            this.renderColorBox.Name = "renderColorBox";
            this.renderColorBox.Size = new System.Drawing.Size(560, 152);
            this.renderColorBox.TabIndex = 1;
            this.renderColorBox.TabStop = false;
            this.renderColorBox.Text = "Image frame and colors";
            // 
            // imageFrameIndex
            // 
            this.imageFrameIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.imageFrameIndex.FormattingEnabled = true;
            this.imageFrameIndex.Items.AddRange(new object[] {
            " Draw thin frame around image",
            " Draw thin frame over image",
            " Draw thick frame over image",
            " Draw no frame"});
            this.imageFrameIndex.Location = new System.Drawing.Point(6, 74);
            this.imageFrameIndex.Name = "imageFrameIndex";
            this.imageFrameIndex.Size = new System.Drawing.Size(240, 28);
            this.imageFrameIndex.TabIndex = 2;
            this.imageFrameIndex.SelectedIndexChanged += new System.EventHandler(this.imageFrameIndex_SelectedIndexChanged);
            // 
            // imageFrameFullscreenIndex
            // 
            this.imageFrameFullscreenIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.imageFrameFullscreenIndex.FormattingEnabled = true;
            this.imageFrameFullscreenIndex.Items.AddRange(new object[] {
            " Draw thin frame around image",
            " Draw thin frame over image",
            " Draw thick frame over image",
            " Draw no frame"});
            this.imageFrameFullscreenIndex.Location = new System.Drawing.Point(269, 74);
            this.imageFrameFullscreenIndex.Name = "imageFrameFullscreenIndex";
            this.imageFrameFullscreenIndex.Size = new System.Drawing.Size(240, 28);
            this.imageFrameFullscreenIndex.TabIndex = 3;
            this.imageFrameFullscreenIndex.SelectedIndexChanged += new System.EventHandler(this.imageFrameFullscreenIndex_SelectedIndexChanged);
            // 
            // fullscreenFrameColorBox
            // 
            this.fullscreenFrameColorBox.BackColor = System.Drawing.Color.White;
            this.fullscreenFrameColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fullscreenFrameColorBox.Location = new System.Drawing.Point(477, 110);
            this.fullscreenFrameColorBox.Name = "fullscreenFrameColorBox";
            this.fullscreenFrameColorBox.Size = new System.Drawing.Size(32, 32);
            this.fullscreenFrameColorBox.TabIndex = 11;
            this.fullscreenFrameColorBox.TabStop = false;
            this.fullscreenFrameColorBox.BackColorChanged += new System.EventHandler(this.fullscreenFrameColorBox_BackColorChanged);
            this.fullscreenFrameColorBox.Click += new System.EventHandler(this.fullscreenFrameColorBox_Click);
            // 
            // fullscreenBackColorBox
            // 
            this.fullscreenBackColorBox.BackColor = System.Drawing.Color.Navy;
            this.fullscreenBackColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fullscreenBackColorBox.Location = new System.Drawing.Point(477, 26);
            this.fullscreenBackColorBox.Name = "fullscreenBackColorBox";
            this.fullscreenBackColorBox.Size = new System.Drawing.Size(32, 32);
            this.fullscreenBackColorBox.TabIndex = 10;
            this.fullscreenBackColorBox.TabStop = false;
            this.fullscreenBackColorBox.BackColorChanged += new System.EventHandler(this.fullscreenBackColorBox_BackColorChanged);
            this.fullscreenBackColorBox.Click += new System.EventHandler(this.fullscreenBackColorBox_Click);
            // 
            // fullscreenFrameColorButton
            // 
            this.fullscreenFrameColorButton.Location = new System.Drawing.Point(269, 110);
            this.fullscreenFrameColorButton.Name = "fullscreenFrameColorButton";
            this.fullscreenFrameColorButton.Size = new System.Drawing.Size(202, 32);
            this.fullscreenFrameColorButton.TabIndex = 5;
            this.fullscreenFrameColorButton.Text = "Frame fullscreen ...";
            this.fullscreenFrameColorButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fullscreenFrameColorButton.UseVisualStyleBackColor = true;
            this.fullscreenFrameColorButton.Click += new System.EventHandler(this.fullscreenFrameColorButton_Click);
            // 
            // fullscreenBackColorButton
            // 
            this.fullscreenBackColorButton.Location = new System.Drawing.Point(269, 26);
            this.fullscreenBackColorButton.Name = "fullscreenBackColorButton";
            this.fullscreenBackColorButton.Size = new System.Drawing.Size(202, 32);
            this.fullscreenBackColorButton.TabIndex = 1;
            this.fullscreenBackColorButton.Text = "Background fullscreen ...";
            this.fullscreenBackColorButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fullscreenBackColorButton.UseVisualStyleBackColor = true;
            this.fullscreenBackColorButton.Click += new System.EventHandler(this.fullscreenBackColorButton_Click);
            // 
            // frameColorDialogButton
            // 
            this.frameColorDialogButton.Location = new System.Drawing.Point(6, 110);
            this.frameColorDialogButton.Name = "frameColorDialogButton";
            this.frameColorDialogButton.Size = new System.Drawing.Size(202, 32);
            this.frameColorDialogButton.TabIndex = 4;
            this.frameColorDialogButton.Text = "Frame color ...";
            this.frameColorDialogButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.frameColorDialogButton.UseVisualStyleBackColor = true;
            this.frameColorDialogButton.Click += new System.EventHandler(this.frameColorDialogButton_Click);
            // 
            // frameColorBox
            // 
            this.frameColorBox.BackColor = System.Drawing.Color.White;
            this.frameColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.frameColorBox.Location = new System.Drawing.Point(214, 110);
            this.frameColorBox.Name = "frameColorBox";
            this.frameColorBox.Size = new System.Drawing.Size(32, 32);
            this.frameColorBox.TabIndex = 7;
            this.frameColorBox.TabStop = false;
            this.frameColorBox.BackColorChanged += new System.EventHandler(this.frameColorBox_BackColorChanged);
            this.frameColorBox.Click += new System.EventHandler(this.frameColorBox_Click);
            // 
            // backColorDialogButton
            // 
            this.backColorDialogButton.Location = new System.Drawing.Point(6, 26);
            this.backColorDialogButton.Name = "backColorDialogButton";
            this.backColorDialogButton.Size = new System.Drawing.Size(202, 32);
            this.backColorDialogButton.TabIndex = 0;
            this.backColorDialogButton.Text = "Background color ...";
            this.backColorDialogButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.backColorDialogButton.UseVisualStyleBackColor = true;
            this.backColorDialogButton.Click += new System.EventHandler(this.backColorDialogButton_Click);
            // 
            // backColorBox
            // 
            this.backColorBox.BackColor = System.Drawing.Color.Navy;
            this.backColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.backColorBox.Location = new System.Drawing.Point(214, 26);
            this.backColorBox.Name = "backColorBox";
            this.backColorBox.Size = new System.Drawing.Size(32, 32);
            this.backColorBox.TabIndex = 0;
            this.backColorBox.TabStop = false;
            this.backColorBox.BackColorChanged += new System.EventHandler(this.backColorBox_BackColorChanged);
            this.backColorBox.Click += new System.EventHandler(this.backColorBox_Click);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(226, 517);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(124, 20);
            this.label22.TabIndex = 5;
            this.label22.Text = "Animation length";
            this.label22.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // imageFilteringBox
            // 
            this.imageFilteringBox.Controls.Add(this.enableMipmap);
            this.imageFilteringBox.Controls.Add(this.enableMagFilter);
            this.imageFilteringBox.Controls.Add(this.lodBiasLabel);
            this.imageFilteringBox.Controls.Add(this.lodBias);
            this.imageFilteringBox.Location = new System.Drawing.Point(8, 346);
            this.imageFilteringBox.Name = "imageFilteringBox";
            this.imageFilteringBox.Size = new System.Drawing.Size(560, 131);
            this.imageFilteringBox.TabIndex = 2;
            this.imageFilteringBox.TabStop = false;
            this.imageFilteringBox.Text = "Image filtering";
            // 
            // enableMipmap
            // 
            this.enableMipmap.AutoSize = true;
            this.enableMipmap.Location = new System.Drawing.Point(6, 56);
            this.enableMipmap.Name = "enableMipmap";
            this.enableMipmap.Size = new System.Drawing.Size(450, 24);
            this.enableMipmap.TabIndex = 1;
            this.enableMipmap.Text = "Mipmap filtering for minification / No aliasing (slower loading)";
            this.enableMipmap.UseVisualStyleBackColor = true;
            this.enableMipmap.CheckedChanged += new System.EventHandler(this.enableMipmap_CheckedChanged);
            // 
            // enableMagFilter
            // 
            this.enableMagFilter.AutoSize = true;
            this.enableMagFilter.Location = new System.Drawing.Point(6, 26);
            this.enableMagFilter.Name = "enableMagFilter";
            this.enableMagFilter.Size = new System.Drawing.Size(292, 24);
            this.enableMagFilter.TabIndex = 0;
            this.enableMagFilter.Text = "Linear filtering for image magnification";
            this.enableMagFilter.UseVisualStyleBackColor = true;
            this.enableMagFilter.CheckedChanged += new System.EventHandler(this.enableMagFilter_CheckedChanged);
            // 
            // lodBiasLabel
            // 
            this.lodBiasLabel.AutoSize = true;
            this.lodBiasLabel.Enabled = false;
            this.lodBiasLabel.Location = new System.Drawing.Point(95, 83);
            this.lodBiasLabel.Name = "lodBiasLabel";
            this.lodBiasLabel.Size = new System.Drawing.Size(266, 40);
            this.lodBiasLabel.TabIndex = 3;
            this.lodBiasLabel.Text = "Increase minification sharpness a.k.a.\r\nNegative LOD bias (can cause aliasing)\r\n";
            this.lodBiasLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lodBias
            // 
            this.lodBias.DecimalPlaces = 2;
            this.lodBias.Enabled = false;
            this.lodBias.Increment = new decimal(new int[] { 25, 0, 0, 131072 });
            this.lodBias.Location = new System.Drawing.Point(31, 90);
            this.lodBias.Maximum = new decimal(new int[] { 2, 0, 0, 0 });
            this.lodBias.Name = "lodBias";
            this.lodBias.Size = new System.Drawing.Size(58, 27);
            this.lodBias.TabIndex = 2;
            this.lodBias.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lodBias.ValueChanged += new System.EventHandler(this.lodBias_ValueChanged);
            // 
            // animationLength
            // 
            this.animationLength.LargeChange = 40;
            this.animationLength.Location = new System.Drawing.Point(8, 483);
            this.animationLength.Maximum = 500;
            this.animationLength.Name = "animationLength";
            this.animationLength.Size = new System.Drawing.Size(560, 56);
            this.animationLength.SmallChange = 10;
            this.animationLength.TabIndex = 3;
            this.animationLength.TickFrequency = 20;
            this.animationLength.Value = 180;
            this.animationLength.Scroll += new System.EventHandler(this.animationLength_Scroll);
            // 
            // thumbsTab
            // 
            this.thumbsTab.Controls.Add(this.groupBox2);
            this.thumbsTab.Controls.Add(this.labelFullscreenColumns);
            this.thumbsTab.Controls.Add(this.numberThumbColsFullscreen);
            this.thumbsTab.Controls.Add(this.labelWindowColumns);
            this.thumbsTab.Controls.Add(this.numberThumbColsWindow);
            this.thumbsTab.Controls.Add(this.labelThumbColumns);
            this.thumbsTab.Controls.Add(this.thumbHeightLabel);
            this.thumbsTab.Controls.Add(this.thumbHeightListBox);
            this.thumbsTab.Controls.Add(this.thumbAspectListBox);
            this.thumbsTab.Controls.Add(this.thumbAspectLabel);
            this.thumbsTab.Location = new System.Drawing.Point(4, 29);
            this.thumbsTab.Name = "thumbsTab";
            this.thumbsTab.Size = new System.Drawing.Size(576, 587);
            this.thumbsTab.TabIndex = 9;
            this.thumbsTab.Text = "Thumbs";
            this.thumbsTab.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.metadataDateDisplayIndex);
            this.groupBox2.Controls.Add(this.noArtist);
            this.groupBox2.Controls.Add(this.noUserComment);
            this.groupBox2.Controls.Add(this.maxStatusStripLinesFixed);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.maxStatusStripLines);
            this.groupBox2.Controls.Add(this.showExifInfo);
            this.groupBox2.Location = new System.Drawing.Point(8, 241);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(560, 227);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Metadata";
            // 
            // metadataDateDisplayIndex
            // 
            this.metadataDateDisplayIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.metadataDateDisplayIndex.FormattingEnabled = true;
            this.metadataDateDisplayIndex.Items.AddRange(new object[] {
            "Always display date taken (Exif) if available",
            "Display file date if sorting is set to file date modified",
            "Always display file date"});
            this.metadataDateDisplayIndex.Location = new System.Drawing.Point(6, 56);
            this.metadataDateDisplayIndex.Name = "metadataDateDisplayIndex";
            this.metadataDateDisplayIndex.Size = new System.Drawing.Size(410, 28);
            this.metadataDateDisplayIndex.TabIndex = 1;
            this.metadataDateDisplayIndex.SelectedIndexChanged += new System.EventHandler(this.metadataDateDisplayIndex_SelectedIndexChanged);
            // 
            // noArtist
            // 
            this.noArtist.AutoSize = true;
            this.noArtist.Location = new System.Drawing.Point(6, 191);
            this.noArtist.Name = "noArtist";
            this.noArtist.Size = new System.Drawing.Size(328, 24);
            this.noArtist.TabIndex = 6;
            this.noArtist.Text = "Don\'t add Artist (photo credit) to description";
            this.noArtist.UseVisualStyleBackColor = true;
            this.noArtist.CheckedChanged += new System.EventHandler(this.noArtist_CheckedChanged);
            // 
            // noUserComment
            // 
            this.noUserComment.AutoSize = true;
            this.noUserComment.Location = new System.Drawing.Point(6, 161);
            this.noUserComment.Name = "noUserComment";
            this.noUserComment.Size = new System.Drawing.Size(510, 24);
            this.noUserComment.TabIndex = 5;
            this.noUserComment.Text = "Don\'t add User comment to description (often junk or wrongly encoded)";
            this.noUserComment.UseVisualStyleBackColor = true;
            this.noUserComment.CheckedChanged += new System.EventHandler(this.noUserComment_CheckedChanged);
            // 
            // maxStatusStripLinesFixed
            // 
            this.maxStatusStripLinesFixed.AutoSize = true;
            this.maxStatusStripLinesFixed.Location = new System.Drawing.Point(6, 131);
            this.maxStatusStripLinesFixed.Name = "maxStatusStripLinesFixed";
            this.maxStatusStripLinesFixed.Size = new System.Drawing.Size(410, 24);
            this.maxStatusStripLinesFixed.TabIndex = 4;
            this.maxStatusStripLinesFixed.Text = "Always display same # of lines (fixed instead of maximal)";
            this.maxStatusStripLinesFixed.UseVisualStyleBackColor = true;
            this.maxStatusStripLinesFixed.CheckedChanged += new System.EventHandler(this.maxStatusStripLinesFixed_CheckedChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(56, 97);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(398, 20);
            this.label17.TabIndex = 3;
            this.label17.Text = "Lines for image description (caption) at bottom of window";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // maxStatusStripLines
            // 
            this.maxStatusStripLines.Location = new System.Drawing.Point(6, 95);
            this.maxStatusStripLines.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            this.maxStatusStripLines.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.maxStatusStripLines.Name = "maxStatusStripLines";
            this.maxStatusStripLines.Size = new System.Drawing.Size(43, 27);
            this.maxStatusStripLines.TabIndex = 2;
            this.maxStatusStripLines.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maxStatusStripLines.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.maxStatusStripLines.ValueChanged += new System.EventHandler(this.maxStatusStripLines_ValueChanged);
            // 
            // showExifInfo
            // 
            this.showExifInfo.AutoSize = true;
            this.showExifInfo.Location = new System.Drawing.Point(6, 26);
            this.showExifInfo.Name = "showExifInfo";
            this.showExifInfo.Size = new System.Drawing.Size(467, 24);
            this.showExifInfo.TabIndex = 0;
            this.showExifInfo.Text = "Show selected metadata properties at bottom of thumbnail panel";
            this.showExifInfo.UseVisualStyleBackColor = true;
            this.showExifInfo.CheckedChanged += new System.EventHandler(this.showExifInfo_CheckedChanged);
            // 
            // labelFullscreenColumns
            // 
            this.labelFullscreenColumns.AutoSize = true;
            this.labelFullscreenColumns.Location = new System.Drawing.Point(206, 34);
            this.labelFullscreenColumns.Name = "labelFullscreenColumns";
            this.labelFullscreenColumns.Size = new System.Drawing.Size(196, 20);
            this.labelFullscreenColumns.TabIndex = 4;
            this.labelFullscreenColumns.Text = "Fullscreen (0 = like Window)";
            // 
            // numberThumbColsFullscreen
            // 
            this.numberThumbColsFullscreen.Location = new System.Drawing.Point(154, 32);
            this.numberThumbColsFullscreen.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.numberThumbColsFullscreen.Name = "numberThumbColsFullscreen";
            this.numberThumbColsFullscreen.Size = new System.Drawing.Size(46, 27);
            this.numberThumbColsFullscreen.TabIndex = 3;
            this.numberThumbColsFullscreen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numberThumbColsFullscreen.Value = new decimal(new int[] { 20, 0, 0, 0 });
            this.numberThumbColsFullscreen.ValueChanged += new System.EventHandler(this.numberThumbColsFullscreen_ValueChanged);
            // 
            // labelWindowColumns
            // 
            this.labelWindowColumns.AutoSize = true;
            this.labelWindowColumns.Location = new System.Drawing.Point(61, 34);
            this.labelWindowColumns.Name = "labelWindowColumns";
            this.labelWindowColumns.Size = new System.Drawing.Size(64, 20);
            this.labelWindowColumns.TabIndex = 2;
            this.labelWindowColumns.Text = "Window";
            // 
            // numberThumbColsWindow
            // 
            this.numberThumbColsWindow.Location = new System.Drawing.Point(9, 32);
            this.numberThumbColsWindow.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.numberThumbColsWindow.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numberThumbColsWindow.Name = "numberThumbColsWindow";
            this.numberThumbColsWindow.Size = new System.Drawing.Size(46, 27);
            this.numberThumbColsWindow.TabIndex = 1;
            this.numberThumbColsWindow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numberThumbColsWindow.Value = new decimal(new int[] { 20, 0, 0, 0 });
            this.numberThumbColsWindow.ValueChanged += new System.EventHandler(this.numberThumbColsWindow_ValueChanged);
            // 
            // labelThumbColumns
            // 
            this.labelThumbColumns.AutoSize = true;
            this.labelThumbColumns.Location = new System.Drawing.Point(5, 7);
            this.labelThumbColumns.Name = "labelThumbColumns";
            this.labelThumbColumns.Size = new System.Drawing.Size(377, 20);
            this.labelThumbColumns.TabIndex = 0;
            this.labelThumbColumns.Text = "Maximal columns (depends on thumbnail/screen width)";
            // 
            // thumbHeightLabel
            // 
            this.thumbHeightLabel.AutoSize = true;
            this.thumbHeightLabel.Location = new System.Drawing.Point(6, 67);
            this.thumbHeightLabel.Name = "thumbHeightLabel";
            this.thumbHeightLabel.Size = new System.Drawing.Size(54, 20);
            this.thumbHeightLabel.TabIndex = 5;
            this.thumbHeightLabel.Text = "Height";
            // 
            // thumbHeightListBox
            // 
            this.thumbHeightListBox.FormattingEnabled = true;
            this.thumbHeightListBox.ItemHeight = 20;
            this.thumbHeightListBox.Items.AddRange(new object[] {
            "Tiny (48 pixel)",
            "Small (64 pixel)",
            "Medium (80 pixel)",
            "Large (112 pixel)",
            "Very large (160 pixel)",
            "Huge (240 pixel)",
            "Gigantic (360 pixel)"});
            this.thumbHeightListBox.Location = new System.Drawing.Point(8, 90);
            this.thumbHeightListBox.Name = "thumbHeightListBox";
            this.thumbHeightListBox.Size = new System.Drawing.Size(220, 144);
            this.thumbHeightListBox.TabIndex = 6;
            this.thumbHeightListBox.SelectedIndexChanged += new System.EventHandler(this.thumbHeightListBox_SelectedIndexChanged);
            // 
            // thumbAspectListBox
            // 
            this.thumbAspectListBox.FormattingEnabled = true;
            this.thumbAspectListBox.ItemHeight = 20;
            this.thumbAspectListBox.Items.AddRange(new object[] {
            "Square (1:1 = 1.0)",
            "Vintage TV (4:3 = 1.33)",
            "VistaVision (3:2 = 1.5)",
            "Widescreen TV (16:9 = 1.78)",
            "Super Widescreen (2:1 = 2.0)",
            "Ultra Widescreen (12:5 = 2.4)",
            "Panorama (4:1 = 4.0)"});
            this.thumbAspectListBox.Location = new System.Drawing.Point(234, 90);
            this.thumbAspectListBox.Name = "thumbAspectListBox";
            this.thumbAspectListBox.Size = new System.Drawing.Size(273, 144);
            this.thumbAspectListBox.TabIndex = 8;
            this.thumbAspectListBox.SelectedIndexChanged += new System.EventHandler(this.thumbAspectListBox_SelectedIndexChanged);
            // 
            // thumbAspectLabel
            // 
            this.thumbAspectLabel.AutoSize = true;
            this.thumbAspectLabel.Location = new System.Drawing.Point(232, 67);
            this.thumbAspectLabel.Name = "thumbAspectLabel";
            this.thumbAspectLabel.Size = new System.Drawing.Size(89, 20);
            this.thumbAspectLabel.TabIndex = 7;
            this.thumbAspectLabel.Text = "Aspect ratio";
            // 
            // loadTab
            // 
            this.loadTab.Controls.Add(this.reopenImageBox);
            this.loadTab.Location = new System.Drawing.Point(4, 29);
            this.loadTab.Name = "loadTab";
            this.loadTab.Padding = new System.Windows.Forms.Padding(3);
            this.loadTab.Size = new System.Drawing.Size(576, 587);
            this.loadTab.TabIndex = 8;
            this.loadTab.Text = "Load";
            this.loadTab.UseVisualStyleBackColor = true;
            // 
            // reopenImageBox
            // 
            this.reopenImageBox.Controls.Add(this.openDefaultPosLabel);
            this.reopenImageBox.Controls.Add(this.strictLockZoom);
            this.reopenImageBox.Controls.Add(this.groupBox3);
            this.reopenImageBox.Controls.Add(this.openImagePosIndex);
            this.reopenImageBox.Controls.Add(this.openPanoramaLabel);
            this.reopenImageBox.Controls.Add(this.openDefaultZoomLabel);
            this.reopenImageBox.Controls.Add(this.openPanoramaImageIndex);
            this.reopenImageBox.Controls.Add(this.applyLastViewingState);
            this.reopenImageBox.Controls.Add(this.openImageZoomIndex);
            this.reopenImageBox.Controls.Add(this.reopenImageLastSetting);
            this.reopenImageBox.Location = new System.Drawing.Point(8, 7);
            this.reopenImageBox.Name = "reopenImageBox";
            this.reopenImageBox.Size = new System.Drawing.Size(560, 410);
            this.reopenImageBox.TabIndex = 0;
            this.reopenImageBox.TabStop = false;
            this.reopenImageBox.Text = "Open/Reopen image";
            // 
            // openDefaultPosLabel
            // 
            this.openDefaultPosLabel.AutoSize = true;
            this.openDefaultPosLabel.Location = new System.Drawing.Point(422, 26);
            this.openDefaultPosLabel.Name = "openDefaultPosLabel";
            this.openDefaultPosLabel.Size = new System.Drawing.Size(116, 20);
            this.openDefaultPosLabel.TabIndex = 2;
            this.openDefaultPosLabel.Text = "Default position";
            this.openDefaultPosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // strictLockZoom
            // 
            this.strictLockZoom.AutoSize = true;
            this.strictLockZoom.Location = new System.Drawing.Point(30, 378);
            this.strictLockZoom.Name = "strictLockZoom";
            this.strictLockZoom.Size = new System.Drawing.Size(188, 24);
            this.strictLockZoom.TabIndex = 9;
            this.strictLockZoom.Text = "Enable strict Lock zoom";
            this.strictLockZoom.UseVisualStyleBackColor = true;
            this.strictLockZoom.CheckedChanged += new System.EventHandler(this.strictLockZoom_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.openPanoramaLabel2);
            this.groupBox3.Controls.Add(this.openPanoramaLabel1);
            this.groupBox3.Controls.Add(this.panoramaMinVerticalImageRatio);
            this.groupBox3.Controls.Add(this.panoramaMinImageRatioLabel);
            this.groupBox3.Controls.Add(this.panoramaMinHorizontalImageRatio);
            this.groupBox3.Controls.Add(this.panoramaMinDimSize);
            this.groupBox3.Controls.Add(this.panoramaMinDimLabel);
            this.groupBox3.Controls.Add(this.openPanoramaLabel4);
            this.groupBox3.Controls.Add(this.panoramaMinRatioLabel);
            this.groupBox3.Controls.Add(this.openPanoramaLabel3);
            this.groupBox3.Controls.Add(this.panoramaMinVerticalPercent);
            this.groupBox3.Controls.Add(this.panoramaMinHorizontalPercent);
            this.groupBox3.Location = new System.Drawing.Point(7, 123);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(547, 189);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Use panorama setting (set value to min to disable/pass condition)";
            // 
            // openPanoramaLabel2
            // 
            this.openPanoramaLabel2.AutoSize = true;
            this.openPanoramaLabel2.Location = new System.Drawing.Point(239, 54);
            this.openPanoramaLabel2.Name = "openPanoramaLabel2";
            this.openPanoramaLabel2.Size = new System.Drawing.Size(68, 20);
            this.openPanoramaLabel2.TabIndex = 4;
            this.openPanoramaLabel2.Text = "vertically";
            // 
            // openPanoramaLabel1
            // 
            this.openPanoramaLabel1.AutoSize = true;
            this.openPanoramaLabel1.Location = new System.Drawing.Point(70, 54);
            this.openPanoramaLabel1.Name = "openPanoramaLabel1";
            this.openPanoramaLabel1.Size = new System.Drawing.Size(87, 20);
            this.openPanoramaLabel1.TabIndex = 2;
            this.openPanoramaLabel1.Text = "horizontally";
            // 
            // panoramaMinVerticalImageRatio
            // 
            this.panoramaMinVerticalImageRatio.DecimalPlaces = 1;
            this.panoramaMinVerticalImageRatio.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.panoramaMinVerticalImageRatio.Location = new System.Drawing.Point(179, 51);
            this.panoramaMinVerticalImageRatio.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.panoramaMinVerticalImageRatio.Name = "panoramaMinVerticalImageRatio";
            this.panoramaMinVerticalImageRatio.Size = new System.Drawing.Size(54, 27);
            this.panoramaMinVerticalImageRatio.TabIndex = 3;
            this.panoramaMinVerticalImageRatio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.panoramaMinVerticalImageRatio.Value = new decimal(new int[] { 100, 0, 0, 65536 });
            this.panoramaMinVerticalImageRatio.ValueChanged += new System.EventHandler(this.panoramaMinVerticalImageRatio_ValueChanged);
            // 
            // panoramaMinImageRatioLabel
            // 
            this.panoramaMinImageRatioLabel.AutoSize = true;
            this.panoramaMinImageRatioLabel.Location = new System.Drawing.Point(6, 26);
            this.panoramaMinImageRatioLabel.Name = "panoramaMinImageRatioLabel";
            this.panoramaMinImageRatioLabel.Size = new System.Drawing.Size(245, 20);
            this.panoramaMinImageRatioLabel.TabIndex = 0;
            this.panoramaMinImageRatioLabel.Text = "if image aspect ratio is greater than";
            // 
            // panoramaMinHorizontalImageRatio
            // 
            this.panoramaMinHorizontalImageRatio.DecimalPlaces = 1;
            this.panoramaMinHorizontalImageRatio.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.panoramaMinHorizontalImageRatio.Location = new System.Drawing.Point(10, 52);
            this.panoramaMinHorizontalImageRatio.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.panoramaMinHorizontalImageRatio.Name = "panoramaMinHorizontalImageRatio";
            this.panoramaMinHorizontalImageRatio.Size = new System.Drawing.Size(54, 27);
            this.panoramaMinHorizontalImageRatio.TabIndex = 1;
            this.panoramaMinHorizontalImageRatio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.panoramaMinHorizontalImageRatio.Value = new decimal(new int[] { 100, 0, 0, 65536 });
            this.panoramaMinHorizontalImageRatio.ValueChanged += new System.EventHandler(this.panoramaMinHorizontalImageRatio_ValueChanged);
            // 
            // panoramaMinDimSize
            // 
            this.panoramaMinDimSize.Increment = new decimal(new int[] { 500, 0, 0, 0 });
            this.panoramaMinDimSize.Location = new System.Drawing.Point(10, 151);
            this.panoramaMinDimSize.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.panoramaMinDimSize.Name = "panoramaMinDimSize";
            this.panoramaMinDimSize.Size = new System.Drawing.Size(67, 27);
            this.panoramaMinDimSize.TabIndex = 10;
            this.panoramaMinDimSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.panoramaMinDimSize.Value = new decimal(new int[] { 10000, 0, 0, 0 });
            this.panoramaMinDimSize.ValueChanged += new System.EventHandler(this.panoramaMinDimSize_ValueChanged);
            // 
            // panoramaMinDimLabel
            // 
            this.panoramaMinDimLabel.AutoSize = true;
            this.panoramaMinDimLabel.Location = new System.Drawing.Point(83, 153);
            this.panoramaMinDimLabel.Name = "panoramaMinDimLabel";
            this.panoramaMinDimLabel.Size = new System.Drawing.Size(308, 20);
            this.panoramaMinDimLabel.TabIndex = 11;
            this.panoramaMinDimLabel.Text = "and if image dimension is larger in pixel than";
            // 
            // openPanoramaLabel4
            // 
            this.openPanoramaLabel4.AutoSize = true;
            this.openPanoramaLabel4.Location = new System.Drawing.Point(239, 115);
            this.openPanoramaLabel4.Name = "openPanoramaLabel4";
            this.openPanoramaLabel4.Size = new System.Drawing.Size(68, 20);
            this.openPanoramaLabel4.TabIndex = 9;
            this.openPanoramaLabel4.Text = "vertically";
            // 
            // panoramaMinRatioLabel
            // 
            this.panoramaMinRatioLabel.AutoSize = true;
            this.panoramaMinRatioLabel.Location = new System.Drawing.Point(6, 86);
            this.panoramaMinRatioLabel.Name = "panoramaMinRatioLabel";
            this.panoramaMinRatioLabel.Size = new System.Drawing.Size(419, 20);
            this.panoramaMinRatioLabel.TabIndex = 5;
            this.panoramaMinRatioLabel.Text = "and if offscreen percentage (for fit-to-window) is greater than";
            // 
            // openPanoramaLabel3
            // 
            this.openPanoramaLabel3.AutoSize = true;
            this.openPanoramaLabel3.Location = new System.Drawing.Point(70, 115);
            this.openPanoramaLabel3.Name = "openPanoramaLabel3";
            this.openPanoramaLabel3.Size = new System.Drawing.Size(87, 20);
            this.openPanoramaLabel3.TabIndex = 7;
            this.openPanoramaLabel3.Text = "horizontally";
            // 
            // panoramaMinVerticalPercent
            // 
            this.panoramaMinVerticalPercent.Location = new System.Drawing.Point(179, 113);
            this.panoramaMinVerticalPercent.Name = "panoramaMinVerticalPercent";
            this.panoramaMinVerticalPercent.Size = new System.Drawing.Size(54, 27);
            this.panoramaMinVerticalPercent.TabIndex = 8;
            this.panoramaMinVerticalPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.panoramaMinVerticalPercent.Value = new decimal(new int[] { 100, 0, 0, 65536 });
            this.panoramaMinVerticalPercent.ValueChanged += new System.EventHandler(this.panoramaMinVerticalPercent_ValueChanged);
            // 
            // panoramaMinHorizontalPercent
            // 
            this.panoramaMinHorizontalPercent.Location = new System.Drawing.Point(10, 111);
            this.panoramaMinHorizontalPercent.Name = "panoramaMinHorizontalPercent";
            this.panoramaMinHorizontalPercent.Size = new System.Drawing.Size(54, 27);
            this.panoramaMinHorizontalPercent.TabIndex = 6;
            this.panoramaMinHorizontalPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.panoramaMinHorizontalPercent.Value = new decimal(new int[] { 100, 0, 0, 65536 });
            this.panoramaMinHorizontalPercent.ValueChanged += new System.EventHandler(this.paanoramaMinHorizonalPercent_ValueChanged);
            // 
            // openImagePosIndex
            // 
            this.openImagePosIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.openImagePosIndex.FormattingEnabled = true;
            this.openImagePosIndex.Items.AddRange(new object[] {
            "Left/top",
            "Left/bottom",
            "Right/top",
            "Right/bottom",
            "Center"});
            this.openImagePosIndex.Location = new System.Drawing.Point(425, 49);
            this.openImagePosIndex.Name = "openImagePosIndex";
            this.openImagePosIndex.Size = new System.Drawing.Size(129, 28);
            this.openImagePosIndex.TabIndex = 3;
            this.openImagePosIndex.SelectedIndexChanged += new System.EventHandler(this.openImagePosIndex_SelectedIndexChanged);
            // 
            // openPanoramaLabel
            // 
            this.openPanoramaLabel.AutoSize = true;
            this.openPanoramaLabel.Location = new System.Drawing.Point(478, 89);
            this.openPanoramaLabel.Name = "openPanoramaLabel";
            this.openPanoramaLabel.Size = new System.Drawing.Size(76, 20);
            this.openPanoramaLabel.TabIndex = 5;
            this.openPanoramaLabel.Text = "Panorama";
            this.openPanoramaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // openDefaultZoomLabel
            // 
            this.openDefaultZoomLabel.AutoSize = true;
            this.openDefaultZoomLabel.Location = new System.Drawing.Point(4, 26);
            this.openDefaultZoomLabel.Name = "openDefaultZoomLabel";
            this.openDefaultZoomLabel.Size = new System.Drawing.Size(100, 20);
            this.openDefaultZoomLabel.TabIndex = 0;
            this.openDefaultZoomLabel.Text = "Default zoom";
            this.openDefaultZoomLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // openPanoramaImageIndex
            // 
            this.openPanoramaImageIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.openPanoramaImageIndex.FormattingEnabled = true;
            this.openPanoramaImageIndex.Items.AddRange(new object[] {
            "Fit-to-window at left/top",
            "Fit-to-window at left/bottom",
            "Fit-to-window at right/top",
            "Fit-to-window at right/bottom",
            "Always use default setting"});
            this.openPanoramaImageIndex.Location = new System.Drawing.Point(6, 86);
            this.openPanoramaImageIndex.Name = "openPanoramaImageIndex";
            this.openPanoramaImageIndex.Size = new System.Drawing.Size(466, 28);
            this.openPanoramaImageIndex.TabIndex = 4;
            this.openPanoramaImageIndex.SelectedIndexChanged += new System.EventHandler(this.openPanoramaImageIndex_SelectedIndexChanged);
            // 
            // applyLastViewingState
            // 
            this.applyLastViewingState.AutoSize = true;
            this.applyLastViewingState.Location = new System.Drawing.Point(6, 348);
            this.applyLastViewingState.Name = "applyLastViewingState";
            this.applyLastViewingState.Size = new System.Drawing.Size(419, 24);
            this.applyLastViewingState.TabIndex = 8;
            this.applyLastViewingState.Text = "Apply current viewing state to next image a.k.a. Lock zoom";
            this.applyLastViewingState.UseVisualStyleBackColor = true;
            this.applyLastViewingState.CheckedChanged += new System.EventHandler(this.applyLastViewingState_CheckedChanged);
            // 
            // openImageZoomIndex
            // 
            this.openImageZoomIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.openImageZoomIndex.FormattingEnabled = true;
            this.openImageZoomIndex.Items.AddRange(new object[] {
            "Fit-in-window",
            "Fit-in-window (large only)",
            "Fit-to-window (width or height)",
            "100% zoom",
            "Instant zoom (base is Fit-in-window or 100% if relative)"});
            this.openImageZoomIndex.Location = new System.Drawing.Point(6, 49);
            this.openImageZoomIndex.Name = "openImageZoomIndex";
            this.openImageZoomIndex.Size = new System.Drawing.Size(413, 28);
            this.openImageZoomIndex.TabIndex = 1;
            this.openImageZoomIndex.SelectedIndexChanged += new System.EventHandler(this.openImageIndex_SelectedIndexChanged);
            // 
            // reopenImageLastSetting
            // 
            this.reopenImageLastSetting.AutoSize = true;
            this.reopenImageLastSetting.Location = new System.Drawing.Point(6, 318);
            this.reopenImageLastSetting.Name = "reopenImageLastSetting";
            this.reopenImageLastSetting.Size = new System.Drawing.Size(380, 24);
            this.reopenImageLastSetting.TabIndex = 7;
            this.reopenImageLastSetting.Text = "Once displayed reopen image with last viewing state";
            this.reopenImageLastSetting.UseVisualStyleBackColor = true;
            this.reopenImageLastSetting.CheckedChanged += new System.EventHandler(this.reopenImageLastSetting_CheckedChanged);
            // 
            // sortTab
            // 
            this.sortTab.Controls.Add(this.groupBox8);
            this.sortTab.Controls.Add(this.groupBox7);
            this.sortTab.Location = new System.Drawing.Point(4, 29);
            this.sortTab.Name = "sortTab";
            this.sortTab.Size = new System.Drawing.Size(576, 587);
            this.sortTab.TabIndex = 11;
            this.sortTab.Text = "Sort";
            this.sortTab.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label19);
            this.groupBox8.Controls.Add(this.startupIndex);
            this.groupBox8.Controls.Add(this.useEmbeddedColorProfile);
            this.groupBox8.Controls.Add(this.selectFirstFileAfterLoading);
            this.groupBox8.Controls.Add(this.openParentDirectory);
            this.groupBox8.Controls.Add(this.loadSubdirs);
            this.groupBox8.Location = new System.Drawing.Point(8, 208);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(560, 185);
            this.groupBox8.TabIndex = 1;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Misc. Load";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(414, 29);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(90, 20);
            this.label19.TabIndex = 1;
            this.label19.Text = "after startup";
            // 
            // startupIndex
            // 
            this.startupIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.startupIndex.FormattingEnabled = true;
            this.startupIndex.Items.AddRange(new object[] {
            "Load images using last directory",
            "Open file explorer",
            "Do nothing"});
            this.startupIndex.Location = new System.Drawing.Point(6, 26);
            this.startupIndex.Name = "startupIndex";
            this.startupIndex.Size = new System.Drawing.Size(402, 28);
            this.startupIndex.TabIndex = 0;
            this.startupIndex.SelectedIndexChanged += new System.EventHandler(this.startupIndex_SelectedIndexChanged);
            // 
            // useEmbeddedColorProfile
            // 
            this.useEmbeddedColorProfile.AutoSize = true;
            this.useEmbeddedColorProfile.Location = new System.Drawing.Point(6, 152);
            this.useEmbeddedColorProfile.Name = "useEmbeddedColorProfile";
            this.useEmbeddedColorProfile.Size = new System.Drawing.Size(337, 24);
            this.useEmbeddedColorProfile.TabIndex = 5;
            this.useEmbeddedColorProfile.Text = "Use embedded color profile (full images only)";
            this.useEmbeddedColorProfile.UseVisualStyleBackColor = true;
            this.useEmbeddedColorProfile.CheckedChanged += new System.EventHandler(this.useEmbeddedColorProfile_CheckedChanged);
            // 
            // selectFirstFileAfterLoading
            // 
            this.selectFirstFileAfterLoading.AutoSize = true;
            this.selectFirstFileAfterLoading.Location = new System.Drawing.Point(6, 62);
            this.selectFirstFileAfterLoading.Name = "selectFirstFileAfterLoading";
            this.selectFirstFileAfterLoading.Size = new System.Drawing.Size(336, 24);
            this.selectFirstFileAfterLoading.TabIndex = 2;
            this.selectFirstFileAfterLoading.Text = "Display first image in list after loading/sorting";
            this.selectFirstFileAfterLoading.UseVisualStyleBackColor = true;
            this.selectFirstFileAfterLoading.CheckedChanged += new System.EventHandler(this.selectFirstFileAfterLoading_CheckedChanged);
            // 
            // openParentDirectory
            // 
            this.openParentDirectory.AutoSize = true;
            this.openParentDirectory.Location = new System.Drawing.Point(6, 122);
            this.openParentDirectory.Name = "openParentDirectory";
            this.openParentDirectory.Size = new System.Drawing.Size(359, 24);
            this.openParentDirectory.TabIndex = 4;
            this.openParentDirectory.Text = "Open parent directory when opening file explorer";
            this.openParentDirectory.UseVisualStyleBackColor = true;
            this.openParentDirectory.CheckedChanged += new System.EventHandler(this.openParentDirectory_CheckedChanged);
            // 
            // loadSubdirs
            // 
            this.loadSubdirs.AutoSize = true;
            this.loadSubdirs.Location = new System.Drawing.Point(6, 92);
            this.loadSubdirs.Name = "loadSubdirs";
            this.loadSubdirs.Size = new System.Drawing.Size(402, 24);
            this.loadSubdirs.TabIndex = 3;
            this.loadSubdirs.Text = "Load sub-directories when drag-and-drop one directory";
            this.loadSubdirs.UseVisualStyleBackColor = true;
            this.loadSubdirs.CheckedChanged += new System.EventHandler(this.loadSubdirs_CheckedChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.acceptButton);
            this.groupBox7.Controls.Add(this.noEmbeddedThumbnails);
            this.groupBox7.Controls.Add(this.rotateByExifOrientation);
            this.groupBox7.Controls.Add(this.sortDirsFirst);
            this.groupBox7.Controls.Add(this.sortRevert);
            this.groupBox7.Controls.Add(this.sortPropertyIndex);
            this.groupBox7.Location = new System.Drawing.Point(8, 7);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(560, 195);
            this.groupBox7.TabIndex = 0;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Sort order / Reload thumbnails";
            // 
            // acceptButton
            // 
            this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.acceptButton.Location = new System.Drawing.Point(6, 152);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(548, 32);
            this.acceptButton.TabIndex = 5;
            this.acceptButton.Text = "Apply changes and sort/reload thumbnails now";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // noEmbeddedThumbnails
            // 
            this.noEmbeddedThumbnails.AutoSize = true;
            this.noEmbeddedThumbnails.Location = new System.Drawing.Point(6, 122);
            this.noEmbeddedThumbnails.Name = "noEmbeddedThumbnails";
            this.noEmbeddedThumbnails.Size = new System.Drawing.Size(307, 24);
            this.noEmbeddedThumbnails.TabIndex = 4;
            this.noEmbeddedThumbnails.Text = "Never use embedded thumbnails (slower)";
            this.noEmbeddedThumbnails.UseVisualStyleBackColor = true;
            this.noEmbeddedThumbnails.CheckedChanged += new System.EventHandler(this.noEmbeddedThumbnails_CheckedChanged);
            // 
            // rotateByExifOrientation
            // 
            this.rotateByExifOrientation.AutoSize = true;
            this.rotateByExifOrientation.Location = new System.Drawing.Point(6, 92);
            this.rotateByExifOrientation.Name = "rotateByExifOrientation";
            this.rotateByExifOrientation.Size = new System.Drawing.Size(320, 24);
            this.rotateByExifOrientation.TabIndex = 3;
            this.rotateByExifOrientation.Text = "Rotate images according to Exif orientation";
            this.rotateByExifOrientation.UseVisualStyleBackColor = true;
            this.rotateByExifOrientation.CheckedChanged += new System.EventHandler(this.rotateByExifOrientation_CheckedChanged);
            // 
            // sortDirsFirst
            // 
            this.sortDirsFirst.AutoSize = true;
            this.sortDirsFirst.Location = new System.Drawing.Point(6, 62);
            this.sortDirsFirst.Name = "sortDirsFirst";
            this.sortDirsFirst.Size = new System.Drawing.Size(296, 24);
            this.sortDirsFirst.TabIndex = 2;
            this.sortDirsFirst.Text = "Sort directories by name first/seperately";
            this.sortDirsFirst.UseVisualStyleBackColor = true;
            this.sortDirsFirst.CheckedChanged += new System.EventHandler(this.sortDirsFirst_CheckedChanged);
            // 
            // sortRevert
            // 
            this.sortRevert.AutoSize = true;
            this.sortRevert.Location = new System.Drawing.Point(441, 28);
            this.sortRevert.Name = "sortRevert";
            this.sortRevert.Size = new System.Drawing.Size(113, 24);
            this.sortRevert.TabIndex = 1;
            this.sortRevert.Text = "Revert order";
            this.sortRevert.UseVisualStyleBackColor = true;
            this.sortRevert.CheckedChanged += new System.EventHandler(this.sortRevert_CheckedChanged);
            // 
            // sortPropertyIndex
            // 
            this.sortPropertyIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sortPropertyIndex.FormattingEnabled = true;
            this.sortPropertyIndex.Items.AddRange(new object[] {
            "Sort ascending by file name (fastest)",
            "Sort ascending by file extension (fastest)",
            "Sort ascending by date taken (Exif, slower)",
            "Sort ascending by file date modified",
            "Sort ascending by file size",
            "Sort ascending by image size (W x H)",
            "Sort ascending by aspect ratio (W / H, slower)",
            "Sort descending by rating (slower)",
            "Random (fastest)",
            "As provided / drag-and-dropped (fastest)"});
            this.sortPropertyIndex.Location = new System.Drawing.Point(6, 26);
            this.sortPropertyIndex.Name = "sortPropertyIndex";
            this.sortPropertyIndex.Size = new System.Drawing.Size(429, 28);
            this.sortPropertyIndex.TabIndex = 0;
            this.sortPropertyIndex.SelectedIndexChanged += new System.EventHandler(this.sortPropertyIndex_SelectedIndexChanged);
            // 
            // panTab
            // 
            this.panTab.Controls.Add(this.groupBox10);
            this.panTab.Controls.Add(this.groupBox9);
            this.panTab.Controls.Add(this.panSurfingBox);
            this.panTab.Controls.Add(this.scrollbarPanningBox);
            this.panTab.Location = new System.Drawing.Point(4, 29);
            this.panTab.Name = "panTab";
            this.panTab.Padding = new System.Windows.Forms.Padding(3);
            this.panTab.Size = new System.Drawing.Size(576, 587);
            this.panTab.TabIndex = 7;
            this.panTab.Text = "Pan";
            this.panTab.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.wheelScrollAttemptsLabel);
            this.groupBox10.Controls.Add(this.wheelScrollAttempts);
            this.groupBox10.Controls.Add(this.wheelScrollDirectionIndex);
            this.groupBox10.Controls.Add(this.wheelScrollModeIndex);
            this.groupBox10.Controls.Add(this.label18);
            this.groupBox10.Controls.Add(this.wheelScrollPercentage);
            this.groupBox10.Location = new System.Drawing.Point(9, 234);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(559, 107);
            this.groupBox10.TabIndex = 2;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Mouse wheel scrolling (no direction restrictions if used via keyboard)";
            // 
            // wheelScrollAttemptsLabel
            // 
            this.wheelScrollAttemptsLabel.AutoSize = true;
            this.wheelScrollAttemptsLabel.Location = new System.Drawing.Point(337, 69);
            this.wheelScrollAttemptsLabel.Name = "wheelScrollAttemptsLabel";
            this.wheelScrollAttemptsLabel.Size = new System.Drawing.Size(214, 20);
            this.wheelScrollAttemptsLabel.TabIndex = 5;
            this.wheelScrollAttemptsLabel.Text = "advance after X scroll attempts";
            this.wheelScrollAttemptsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // wheelScrollAttempts
            // 
            this.wheelScrollAttempts.Location = new System.Drawing.Point(291, 66);
            this.wheelScrollAttempts.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.wheelScrollAttempts.Name = "wheelScrollAttempts";
            this.wheelScrollAttempts.Size = new System.Drawing.Size(40, 27);
            this.wheelScrollAttempts.TabIndex = 4;
            this.wheelScrollAttempts.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.wheelScrollAttempts.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.wheelScrollAttempts.ValueChanged += new System.EventHandler(this.wheelScrollAttempts_ValueChanged);
            // 
            // wheelScrollDirectionIndex
            // 
            this.wheelScrollDirectionIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wheelScrollDirectionIndex.FormattingEnabled = true;
            this.wheelScrollDirectionIndex.Items.AddRange(new object[] {
            "Scroll along Fit-to-window axis",
            "Always scroll up/down only"});
            this.wheelScrollDirectionIndex.Location = new System.Drawing.Point(6, 28);
            this.wheelScrollDirectionIndex.Name = "wheelScrollDirectionIndex";
            this.wheelScrollDirectionIndex.Size = new System.Drawing.Size(275, 28);
            this.wheelScrollDirectionIndex.TabIndex = 0;
            this.wheelScrollDirectionIndex.SelectedIndexChanged += new System.EventHandler(this.wheelScrollDirectionIndex_SelectedIndexChanged);
            // 
            // wheelScrollModeIndex
            // 
            this.wheelScrollModeIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wheelScrollModeIndex.FormattingEnabled = true;
            this.wheelScrollModeIndex.Items.AddRange(new object[] {
            "Do nothing but scrolling",
            "Next/previous file if Fit-in-window",
            "Also advance if vertical scroll",
            "Advance if image is at panel edge"});
            this.wheelScrollModeIndex.Location = new System.Drawing.Point(4, 65);
            this.wheelScrollModeIndex.Name = "wheelScrollModeIndex";
            this.wheelScrollModeIndex.Size = new System.Drawing.Size(275, 28);
            this.wheelScrollModeIndex.TabIndex = 3;
            this.wheelScrollModeIndex.SelectedIndexChanged += new System.EventHandler(this.wheelScrollModeIndex_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(350, 31);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(157, 20);
            this.label18.TabIndex = 2;
            this.label18.Text = "% page scroll distance";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // wheelScrollPercentage
            // 
            this.wheelScrollPercentage.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.wheelScrollPercentage.Location = new System.Drawing.Point(292, 29);
            this.wheelScrollPercentage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.wheelScrollPercentage.Name = "wheelScrollPercentage";
            this.wheelScrollPercentage.Size = new System.Drawing.Size(52, 27);
            this.wheelScrollPercentage.TabIndex = 1;
            this.wheelScrollPercentage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.wheelScrollPercentage.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.wheelScrollPercentage.ValueChanged += new System.EventHandler(this.wheelScrollPercentage_ValueChanged);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.panSurfingInvertDirection);
            this.groupBox9.Controls.Add(this.label11);
            this.groupBox9.Controls.Add(this.label8);
            this.groupBox9.Controls.Add(this.label4);
            this.groupBox9.Controls.Add(this.panSurfingMouseSensivity);
            this.groupBox9.Location = new System.Drawing.Point(8, 105);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(560, 122);
            this.groupBox9.TabIndex = 1;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Pan(orama) surfing";
            // 
            // panSurfingInvertDirection
            // 
            this.panSurfingInvertDirection.AutoSize = true;
            this.panSurfingInvertDirection.Location = new System.Drawing.Point(8, 26);
            this.panSurfingInvertDirection.Name = "panSurfingInvertDirection";
            this.panSurfingInvertDirection.Size = new System.Drawing.Size(131, 24);
            this.panSurfingInvertDirection.TabIndex = 0;
            this.panSurfingInvertDirection.Text = "Invert direction";
            this.panSurfingInvertDirection.UseVisualStyleBackColor = true;
            this.panSurfingInvertDirection.CheckedChanged += new System.EventHandler(this.panSurfingInvertDirection_CheckedChanged);
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(496, 90);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(54, 20);
            this.label11.TabIndex = 4;
            this.label11.Text = "Slower";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 90);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 20);
            this.label8.TabIndex = 2;
            this.label8.Text = "Faster";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(222, 90);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 20);
            this.label4.TabIndex = 3;
            this.label4.Text = "Mouse sensivity\r\n";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panSurfingMouseSensivity
            // 
            this.panSurfingMouseSensivity.LargeChange = 40;
            this.panSurfingMouseSensivity.Location = new System.Drawing.Point(7, 56);
            this.panSurfingMouseSensivity.Maximum = 500;
            this.panSurfingMouseSensivity.Name = "panSurfingMouseSensivity";
            this.panSurfingMouseSensivity.Size = new System.Drawing.Size(547, 56);
            this.panSurfingMouseSensivity.SmallChange = 10;
            this.panSurfingMouseSensivity.TabIndex = 1;
            this.panSurfingMouseSensivity.TickFrequency = 20;
            this.panSurfingMouseSensivity.Value = 180;
            this.panSurfingMouseSensivity.Scroll += new System.EventHandler(this.panSurfingMouseSensivity_Scroll);
            // 
            // panSurfingBox
            // 
            this.panSurfingBox.Controls.Add(this.panoramaSurfingAutoPan);
            this.panSurfingBox.Controls.Add(this.panoramaSurfingSpeedLabel);
            this.panSurfingBox.Controls.Add(this.panoramaSurfingSpeed);
            this.panSurfingBox.Location = new System.Drawing.Point(8, 7);
            this.panSurfingBox.Name = "panSurfingBox";
            this.panSurfingBox.Size = new System.Drawing.Size(560, 92);
            this.panSurfingBox.TabIndex = 0;
            this.panSurfingBox.TabStop = false;
            this.panSurfingBox.Text = "Panorama surfing (if Fit-in-window then Fit-to-window is used instead)";
            // 
            // panoramaSurfingAutoPan
            // 
            this.panoramaSurfingAutoPan.AutoSize = true;
            this.panoramaSurfingAutoPan.Location = new System.Drawing.Point(6, 26);
            this.panoramaSurfingAutoPan.Name = "panoramaSurfingAutoPan";
            this.panoramaSurfingAutoPan.Size = new System.Drawing.Size(512, 24);
            this.panoramaSurfingAutoPan.TabIndex = 0;
            this.panoramaSurfingAutoPan.Text = "Use Auto panning (image must be at the edge of the Fit-to-window axis)";
            this.panoramaSurfingAutoPan.UseVisualStyleBackColor = true;
            this.panoramaSurfingAutoPan.CheckedChanged += new System.EventHandler(this.panoramaSurfingAutoPan_CheckedChanged);
            // 
            // panoramaSurfingSpeedLabel
            // 
            this.panoramaSurfingSpeedLabel.AutoSize = true;
            this.panoramaSurfingSpeedLabel.Location = new System.Drawing.Point(73, 58);
            this.panoramaSurfingSpeedLabel.Name = "panoramaSurfingSpeedLabel";
            this.panoramaSurfingSpeedLabel.Size = new System.Drawing.Size(284, 20);
            this.panoramaSurfingSpeedLabel.TabIndex = 2;
            this.panoramaSurfingSpeedLabel.Text = "Auto panning/scrolling speed (pixels/sec)";
            this.panoramaSurfingSpeedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panoramaSurfingSpeed
            // 
            this.panoramaSurfingSpeed.Increment = new decimal(new int[] { 20, 0, 0, 0 });
            this.panoramaSurfingSpeed.Location = new System.Drawing.Point(5, 56);
            this.panoramaSurfingSpeed.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.panoramaSurfingSpeed.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
            this.panoramaSurfingSpeed.Name = "panoramaSurfingSpeed";
            this.panoramaSurfingSpeed.Size = new System.Drawing.Size(62, 27);
            this.panoramaSurfingSpeed.TabIndex = 1;
            this.panoramaSurfingSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.panoramaSurfingSpeed.Value = new decimal(new int[] { 300, 0, 0, 0 });
            this.panoramaSurfingSpeed.ValueChanged += new System.EventHandler(this.panoramaSurfingSpeed_ValueChanged);
            // 
            // scrollbarPanningBox
            // 
            this.scrollbarPanningBox.Controls.Add(this.scrollbarPanInvertDirection);
            this.scrollbarPanningBox.Controls.Add(this.scrollbarPanClampLabel);
            this.scrollbarPanningBox.Controls.Add(this.scrollbarPanClampFactor);
            this.scrollbarPanningBox.Location = new System.Drawing.Point(9, 348);
            this.scrollbarPanningBox.Name = "scrollbarPanningBox";
            this.scrollbarPanningBox.Size = new System.Drawing.Size(559, 104);
            this.scrollbarPanningBox.TabIndex = 3;
            this.scrollbarPanningBox.TabStop = false;
            this.scrollbarPanningBox.Text = "2D Scrollbar panning";
            // 
            // scrollbarPanInvertDirection
            // 
            this.scrollbarPanInvertDirection.AutoSize = true;
            this.scrollbarPanInvertDirection.Location = new System.Drawing.Point(5, 70);
            this.scrollbarPanInvertDirection.Name = "scrollbarPanInvertDirection";
            this.scrollbarPanInvertDirection.Size = new System.Drawing.Size(239, 24);
            this.scrollbarPanInvertDirection.TabIndex = 2;
            this.scrollbarPanInvertDirection.Text = "Invert direction (don\'t even try!)";
            this.scrollbarPanInvertDirection.UseVisualStyleBackColor = true;
            this.scrollbarPanInvertDirection.CheckedChanged += new System.EventHandler(this.scrollbarPanInvertDirection_CheckedChanged);
            // 
            // scrollbarPanClampLabel
            // 
            this.scrollbarPanClampLabel.AutoSize = true;
            this.scrollbarPanClampLabel.Location = new System.Drawing.Point(56, 23);
            this.scrollbarPanClampLabel.Name = "scrollbarPanClampLabel";
            this.scrollbarPanClampLabel.Size = new System.Drawing.Size(461, 40);
            this.scrollbarPanClampLabel.TabIndex = 1;
            this.scrollbarPanClampLabel.Text = "Clamp range/jitter (don\'t sync cursor and slider movement anymore)\r\nat scrollbar/" +
    "slider ratio greater than\r\n";
            this.scrollbarPanClampLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // scrollbarPanClampFactor
            // 
            this.scrollbarPanClampFactor.Increment = new decimal(new int[] { 2, 0, 0, 0 });
            this.scrollbarPanClampFactor.Location = new System.Drawing.Point(6, 31);
            this.scrollbarPanClampFactor.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.scrollbarPanClampFactor.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.scrollbarPanClampFactor.Name = "scrollbarPanClampFactor";
            this.scrollbarPanClampFactor.Size = new System.Drawing.Size(44, 27);
            this.scrollbarPanClampFactor.TabIndex = 0;
            this.scrollbarPanClampFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.scrollbarPanClampFactor.Value = new decimal(new int[] { 30, 0, 0, 0 });
            this.scrollbarPanClampFactor.ValueChanged += new System.EventHandler(this.scrollbarPanClampFactor_ValueChanged);
            // 
            // slideTab
            // 
            this.slideTab.Controls.Add(this.label16);
            this.slideTab.Controls.Add(this.groupBox5);
            this.slideTab.Controls.Add(this.slideShowTogglePanDirection);
            this.slideTab.Controls.Add(this.groupBox1);
            this.slideTab.Location = new System.Drawing.Point(4, 29);
            this.slideTab.Name = "slideTab";
            this.slideTab.Size = new System.Drawing.Size(576, 587);
            this.slideTab.TabIndex = 10;
            this.slideTab.Text = "Slide";
            this.slideTab.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(28, 356);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(377, 40);
            this.label16.TabIndex = 3;
            this.label16.Text = "Overrides Load panorama setting but does not override\r\nReopen image with last vi" +
    "ewing state or Lock zoom.";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.usePanoramaSpeedAfterLoading);
            this.groupBox5.Controls.Add(this.enterPanoramaSurfingAfterLoading);
            this.groupBox5.Location = new System.Drawing.Point(8, 234);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(560, 87);
            this.groupBox5.TabIndex = 1;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Interactive Panorama slideshow";
            // 
            // usePanoramaSpeedAfterLoading
            // 
            this.usePanoramaSpeedAfterLoading.AutoSize = true;
            this.usePanoramaSpeedAfterLoading.Location = new System.Drawing.Point(30, 56);
            this.usePanoramaSpeedAfterLoading.Name = "usePanoramaSpeedAfterLoading";
            this.usePanoramaSpeedAfterLoading.Size = new System.Drawing.Size(426, 24);
            this.usePanoramaSpeedAfterLoading.TabIndex = 1;
            this.usePanoramaSpeedAfterLoading.Text = "and use also Delay after loading before Auto panning starts";
            this.usePanoramaSpeedAfterLoading.UseVisualStyleBackColor = true;
            this.usePanoramaSpeedAfterLoading.CheckedChanged += new System.EventHandler(this.usePanoramaSpeedAfterLoading_CheckedChanged);
            // 
            // enterPanoramaSurfingAfterLoading
            // 
            this.enterPanoramaSurfingAfterLoading.AutoSize = true;
            this.enterPanoramaSurfingAfterLoading.Location = new System.Drawing.Point(6, 26);
            this.enterPanoramaSurfingAfterLoading.Name = "enterPanoramaSurfingAfterLoading";
            this.enterPanoramaSurfingAfterLoading.Size = new System.Drawing.Size(482, 24);
            this.enterPanoramaSurfingAfterLoading.TabIndex = 0;
            this.enterPanoramaSurfingAfterLoading.Text = "Enter Panorama surfing when image opens in Load panorama mode";
            this.enterPanoramaSurfingAfterLoading.UseVisualStyleBackColor = true;
            this.enterPanoramaSurfingAfterLoading.CheckedChanged += new System.EventHandler(this.enterPanoramaSurfingAfterLoading_CheckedChanged);
            // 
            // slideShowTogglePanDirection
            // 
            this.slideShowTogglePanDirection.AutoSize = true;
            this.slideShowTogglePanDirection.Location = new System.Drawing.Point(8, 329);
            this.slideShowTogglePanDirection.Name = "slideShowTogglePanDirection";
            this.slideShowTogglePanDirection.Size = new System.Drawing.Size(519, 24);
            this.slideShowTogglePanDirection.TabIndex = 2;
            this.slideShowTogglePanDirection.Text = "Toggle panning direction when loading (used when either mode is active)";
            this.slideShowTogglePanDirection.UseVisualStyleBackColor = true;
            this.slideShowTogglePanDirection.CheckedChanged += new System.EventHandler(this.slideShowTogglePanDirection_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox6);
            this.groupBox1.Controls.Add(this.slideShowStopsAtListEnd);
            this.groupBox1.Controls.Add(this.slideShowStartEntersFullscreen);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.slideShowDefaultDelay);
            this.groupBox1.Location = new System.Drawing.Point(8, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(560, 221);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Standard/Panorama slideshow";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.slideShowPanoramaDelay);
            this.groupBox6.Controls.Add(this.panoramaSurfingLoadDelayLabel);
            this.groupBox6.Controls.Add(this.panoramaSurfingLoadDelay);
            this.groupBox6.Controls.Add(this.label2);
            this.groupBox6.Location = new System.Drawing.Point(6, 59);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(548, 95);
            this.groupBox6.TabIndex = 2;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Load panorama mode";
            // 
            // slideShowPanoramaDelay
            // 
            this.slideShowPanoramaDelay.DecimalPlaces = 1;
            this.slideShowPanoramaDelay.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.slideShowPanoramaDelay.Location = new System.Drawing.Point(6, 59);
            this.slideShowPanoramaDelay.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.slideShowPanoramaDelay.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
            this.slideShowPanoramaDelay.Name = "slideShowPanoramaDelay";
            this.slideShowPanoramaDelay.Size = new System.Drawing.Size(58, 27);
            this.slideShowPanoramaDelay.TabIndex = 2;
            this.slideShowPanoramaDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.slideShowPanoramaDelay.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.slideShowPanoramaDelay.ValueChanged += new System.EventHandler(this.slideShowPanoramaDelay_ValueChanged);
            // 
            // panoramaSurfingLoadDelayLabel
            // 
            this.panoramaSurfingLoadDelayLabel.AutoSize = true;
            this.panoramaSurfingLoadDelayLabel.Location = new System.Drawing.Point(70, 28);
            this.panoramaSurfingLoadDelayLabel.Name = "panoramaSurfingLoadDelayLabel";
            this.panoramaSurfingLoadDelayLabel.Size = new System.Drawing.Size(353, 20);
            this.panoramaSurfingLoadDelayLabel.TabIndex = 1;
            this.panoramaSurfingLoadDelayLabel.Text = "Delay (sec) after loading before Auto panning starts";
            this.panoramaSurfingLoadDelayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panoramaSurfingLoadDelay
            // 
            this.panoramaSurfingLoadDelay.DecimalPlaces = 1;
            this.panoramaSurfingLoadDelay.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.panoramaSurfingLoadDelay.Location = new System.Drawing.Point(6, 26);
            this.panoramaSurfingLoadDelay.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.panoramaSurfingLoadDelay.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
            this.panoramaSurfingLoadDelay.Name = "panoramaSurfingLoadDelay";
            this.panoramaSurfingLoadDelay.Size = new System.Drawing.Size(58, 27);
            this.panoramaSurfingLoadDelay.TabIndex = 0;
            this.panoramaSurfingLoadDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.panoramaSurfingLoadDelay.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.panoramaSurfingLoadDelay.ValueChanged += new System.EventHandler(this.panoramaSurfingLoadDelay_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(70, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(374, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Delay (sec) at window edge before loading next image";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // slideShowStopsAtListEnd
            // 
            this.slideShowStopsAtListEnd.AutoSize = true;
            this.slideShowStopsAtListEnd.Location = new System.Drawing.Point(6, 190);
            this.slideShowStopsAtListEnd.Name = "slideShowStopsAtListEnd";
            this.slideShowStopsAtListEnd.Size = new System.Drawing.Size(399, 24);
            this.slideShowStopsAtListEnd.TabIndex = 4;
            this.slideShowStopsAtListEnd.Text = "Stop slideshow at end of image list and leave fullscreen";
            this.slideShowStopsAtListEnd.UseVisualStyleBackColor = true;
            this.slideShowStopsAtListEnd.CheckedChanged += new System.EventHandler(this.slideShowStopsAtListEnd_CheckedChanged);
            // 
            // slideShowStartEntersFullscreen
            // 
            this.slideShowStartEntersFullscreen.AutoSize = true;
            this.slideShowStartEntersFullscreen.Location = new System.Drawing.Point(6, 160);
            this.slideShowStartEntersFullscreen.Name = "slideShowStartEntersFullscreen";
            this.slideShowStartEntersFullscreen.Size = new System.Drawing.Size(214, 24);
            this.slideShowStartEntersFullscreen.TabIndex = 3;
            this.slideShowStartEntersFullscreen.Text = "Start slideshow in fullscreen";
            this.slideShowStartEntersFullscreen.UseVisualStyleBackColor = true;
            this.slideShowStartEntersFullscreen.CheckedChanged += new System.EventHandler(this.slideShowStartEntersFullscreen_CheckedChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(70, 28);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(346, 20);
            this.label13.TabIndex = 1;
            this.label13.Text = "Time (sec) image is displayed (Load default mode)";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // slideShowDefaultDelay
            // 
            this.slideShowDefaultDelay.DecimalPlaces = 1;
            this.slideShowDefaultDelay.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.slideShowDefaultDelay.Location = new System.Drawing.Point(6, 26);
            this.slideShowDefaultDelay.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.slideShowDefaultDelay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.slideShowDefaultDelay.Name = "slideShowDefaultDelay";
            this.slideShowDefaultDelay.Size = new System.Drawing.Size(58, 27);
            this.slideShowDefaultDelay.TabIndex = 0;
            this.slideShowDefaultDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.slideShowDefaultDelay.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.slideShowDefaultDelay.ValueChanged += new System.EventHandler(this.slideShowDefaultDelay_ValueChanged);
            // 
            // inputTab
            // 
            this.inputTab.Controls.Add(this.useFreehandPanning);
            this.inputTab.Controls.Add(this.mouseWheelSelect);
            this.inputTab.Controls.Add(this.mouseWheelIndex);
            this.inputTab.Controls.Add(this.doubleClickEnabled);
            this.inputTab.Controls.Add(this.cursorPageKeyIndex);
            this.inputTab.Controls.Add(this.cursorPageKeySelect);
            this.inputTab.Controls.Add(this.fkeyIndex);
            this.inputTab.Controls.Add(this.fkeySelect);
            this.inputTab.Controls.Add(this.label12);
            this.inputTab.Controls.Add(this.label9);
            this.inputTab.Controls.Add(this.label7);
            this.inputTab.Controls.Add(this.label6);
            this.inputTab.Controls.Add(this.label5);
            this.inputTab.Controls.Add(this.sideButton2Index);
            this.inputTab.Controls.Add(this.sideButton1Index);
            this.inputTab.Controls.Add(this.rightClickIndex);
            this.inputTab.Controls.Add(this.middleClickIndex);
            this.inputTab.Controls.Add(this.leftClickIndex);
            this.inputTab.Controls.Add(this.toogleSelectRectPanSurf);
            this.inputTab.Controls.Add(this.label3);
            this.inputTab.Controls.Add(this.spaceKeyIndex);
            this.inputTab.Location = new System.Drawing.Point(4, 29);
            this.inputTab.Name = "inputTab";
            this.inputTab.Padding = new System.Windows.Forms.Padding(3);
            this.inputTab.Size = new System.Drawing.Size(576, 587);
            this.inputTab.TabIndex = 5;
            this.inputTab.Text = "Input";
            this.inputTab.UseVisualStyleBackColor = true;
            // 
            // useFreehandPanning
            // 
            this.useFreehandPanning.AutoSize = true;
            this.useFreehandPanning.Location = new System.Drawing.Point(6, 427);
            this.useFreehandPanning.Name = "useFreehandPanning";
            this.useFreehandPanning.Size = new System.Drawing.Size(320, 44);
            this.useFreehandPanning.TabIndex = 20;
            this.useFreehandPanning.Text = "Use traditional Freehand panning as default\r\n(swap with 2D Scrollbar panning)";
            this.useFreehandPanning.UseVisualStyleBackColor = true;
            this.useFreehandPanning.CheckedChanged += new System.EventHandler(this.useFreehandPanning_CheckedChanged);
            // 
            // mouseWheelSelect
            // 
            this.mouseWheelSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mouseWheelSelect.FormattingEnabled = true;
            this.mouseWheelSelect.Items.AddRange(new object[] {
            "Mouse wheel",
            "Mouse wheel + Ctrl",
            "Mouse wheel + Shift"});
            this.mouseWheelSelect.Location = new System.Drawing.Point(291, 128);
            this.mouseWheelSelect.Name = "mouseWheelSelect";
            this.mouseWheelSelect.Size = new System.Drawing.Size(169, 28);
            this.mouseWheelSelect.TabIndex = 7;
            this.mouseWheelSelect.SelectedIndexChanged += new System.EventHandler(this.mouseWheelSelect_SelectedIndexChanged);
            // 
            // mouseWheelIndex
            // 
            this.mouseWheelIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mouseWheelIndex.FormattingEnabled = true;
            this.mouseWheelIndex.Items.AddRange(new object[] {
            "Next/previous file",
            "Next/previous image",
            "Next/previous folder",
            "Zoom steps",
            "Mouse wheel scrolling"});
            this.mouseWheelIndex.Location = new System.Drawing.Point(6, 128);
            this.mouseWheelIndex.Name = "mouseWheelIndex";
            this.mouseWheelIndex.Size = new System.Drawing.Size(279, 28);
            this.mouseWheelIndex.TabIndex = 6;
            this.mouseWheelIndex.SelectedIndexChanged += new System.EventHandler(this.mouseWheelIndex_SelectedIndexChanged);
            // 
            // doubleClickEnabled
            // 
            this.doubleClickEnabled.AutoSize = true;
            this.doubleClickEnabled.Location = new System.Drawing.Point(8, 347);
            this.doubleClickEnabled.Name = "doubleClickEnabled";
            this.doubleClickEnabled.Size = new System.Drawing.Size(455, 24);
            this.doubleClickEnabled.TabIndex = 18;
            this.doubleClickEnabled.Text = "Left double click toggles fullscreen (rolls back left click changes)";
            this.doubleClickEnabled.UseVisualStyleBackColor = true;
            this.doubleClickEnabled.CheckedChanged += new System.EventHandler(this.doubleClickEnabled_CheckedChanged);
            // 
            // cursorPageKeyIndex
            // 
            this.cursorPageKeyIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cursorPageKeyIndex.FormattingEnabled = true;
            this.cursorPageKeyIndex.Items.AddRange(new object[] {
            "First/last file",
            "Previous/next folder",
            "First file/next folder",
            "Previous/next file",
            "Previous/next image",
            "Zoom step out/in",
            "Zoom step in/out",
            "Rotate counterclock/clockwise",
            "Scroll left/right via auto panning speed",
            "Scroll up/down via auto panning speed",
            "Scroll left/right via mouse wheel settings",
            "Scroll up/down via mouse wheel settings"});
            this.cursorPageKeyIndex.Location = new System.Drawing.Point(8, 43);
            this.cursorPageKeyIndex.Name = "cursorPageKeyIndex";
            this.cursorPageKeyIndex.Size = new System.Drawing.Size(314, 28);
            this.cursorPageKeyIndex.TabIndex = 2;
            this.cursorPageKeyIndex.SelectedIndexChanged += new System.EventHandler(this.cursorPageKeyIndex_SelectedIndexChanged);
            // 
            // cursorPageKeySelect
            // 
            this.cursorPageKeySelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cursorPageKeySelect.FormattingEnabled = true;
            this.cursorPageKeySelect.Items.AddRange(new object[] {
            "Cursor key left/right",
            "Cursor key up/down",
            "Home/end key",
            "Page up/down key"});
            this.cursorPageKeySelect.Location = new System.Drawing.Point(328, 43);
            this.cursorPageKeySelect.Name = "cursorPageKeySelect";
            this.cursorPageKeySelect.Size = new System.Drawing.Size(169, 28);
            this.cursorPageKeySelect.TabIndex = 3;
            this.cursorPageKeySelect.SelectedIndexChanged += new System.EventHandler(this.cursorPageKeySelect_SelectedIndexChanged);
            // 
            // fkeyIndex
            // 
            this.fkeyIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fkeyIndex.FormattingEnabled = true;
            this.fkeyIndex.Items.AddRange(new object[] {
            "(Not assigned)",
            "Show help",
            "Show file properties",
            "Open config",
            "Open/Load files",
            "First file",
            "Last file",
            "Next folder",
            "Previous folder",
            "Next file",
            "Previous file",
            "Next image",
            "Remove image (see Misc tab)",
            "Start/Stop slideshow",
            "Start/Stop playing GIFs",
            "Toggle half/full GIF speed ",
            "Toggle Panorama surfing",
            "Toggle fullscreen",
            "Toggle thumbnail panel",
            "Toggle Lock zoom",
            "Fit-in-window",
            "Fit-to-window",
            "Zoom to 100%",
            "Zoom to Instant zoom value",
            "Zoom step in",
            "Zoom step out",
            "Rotate clockwise",
            "Rotate counterclockwise"});
            this.fkeyIndex.Location = new System.Drawing.Point(8, 9);
            this.fkeyIndex.Name = "fkeyIndex";
            this.fkeyIndex.Size = new System.Drawing.Size(314, 28);
            this.fkeyIndex.TabIndex = 0;
            this.fkeyIndex.SelectedIndexChanged += new System.EventHandler(this.fkeyIndex_SelectedIndexChanged);
            // 
            // fkeySelect
            // 
            this.fkeySelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fkeySelect.FormattingEnabled = true;
            this.fkeySelect.Items.AddRange(new object[] {
            "Enter key",
            "Tab key",
            "F1 key",
            "F2 key",
            "F3 key",
            "F4 key",
            "F5 key",
            "F6 key",
            "F7 key",
            "F8 key",
            "F9 key",
            "F10 key",
            "F11 key",
            "F12 key",
            "1 key",
            "2 key",
            "3 key",
            "4 key",
            "5 key",
            "6 key",
            "7 key",
            "8 key",
            "9 key",
            "0 key"});
            this.fkeySelect.Location = new System.Drawing.Point(328, 9);
            this.fkeySelect.Name = "fkeySelect";
            this.fkeySelect.Size = new System.Drawing.Size(95, 28);
            this.fkeySelect.TabIndex = 1;
            this.fkeySelect.SelectedIndexChanged += new System.EventHandler(this.fkeySelect_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 165);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(509, 20);
            this.label12.TabIndex = 8;
            this.label12.Text = "Left click (toggle first to Fit-in-window or Load image setting if ambiguous)";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 224);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 20);
            this.label9.TabIndex = 10;
            this.label9.Text = "Middle click";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(290, 283);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(131, 20);
            this.label7.TabIndex = 16;
            this.label7.Text = "Side button 2 click";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 283);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(131, 20);
            this.label6.TabIndex = 14;
            this.label6.Text = "Side button 1 click";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(290, 224);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 20);
            this.label5.TabIndex = 12;
            this.label5.Text = "Right click";
            // 
            // sideButton2Index
            // 
            this.sideButton2Index.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sideButton2Index.FormattingEnabled = true;
            this.sideButton2Index.Items.AddRange(new object[] {
            "Open/Load files",
            "First file",
            "Last file",
            "Next folder",
            "Previous folder",
            "Next file",
            "Previous file",
            "Next image",
            "Previous image",
            "Zoom step in",
            "Zoom step out",
            "Rotate clockwise",
            "Rotate counterclockwise",
            "Toggle fullscreen",
            "Toggle thumbnail panel",
            "Toggle Lock zoom"});
            this.sideButton2Index.Location = new System.Drawing.Point(291, 306);
            this.sideButton2Index.Name = "sideButton2Index";
            this.sideButton2Index.Size = new System.Drawing.Size(277, 28);
            this.sideButton2Index.TabIndex = 17;
            this.sideButton2Index.SelectedIndexChanged += new System.EventHandler(this.sideButton2Index_SelectedIndexChanged);
            // 
            // sideButton1Index
            // 
            this.sideButton1Index.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sideButton1Index.FormattingEnabled = true;
            this.sideButton1Index.Items.AddRange(new object[] {
            "Open/Load files",
            "First file",
            "Last file",
            "Next folder",
            "Previous folder",
            "Next file",
            "Previous file",
            "Next image",
            "Previous image",
            "Zoom step in",
            "Zoom step out",
            "Rotate clockwise",
            "Rotate counterclockwise",
            "Toggle fullscreen",
            "Toggle thumbnail panel",
            "Toggle Lock zoom"});
            this.sideButton1Index.Location = new System.Drawing.Point(8, 306);
            this.sideButton1Index.Name = "sideButton1Index";
            this.sideButton1Index.Size = new System.Drawing.Size(277, 28);
            this.sideButton1Index.TabIndex = 15;
            this.sideButton1Index.SelectedIndexChanged += new System.EventHandler(this.sideButton1Index_SelectedIndexChanged);
            // 
            // rightClickIndex
            // 
            this.rightClickIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rightClickIndex.FormattingEnabled = true;
            this.rightClickIndex.Items.AddRange(new object[] {
            "Open/Load files",
            "Next file",
            "Previous file",
            "Next image",
            "Toggle Panorama surfing",
            "Toggle fullscreen",
            "Toggle thumbnail panel",
            "Toggle Lock zoom",
            "Fit-in-window",
            "Fit-to-window",
            "Zoom to 100%",
            "Zoom to Instant zoom value",
            "Zoom step in"});
            this.rightClickIndex.Location = new System.Drawing.Point(291, 247);
            this.rightClickIndex.Name = "rightClickIndex";
            this.rightClickIndex.Size = new System.Drawing.Size(277, 28);
            this.rightClickIndex.TabIndex = 13;
            this.rightClickIndex.SelectedIndexChanged += new System.EventHandler(this.rightClickIndex_SelectedIndexChanged);
            // 
            // middleClickIndex
            // 
            this.middleClickIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.middleClickIndex.FormattingEnabled = true;
            this.middleClickIndex.Items.AddRange(new object[] {
            "Open/Load files",
            "Next file",
            "Previous file",
            "Next image",
            "Toggle Panorama surfing",
            "Toggle fullscreen",
            "Toggle thumbnail panel",
            "Toggle Lock zoom",
            "Fit-in-window",
            "Fit-to-window",
            "Zoom to 100%",
            "Zoom to Instant zoom value",
            "Zoom step in"});
            this.middleClickIndex.Location = new System.Drawing.Point(8, 247);
            this.middleClickIndex.Name = "middleClickIndex";
            this.middleClickIndex.Size = new System.Drawing.Size(277, 28);
            this.middleClickIndex.TabIndex = 11;
            this.middleClickIndex.SelectedIndexChanged += new System.EventHandler(this.middleClickIndex_SelectedIndexChanged);
            // 
            // leftClickIndex
            // 
            this.leftClickIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.leftClickIndex.FormattingEnabled = true;
            this.leftClickIndex.Items.AddRange(new object[] {
            "Toggle between Fit-in-window / Fit-to-window (width or height)",
            "Toggle between Load image setting / 100% zoom",
            "Toggle between Load image setting / Instant zoom value",
            "Toggle between Load image setting / Fit-in-window",
            "Toggle between Load image setting / Fit-to-window (width or height)"});
            this.leftClickIndex.Location = new System.Drawing.Point(8, 188);
            this.leftClickIndex.Name = "leftClickIndex";
            this.leftClickIndex.Size = new System.Drawing.Size(560, 28);
            this.leftClickIndex.TabIndex = 9;
            this.leftClickIndex.SelectedIndexChanged += new System.EventHandler(this.leftClickIndex_SelectedIndexChanged);
            // 
            // toogleSelectRectPanSurf
            // 
            this.toogleSelectRectPanSurf.AutoSize = true;
            this.toogleSelectRectPanSurf.Location = new System.Drawing.Point(6, 377);
            this.toogleSelectRectPanSurf.Name = "toogleSelectRectPanSurf";
            this.toogleSelectRectPanSurf.Size = new System.Drawing.Size(519, 44);
            this.toogleSelectRectPanSurf.TabIndex = 19;
            this.toogleSelectRectPanSurf.Text = "Use Selection zoom if not zoomed in and Pan surfing otherwise as default\r\nfor rig" +
    "ht mouse movement (switches similiar to left mouse movement)";
            this.toogleSelectRectPanSurf.UseVisualStyleBackColor = true;
            this.toogleSelectRectPanSurf.CheckedChanged += new System.EventHandler(this.toogleSelectRectPanSurf_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(325, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Space key";
            // 
            // spaceKeyIndex
            // 
            this.spaceKeyIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.spaceKeyIndex.FormattingEnabled = true;
            this.spaceKeyIndex.Items.AddRange(new object[] {
            "Instant zoom",
            "Smooth zoom",
            "Pan surfing",
            "Next file",
            "Start/Stop slideshow"});
            this.spaceKeyIndex.Location = new System.Drawing.Point(8, 77);
            this.spaceKeyIndex.Name = "spaceKeyIndex";
            this.spaceKeyIndex.Size = new System.Drawing.Size(314, 28);
            this.spaceKeyIndex.TabIndex = 4;
            this.spaceKeyIndex.SelectedIndexChanged += new System.EventHandler(this.spaceKeyIndex_SelectedIndexChanged);
            // 
            // colorDialog
            // 
            this.colorDialog.Color = System.Drawing.Color.FromArgb(178, 178, 229);
            this.colorDialog.FullOpen = true;
            // 
            // ConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(584, 620);
            this.Controls.Add(this.configTab);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Configuration";
            this.zoomTab.ResumeLayout(false);
            this.zoomTab.PerformLayout();
            this.smoothZoomBox.ResumeLayout(false);
            this.smoothZoomBox.PerformLayout();
            ((ISupportInitialize)(this.smoothZoomPerPixel)).EndInit();
            this.zoomMagnifierBox.ResumeLayout(false);
            this.zoomMagnifierBox.PerformLayout();
            ((ISupportInitialize)(this.instantZoomPercentage)).EndInit();
            this.zoomStepsBox.ResumeLayout(false);
            this.zoomStepsBox.PerformLayout();
            ((ISupportInitialize)(this.zoomStepsPercentage)).EndInit();
            this.miscTab.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.configTab.ResumeLayout(false);
            this.renderTab.ResumeLayout(false);
            this.renderTab.PerformLayout();
            this.multiDisplayBox.ResumeLayout(false);
            this.multiDisplayBox.PerformLayout();
            ((ISupportInitialize)(this.fullscreenPopupHitsize)).EndInit();
            this.renderColorBox.ResumeLayout(false);
            ((ISupportInitialize)(this.fullscreenFrameColorBox)).EndInit();
            ((ISupportInitialize)(this.fullscreenBackColorBox)).EndInit();
            ((ISupportInitialize)(this.frameColorBox)).EndInit();
            ((ISupportInitialize)(this.backColorBox)).EndInit();
            this.imageFilteringBox.ResumeLayout(false);
            this.imageFilteringBox.PerformLayout();
            ((ISupportInitialize)(this.lodBias)).EndInit();
            ((ISupportInitialize)(this.animationLength)).EndInit();
            this.thumbsTab.ResumeLayout(false);
            this.thumbsTab.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)(this.maxStatusStripLines)).EndInit();
            ((ISupportInitialize)(this.numberThumbColsFullscreen)).EndInit();
            ((ISupportInitialize)(this.numberThumbColsWindow)).EndInit();
            this.loadTab.ResumeLayout(false);
            this.reopenImageBox.ResumeLayout(false);
            this.reopenImageBox.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((ISupportInitialize)(this.panoramaMinVerticalImageRatio)).EndInit();
            ((ISupportInitialize)(this.panoramaMinHorizontalImageRatio)).EndInit();
            ((ISupportInitialize)(this.panoramaMinDimSize)).EndInit();
            ((ISupportInitialize)(this.panoramaMinVerticalPercent)).EndInit();
            ((ISupportInitialize)(this.panoramaMinHorizontalPercent)).EndInit();
            this.sortTab.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.panTab.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((ISupportInitialize)(this.wheelScrollAttempts)).EndInit();
            ((ISupportInitialize)(this.wheelScrollPercentage)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((ISupportInitialize)(this.panSurfingMouseSensivity)).EndInit();
            this.panSurfingBox.ResumeLayout(false);
            this.panSurfingBox.PerformLayout();
            ((ISupportInitialize)(this.panoramaSurfingSpeed)).EndInit();
            this.scrollbarPanningBox.ResumeLayout(false);
            this.scrollbarPanningBox.PerformLayout();
            ((ISupportInitialize)(this.scrollbarPanClampFactor)).EndInit();
            this.slideTab.ResumeLayout(false);
            this.slideTab.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((ISupportInitialize)(this.slideShowPanoramaDelay)).EndInit();
            ((ISupportInitialize)(this.panoramaSurfingLoadDelay)).EndInit();
            ((ISupportInitialize)(this.slideShowDefaultDelay)).EndInit();
            this.inputTab.ResumeLayout(false);
            this.inputTab.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
