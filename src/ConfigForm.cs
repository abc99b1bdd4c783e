/*
 * Holds the fields for a settings window built from Windows Forms controls: tab pages, group
 * boxes, check boxes, numeric spinners, combo boxes, track bars, picture boxes, a color dialog and
 * buttons. It also holds references to several other objects of the program. The class is partial,
 * so these fields are shared by every part of it. The Dispose override releases the component
 * container before letting the base Form release its own resources, and that order is fixed by the
 * call sequence below.
 */
using System.Windows.Forms;

namespace ModernView {
    public partial class ConfigForm : Form {
        /// <summary>
        /// Container for non-visual components owned by the form. It can stay null when nothing was
        /// added to it, which is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TabPage zoomTab;
        private GroupBox zoomStepsBox;
        private Label instantZoomLabel;
        private NumericUpDown instantZoomPercentage;
        private TabPage miscTab;
        private TabControl configTab;
        /// <summary>
        /// A single ColorDialog instance kept as a field, so every color button on the form can
        /// share the same dialog object.
        /// </summary>
        private ColorDialog colorDialog;
        private TabPage inputTab;
        private TabPage renderTab;
        private GroupBox renderColorBox;
        private Button backColorDialogButton;
        private GroupBox imageFilteringBox;
        private CheckBox enableMagFilter;
        private Label lodBiasLabel;
        private NumericUpDown lodBias;
        /// <summary>
        /// Declared public, unlike most controls here, so code outside this class can read or
        /// change it directly. Making it private would break any such outside access.
        /// </summary>
        public PictureBox backColorBox;
        /// <summary>
        /// References to objects elsewhere in the program, kept so the settings form can reach
        /// them. This class does not create or dispose them.
        /// </summary>
        private MainForm mainForm;
        private OpenGLView openGLView;
        private RadioButton zoomStepsRelativeRadio;
        private RadioButton zoomStepsConstantRadio;
        private TabPage panTab;
        private Label scrollbarPanClampLabel;
        private NumericUpDown scrollbarPanClampFactor;
        private GroupBox zoomMagnifierBox;
        private RadioButton relativeInstantZoomRadio;
        private RadioButton absoluteInstantZoomRadio;
        private CheckBox invertZoomSmooth;
        private Button frameColorDialogButton;
        private PictureBox frameColorBox;
        private GroupBox scrollbarPanningBox;
        private CheckBox scrollbarPanInvertDirection;
        /// <summary>
        /// Another reference to an object of the program, held alongside the controls. Dispose
        /// never touches it.
        /// </summary>
        private KeyMouseMap keyMouseMap;
        private CheckBox enableMipmap;
        private TabPage loadTab;
        private TabPage thumbsTab;
        private GroupBox reopenImageBox;
        private ListBox thumbAspectListBox;
        private ListBox thumbHeightListBox;
        private Label thumbAspectLabel;
        private Label thumbHeightLabel;
        private CheckBox reopenImageLastSetting;
        private Label labelFullscreenColumns;
        private NumericUpDown numberThumbColsFullscreen;
        private Label labelWindowColumns;
        private NumericUpDown numberThumbColsWindow;
        private ComboBox instantZoomIndex;
        private ComboBox spaceKeyIndex;
        private Label label3;
        private Label labelThumbColumns;
        private CheckBox toogleSelectRectPanSurf;
        private GroupBox multiDisplayBox;
        private CheckBox useMultiDisplay;
        private ComboBox fullScreenComboBox;
        private CheckBox showExifInfo;
        private Button aboutButton;
        private Button restoreSettingsButton;
        private ComboBox openImageZoomIndex;
        private CheckBox applyLastViewingState;
        private GroupBox panSurfingBox;
        private TrackBar panSurfingMouseSensivity;
        private Label label4;
        /// <summary>
        /// Kept together with the other program references above. Like them, it is left alone when
        /// the form is disposed.
        /// </summary>
        private ManageImageTexture manageImageTexture;
        private Label panoramaSurfingSpeedLabel;
        private NumericUpDown panoramaSurfingSpeed;
        private Label label9;
        private Label label7;
        private Label label6;
        private Label label5;
        private ComboBox sideButton2Index;
        private ComboBox sideButton1Index;
        private ComboBox rightClickIndex;
        private ComboBox middleClickIndex;
        private ComboBox leftClickIndex;
        private Label label11;
        private Label label8;
        private Label panoramaMinRatioLabel;
        private NumericUpDown panoramaMinHorizontalPercent;
        private ComboBox openPanoramaImageIndex;
        private Label label12;
        private Label openPanoramaLabel;
        private Label openDefaultZoomLabel;
        private Button fullscreenFrameColorButton;
        private Button fullscreenBackColorButton;
        private PictureBox fullscreenFrameColorBox;
        /// <summary>
        /// Public like backColorBox, so outside code can reach this control directly too. Its
        /// companion frame-color box and both buttons stay private.
        /// </summary>
        public PictureBox fullscreenBackColorBox;
        private Label panoramaMinDimLabel;
        private NumericUpDown panoramaMinDimSize;
        private TabPage slideTab;
        private GroupBox groupBox1;
        private Label label13;
        private NumericUpDown slideShowDefaultDelay;
        private Label label2;
        private GroupBox smoothZoomBox;
        private Label label15;
        private NumericUpDown smoothZoomPerPixel;
        private GroupBox groupBox2;
        private Label label17;
        private NumericUpDown maxStatusStripLines;
        private CheckBox maxStatusStripLinesFixed;
        private NumericUpDown panoramaMinVerticalPercent;
        private Label openPanoramaLabel3;
        private Label openPanoramaLabel4;
        private GroupBox groupBox3;
        private Label panoramaMinImageRatioLabel;
        private NumericUpDown panoramaMinHorizontalImageRatio;
        private Label openPanoramaLabel2;
        private Label openPanoramaLabel1;
        private NumericUpDown panoramaMinVerticalImageRatio;
        /// <summary>
        /// The slide-show and sort check boxes and combo boxes are public. Other classes may
        /// therefore read or set their values without going through this form.
        /// </summary>
        public CheckBox slideShowStartEntersFullscreen;
        private GroupBox groupBox4;
        private ComboBox deleteFileOptionIndex;
        private Label label20;
        private GroupBox groupBox5;
        private CheckBox usePanoramaSpeedAfterLoading;
        private CheckBox enterPanoramaSurfingAfterLoading;
        private CheckBox panoramaSurfingAutoPan;
        public CheckBox slideShowStopsAtListEnd;
        private Label panoramaSurfingLoadDelayLabel;
        private GroupBox groupBox6;
        private Label label16;
        public CheckBox slideShowTogglePanDirection;
        private NumericUpDown slideShowPanoramaDelay;
        private NumericUpDown panoramaSurfingLoadDelay;
        private CheckBox zoomStepsFitToStop;
        private ComboBox zoomStepsIndex;
        private CheckBox invertWheelZoomSteps;
        private CheckBox zoomStepsFitInStop;
        private Label zoomStepsLabel;
        private NumericUpDown zoomStepsPercentage;
        private TabPage sortTab;
        private GroupBox groupBox7;
        /// <summary>
        /// Combo boxes whose names end in Index appear throughout the form. This one is public, so
        /// its selection can be read from outside the class.
        /// </summary>
        public ComboBox sortPropertyIndex;
        public CheckBox sortRevert;
        public CheckBox sortDirsFirst;
        public CheckBox rotateByExifOrientation;
        public CheckBox noEmbeddedThumbnails;
        private Button acceptButton;
        private GroupBox groupBox8;
        public CheckBox selectFirstFileAfterLoading;
        public CheckBox openParentDirectory;
        private CheckBox loadSubdirs;
        private ComboBox fkeySelect;
        private ComboBox fkeyIndex;
        private ComboBox cursorPageKeyIndex;
        private ComboBox cursorPageKeySelect;
        private CheckBox noUserComment;
        private CheckBox doubleClickEnabled;
        private CheckBox ignoreDeleteKey;
        private CheckBox strictLockZoom;
        private CheckBox noArtist;
        private Label label21;
        private NumericUpDown fullscreenPopupHitsize;
        private ComboBox hideCursorInFullscreenIndex;
        private Label label24;
        private Label label1;
        private ComboBox zoom100FitToIndex;
        private Label label10;
        private Label label14;
        private Label label22;
        private TrackBar animationLength;
        private CheckBox panSurfingInvertDirection;
        private GroupBox groupBox9;
        private ComboBox metadataDateDisplayIndex;
        public CheckBox useEmbeddedColorProfile;
        private Label openDefaultPosLabel;
        private ComboBox openImagePosIndex;
        private GroupBox groupBox10;
        private NumericUpDown wheelScrollPercentage;
        private Label label18;
        private ComboBox mouseWheelSelect;
        private ComboBox mouseWheelIndex;
        private CheckBox useFreehandPanning;
        private ComboBox wheelScrollDirectionIndex;
        private ComboBox wheelScrollModeIndex;
        private Label wheelScrollAttemptsLabel;
        private NumericUpDown wheelScrollAttempts;
        /// <summary>
        /// Public, so code outside this class can query or set its selection directly.
        /// </summary>
        public ComboBox startupIndex;
        private Label label19;
        private ComboBox imageFrameFullscreenIndex;
        private ComboBox imageFrameIndex;

        /// <summary>
        /// Standard dispose pattern: disposing is true when called from Dispose() and false when
        /// called from a finalizer, and managed objects are released only in the first case.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Skipped when disposing is false, because other managed objects may already be
            // finalized then, and skipped when components is null to avoid a
            // NullReferenceException.
            if(disposing && (components != null)) {
                components.Dispose();
            }
            // Always runs, in both branches. The base Form and Control implementation releases the
            // window handle and child controls, so leaving this call out would leak those
            // resources.
            base.Dispose(disposing);
        }
    }
}
