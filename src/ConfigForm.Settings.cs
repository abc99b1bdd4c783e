/*
 * Mirrors the application's persisted settings (Properties.Settings.Default) into the controls of
 * a configuration dialog, and writes each control change back to those settings. Many changes are
 * also pushed straight into openGLView, keyMouseMap, manageImageTexture or mainForm so they take
 * effect at once. After construction, Init must be called before the form is used, because every
 * handler dereferences those collaborators. The shared init flag is raised whenever the code
 * itself sets control values, so the change handlers skip their write-back. UpdateMyGUI derives
 * which controls are enabled from the stored settings, and InitMultiDisplayBox builds the
 * fullscreen display list from the screens that are currently attached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace ModernView {
public partial class ConfigForm : System.Windows.Forms.Form {
    /// <summary>
    /// Starts true so that change events raised while the designer builds the form and
    /// ApplySettings fills it are ignored; Init clears it afterwards. Every handler below returns
    /// at once while it is true.
    /// </summary>
    bool init = true;

    /// <summary>
    /// Only builds the controls. The collaborator fields are still unset until Init runs.
    /// </summary>
    public ConfigForm() {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
    }

    /// <summary>
    /// Escape closes the dialog. All other keys get only the base handling.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e) {
        base.OnKeyDown(e);
        if (e.KeyCode == Keys.Escape) {
            Close();
        }
    }

    /// <summary>
    /// Stores the four collaborators first, because ApplySettings already calls into openGLView
    /// (through UpdateMyGUI and InitMultiDisplayBox).
    /// </summary>
    public void Init(MainForm mainForm, OpenGLView openGLView, KeyMouseMap keyMouseMap, ManageImageTexture manageImageTexture) {
        this.mainForm = mainForm;
        this.openGLView = openGLView;
        this.keyMouseMap = keyMouseMap;
        this.manageImageTexture = manageImageTexture;

        init = true;
        // If loading stored values into the controls throws, for example because a stored index or
        // number falls outside a control's range, the code breaks into an attached debugger and
        // then resets every setting to its default. It passes load=false, so no open-file-dialog
        // reset and no list rebuild happen during startup.
        try {
            ApplySettings();
        } catch {
            if (Debugger.IsAttached) Debugger.Break(); // should not occur
            RestoreSettings(false);
        }
        init = false;

        // Subscribed only after the controls are filled, so that lock-zoom changes made by the
        // view keep the applyLastViewingState checkbox in step.
        this.openGLView.LockZoomChanged += new OpenGLView.LockZoomChangedHandler(this.openGLView_LockZoomChanged);
    }

    /// <summary>
    /// Sets the checkbox under the init guard so that applyLastViewingState_CheckedChanged neither
    /// rewrites the setting nor calls DoActions again. UpdateMyGUI then recomputes the enabled
    /// states from the stored settings.
    /// </summary>
    private void openGLView_LockZoomChanged(object sender, LockZoomChangedEventArgs e) {
        init = true;
        applyLastViewingState.Checked = e.LockZoom;
        init = false;

        UpdateMyGUI();
    }

    /// <summary>
    /// Removes the handler so the view no longer calls into this form after it closes. A freshly
    /// built delegate still removes the earlier one, because delegates compare by target and
    /// method.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e) {
        openGLView.LockZoomChanged -= new OpenGLView.LockZoomChangedHandler(this.openGLView_LockZoomChanged);
        base.OnFormClosing(e);
    }

    #region Settings
    /// <summary>
    /// Reads and writes the enabled state of multiDisplayBox. The multi-display handlers check it
    /// and store nothing while it is false.
    /// </summary>
    public bool EnableMultiDisplaySelect {
        get {
            return multiDisplayBox.Enabled;
        }
        set {
            multiDisplayBox.Enabled = value;
        }
    }
    #endregion

    /// <summary>
    /// Copies every stored value into its control, then refreshes enabled states and the display
    /// list. When it is reached through restoreSettingsButton_Click, init is false, so any
    /// assignment that changes a control's value also runs that control's change handler.
    /// </summary>
    private void ApplySettings() {
        startupIndex.SelectedIndex = Properties.Settings.Default.StartupIndex;

        fullscreenBackColorBox.BackColor = Properties.Settings.Default.FullscreenBackColor;
        fullscreenFrameColorBox.BackColor = Properties.Settings.Default.FullscreenFrameColor;
        backColorBox.BackColor = Properties.Settings.Default.BackgroundColor;
        frameColorBox.BackColor = Properties.Settings.Default.FrameColor;

        imageFrameIndex.SelectedIndex = Properties.Settings.Default.ImageFrameIndex;
        imageFrameFullscreenIndex.SelectedIndex = Properties.Settings.Default.ImageFrameFullscreenIndex;
        fullscreenPopupHitsize.Value = Properties.Settings.Default.FullscreenPopupHitsize;
        instantZoomPercentage.Value = Properties.Settings.Default.InstantZoomPercentage;
        zoomStepsPercentage.Value = Properties.Settings.Default.ZoomStepsPercentage;
        invertWheelZoomSteps.Checked = Properties.Settings.Default.InvertWheelZoomSteps;
        // Each radio pair is filled from a single boolean, and the partner is set explicitly to
        // the complement so that exactly one of the two is checked.
        zoomStepsRelativeRadio.Checked = Properties.Settings.Default.ZoomStepsRelative;
        zoomStepsConstantRadio.Checked = !zoomStepsRelativeRadio.Checked;
        absoluteInstantZoomRadio.Checked = Properties.Settings.Default.AbsoluteInstantZoom;
        relativeInstantZoomRadio.Checked = !absoluteInstantZoomRadio.Checked;
        invertZoomSmooth.Checked = Properties.Settings.Default.InvertZoomSmooth;
        panSurfingInvertDirection.Checked = Properties.Settings.Default.PanSurfingInvertDirection;
        scrollbarPanInvertDirection.Checked = Properties.Settings.Default.ScrollbarPanInvertDirection;
        scrollbarPanClampFactor.Value = Properties.Settings.Default.ScrollbarPanClampFactor;
        wheelScrollPercentage.Value = Properties.Settings.Default.WheelScrollPercentage;
        wheelScrollAttempts.Value = Properties.Settings.Default.WheelScrollAttempts;
        wheelScrollDirectionIndex.SelectedIndex = Properties.Settings.Default.WheelScrollDirectionIndex;
        wheelScrollModeIndex.SelectedIndex = Properties.Settings.Default.WheelScrollModeIndex;
        openImageZoomIndex.SelectedIndex = Properties.Settings.Default.OpenImageZoomIndex;
        openImagePosIndex.SelectedIndex = Properties.Settings.Default.OpenImagePosIndex;
        openPanoramaImageIndex.SelectedIndex = Properties.Settings.Default.OpenPanoramaImageIndex;
        panoramaMinHorizontalPercent.Value = Properties.Settings.Default.PanoramaMinHorizontalPercent;
        panoramaMinVerticalPercent.Value = Properties.Settings.Default.PanoramaMinVerticalPercent;
        panoramaMinDimSize.Value = Properties.Settings.Default.PanoramaMinDimSize;
        panoramaMinHorizontalImageRatio.Value = Properties.Settings.Default.PanoramaMinHorizontalImageRatio;
        panoramaMinVerticalImageRatio.Value = Properties.Settings.Default.PanoramaMinVerticalImageRatio;
        openParentDirectory.Checked = Properties.Settings.Default.OpenParentDirectory;
        applyLastViewingState.Checked = Properties.Settings.Default.OpenImageApplyViewingState;
        // Reopens the dialog on the tab that ConfigTab_SelectedIndexChanged last saved.
        configTab.SelectedIndex = Properties.Settings.Default.ConfigTabSelectedIndex;
        useFreehandPanning.Checked = Properties.Settings.Default.UseFreehandPanning;
        toogleSelectRectPanSurf.Checked = Properties.Settings.Default.ToogleSelectRectPanSurf;
        loadSubdirs.Checked = Properties.Settings.Default.LoadSubdirs;
        spaceKeyIndex.SelectedIndex = Properties.Settings.Default.SpaceKeyIndex;
        enableMagFilter.Checked = Properties.Settings.Default.EnableMagFilter;
        lodBias.Value = Properties.Settings.Default.LodBias;
        enableMipmap.Checked = Properties.Settings.Default.EnableMipmapping;
        showExifInfo.Checked = Properties.Settings.Default.ShowExifInfo;
        thumbHeightListBox.SelectedIndex = Properties.Settings.Default.ThumbHeightIndex;
        thumbAspectListBox.SelectedIndex = Properties.Settings.Default.ThumbAspectIndex;
        numberThumbColsWindow.Value = Properties.Settings.Default.NumberThumbColsWindow;
        numberThumbColsFullscreen.Value = Properties.Settings.Default.NumberThumbColsFullscreen;
        zoomStepsFitInStop.Checked = Properties.Settings.Default.ZoomStepsFitInStop;
        zoomStepsFitToStop.Checked = Properties.Settings.Default.ZoomStepsFitToStop;
        reopenImageLastSetting.Checked = Properties.Settings.Default.ReopenImageLastSetting;
        zoom100FitToIndex.SelectedIndex = Properties.Settings.Default.Zoom100FitToIndex;
        instantZoomIndex.SelectedIndex = Properties.Settings.Default.InstantZoomIndex;
        zoomStepsIndex.SelectedIndex = Properties.Settings.Default.ZoomStepsIndex;
        panSurfingMouseSensivity.Value = Properties.Settings.Default.PanSurfingMouseSensivity;
        panoramaSurfingSpeed.Value = Properties.Settings.Default.PanoramaSurfingSpeed;
        panoramaSurfingLoadDelay.Value = Properties.Settings.Default.PanoramaSurfingLoadDelay;
        panoramaSurfingAutoPan.Checked = Properties.Settings.Default.PanoramaSurfingAutoPan;

        hideCursorInFullscreenIndex.SelectedIndex = Properties.Settings.Default.HideCursorInFullscreenIndex;
        ignoreDeleteKey.Checked = Properties.Settings.Default.IgnoreDeleteKey;
        strictLockZoom.Checked = Properties.Settings.Default.StrictLockZoom;
        doubleClickEnabled.Checked = Properties.Settings.Default.DoubleClickEnabled;

        leftClickIndex.SelectedIndex = Properties.Settings.Default.LeftClickIndex;
        middleClickIndex.SelectedIndex = Properties.Settings.Default.MiddleClickIndex;
        rightClickIndex.SelectedIndex = Properties.Settings.Default.RightClickIndex;
        sideButton1Index.SelectedIndex = Properties.Settings.Default.SideButton1Index;
        sideButton2Index.SelectedIndex = Properties.Settings.Default.SideButton2Index;

        slideShowDefaultDelay.Value = Properties.Settings.Default.SlideShowDefaultDelay;
        slideShowPanoramaDelay.Value = Properties.Settings.Default.SlideShowPanoramaDelay;
        slideShowTogglePanDirection.Checked = Properties.Settings.Default.SlideShowTogglePanDirection;

        smoothZoomPerPixel.Value = Properties.Settings.Default.SmoothZoomPerPixel;

        maxStatusStripLines.Value = Properties.Settings.Default.MaxStatusStripLines;
        maxStatusStripLinesFixed.Checked = Properties.Settings.Default.MaxStatusStripLinesFixed;

        noArtist.Checked = Properties.Settings.Default.NoArtist;
        noUserComment.Checked = Properties.Settings.Default.NoUserComment;
        metadataDateDisplayIndex.SelectedIndex = Properties.Settings.Default.MetadataDateDisplayIndex;

        deleteFileOptionIndex.SelectedIndex = Properties.Settings.Default.DeleteFileOptionIndex;

        slideShowStartEntersFullscreen.Checked = Properties.Settings.Default.SlideShowStartEntersFullscreen;

        enterPanoramaSurfingAfterLoading.Checked = Properties.Settings.Default.EnterPanoramaSurfingAfterLoading;
        usePanoramaSpeedAfterLoading.Checked = Properties.Settings.Default.UsePanoramaSpeedAfterLoading;
        slideShowStopsAtListEnd.Checked = Properties.Settings.Default.SlideShowStopsAtListEnd;

        selectFirstFileAfterLoading.Checked = Properties.Settings.Default.SelectFirstFileAfterLoading;

        sortPropertyIndex.SelectedIndex = Properties.Settings.Default.SortPropertyIndex;
        sortRevert.Checked = Properties.Settings.Default.SortRevert;
        rotateByExifOrientation.Checked = Properties.Settings.Default.RotateByExifOrientation;
        noEmbeddedThumbnails.Checked = Properties.Settings.Default.NoEmbeddedThumbnails;
        useEmbeddedColorProfile.Checked = Properties.Settings.Default.UseEmbeddedColorProfile;
        sortDirsFirst.Checked = Properties.Settings.Default.SortDirsFirst;

        fkeySelect.SelectedIndex = Properties.Settings.Default.FKeySelect;
        cursorPageKeySelect.SelectedIndex = Properties.Settings.Default.CursorPageKeySelect;
        mouseWheelSelect.SelectedIndex = Properties.Settings.Default.WheelSelect;

        // Must run after the settings are current, because UpdateMyGUI reads
        // Properties.Settings.Default rather than most controls. The display list is rebuilt last.
        UpdateMyGUI();
        InitMultiDisplayBox();
    }

    /// <summary>
    /// Enabled states come from the stored settings, except for the wheel-scroll mode, which is
    /// read from its control. Restore is disabled in fullscreen. When the last viewing state is
    /// applied on open, the default open-zoom, position and panorama controls are disabled, while
    /// strictLockZoom becomes enabled; reopenImageLastSetting follows the open-defaults group.
    /// </summary>
    private void UpdateMyGUI() {
        restoreSettingsButton.Enabled = !openGLView.FullScreenMode;

        lodBias.Enabled = Properties.Settings.Default.EnableMipmapping;
        lodBiasLabel.Enabled = Properties.Settings.Default.EnableMipmapping;

        bool enabled = !Properties.Settings.Default.OpenImageApplyViewingState;
        openDefaultZoomLabel.Enabled = enabled;
        openDefaultPosLabel.Enabled = enabled;

        openPanoramaLabel.Enabled = enabled;
        openPanoramaLabel1.Enabled = enabled;
        openPanoramaLabel2.Enabled = enabled;
        openPanoramaLabel3.Enabled = enabled;
        openPanoramaLabel4.Enabled = enabled;

        panoramaMinDimLabel.Enabled = enabled;
        panoramaMinRatioLabel.Enabled = enabled;
        panoramaMinImageRatioLabel.Enabled = enabled;

        reopenImageLastSetting.Enabled = enabled;
        strictLockZoom.Enabled = !enabled;

        // The attempts count only matters for wheel-scroll mode index 2 and above. For example,
        // index 1 disables both the label and the field, and index 2 enables them.
        wheelScrollAttemptsLabel.Enabled = wheelScrollModeIndex.SelectedIndex > 1;
        wheelScrollAttempts.Enabled = wheelScrollModeIndex.SelectedIndex > 1;

        usePanoramaSpeedAfterLoading.Enabled = Properties.Settings.Default.EnterPanoramaSurfingAfterLoading;

        // animationLength is filled here rather than in ApplySettings, so every GUI refresh
        // rewrites it from the stored value.
        animationLength.Value = Properties.Settings.Default.AnimationLength;
    }

    /// <summary>
    /// Lists the displays for the fullscreen choice. With more than one screen, item 0 is the
    /// all-displays entry and screen j sits at item j+1. With a single screen, screen j sits at
    /// item j. The item whose device name matches the stored name is selected.
    /// </summary>
    private void InitMultiDisplayBox() {
        fullScreenComboBox.Items.Clear();
        // -1 marks that no stored device name has matched yet, and it is tested once the loop is
        // done.
        fullScreenComboBox.SelectedIndex = -1;
        int primaryIndex = 0;
        int i = 0;

        if (Screen.AllScreens.Length > 1) {
            fullScreenComboBox.Items.Add(FullscreenOnAllDisplays);
            if (Properties.Settings.Default.FullscreenDeviceName == FullscreenOnAllDisplays) {
                fullScreenComboBox.SelectedIndex = i;
            }
            i++;
        }

        for (int j = 0; j < Screen.AllScreens.Length; j++) {
            Screen display = Screen.AllScreens[j];

            string displayText = "Show fullscreen on display " + (j + 1);
            if (display.Primary) {
                primaryIndex = i;
                displayText += " (primary)";
            }
            fullScreenComboBox.Items.Add(displayText);

            if (Properties.Settings.Default.FullscreenDeviceName == display.DeviceName) {
                fullScreenComboBox.SelectedIndex = i;
            }
            i++;
        }

        // Nothing matched the stored name, so the primary display is selected and its device name
        // is written back. primaryIndex holds a combo index, so it is shifted down by one when the
        // all-displays entry exists. Example: three screens with screen 1 primary give combo index
        // 2, which becomes AllScreens[1].
        if (fullScreenComboBox.SelectedIndex == -1) {
            fullScreenComboBox.SelectedIndex = primaryIndex;
            if (Screen.AllScreens.Length > 1) {
                primaryIndex--;
            }
            Properties.Settings.Default.FullscreenDeviceName = Screen.AllScreens[primaryIndex].DeviceName;
        }
        useMultiDisplay.Checked = Properties.Settings.Default.UseMultiDisplay;

        // Display selection is possible only outside fullscreen and only with at least two
        // screens.
        bool enabled = !openGLView.FullScreenMode && (Screen.AllScreens.Length > 1);
        useMultiDisplay.Enabled = enabled;
        fullScreenComboBox.Enabled = enabled;
    }

    /// <summary>
    /// Pushes the current settings into the texture manager. When load is true and an image list
    /// exists, it also rebuilds the main form's load sequence, so a sort or EXIF-rotation change
    /// takes effect on the open list.
    /// </summary>
    private void ApplySortExifRotate(bool load) {
        manageImageTexture.ApplySettings();
        if (manageImageTexture.HasImageList) {
            if (load) {
                mainForm.BuildListLoadSequenceUseOriginal();
            }
        }
    }

    #region Restore Settings
    /// <summary>
    /// The order matters. Reset followed by Save persists the defaults, ApplySettings then reads
    /// those defaults into the controls, and keyMouseMap.ReInit rebuilds the mappings from them.
    /// With load false, which is the Init failure path, the main form's file dialog is not reset
    /// and no list is rebuilt.
    /// </summary>
    private void RestoreSettings(bool load) {
        Properties.Settings.Default.Reset();
        Properties.Settings.Default.Save();
        ApplySettings();
        keyMouseMap.ReInit();
        if (load) {
            mainForm.ResetSettingOpenFileDialog();
        }
        ApplySortExifRotate(load);
    }

    /// <summary>
    /// Resets the view by its own event before the settings and controls are restored.
    /// </summary>
    private void restoreSettingsButton_Click(object sender, System.EventArgs e) {
        openGLView.ResetByEvent();
        RestoreSettings(true);
    }
    #endregion

    #region ColorDialog
    /// <summary>
    /// Opens the color picker for one color box. The custom colors are seeded with that box's color
    /// and its windowed or fullscreen counterpart, converted to Win32 color values as
    /// ColorDialog.CustomColors expects, so one color can easily be copied to the other. The box
    /// changes only on OK, and that change fires its BackColorChanged handler, which stores the
    /// setting.
    /// </summary>
    private void ShowColorDialog(PictureBox selectedPictureBox, PictureBox pictureBox) {
        int[] custColors = new int[2];
        custColors[0] = ColorTranslator.ToWin32(selectedPictureBox.BackColor); // selected
        custColors[1] = ColorTranslator.ToWin32(pictureBox.BackColor); // opposite
        colorDialog.CustomColors = custColors;
        colorDialog.Color = selectedPictureBox.BackColor;
        if (colorDialog.ShowDialog() == DialogResult.OK) {
            selectedPictureBox.BackColor = colorDialog.Color;
        }
    }

    /// <summary>
    /// Each color button and its picture box open the same dialog. The windowed frame color is
    /// paired with the fullscreen frame color, and the windowed background with the fullscreen
    /// background.
    /// </summary>
    private void frameColorDialogButton_Click(object sender, System.EventArgs e) {
        ShowColorDialog(frameColorBox, fullscreenFrameColorBox);
    }

    private void frameColorBox_Click(object sender, System.EventArgs e) {
        ShowColorDialog(frameColorBox, fullscreenFrameColorBox);
    }

    private void backColorDialogButton_Click(object sender, System.EventArgs e) {
        ShowColorDialog(backColorBox, fullscreenBackColorBox);
    }

    private void backColorBox_Click(object sender, System.EventArgs e) {
        ShowColorDialog(backColorBox, fullscreenBackColorBox);
    }

    private void fullscreenBackColorButton_Click(object sender, System.EventArgs e) {
        ShowColorDialog(fullscreenBackColorBox, backColorBox);
    }

    private void fullscreenBackColorBox_Click(object sender, System.EventArgs e) {
        ShowColorDialog(fullscreenBackColorBox, backColorBox);
    }

    private void fullscreenFrameColorButton_Click(object sender, System.EventArgs e) {
        ShowColorDialog(fullscreenFrameColorBox, frameColorBox);
    }

    private void fullscreenFrameColorBox_Click(object sender, System.EventArgs e) {
        ShowColorDialog(fullscreenFrameColorBox, frameColorBox);
    }
    #endregion

    #region AboutButton
    /// <summary>
    /// The about box is shown modally and disposed when it closes.
    /// </summary>
    private void aboutButton_Click(object sender, System.EventArgs e) {
        using (AboutBox d = new AboutBox())
            d.ShowDialog();
    }
    #endregion

    #region UI Settings
    #region Startup
    /// <summary>
    /// Remembers the selected tab so that ApplySettings can reopen it next time.
    /// </summary>
    private void ConfigTab_SelectedIndexChanged(object sender, System.EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ConfigTabSelectedIndex = configTab.SelectedIndex;
    }

    private void startupIndex_SelectedIndexChanged(object sender, System.EventArgs e) {
        if (init) return;
        
        Properties.Settings.Default.StartupIndex = startupIndex.SelectedIndex;
    }
    #endregion
    #region Graphics
    /// <summary>
    /// After the view re-reads its settings, the filter state is bound again on all textures so the
    /// new LOD bias applies to textures already loaded.
    /// </summary>
    private void lodBias_ValueChanged(object sender, System.EventArgs e) {
        if (init) return;

        Properties.Settings.Default.LodBias = lodBias.Value;
        openGLView.ApplySettings();
        openGLView.SetBindAllTextureFilter();
    }

    private void enableMagFilter_CheckedChanged(object sender, System.EventArgs e) {
        if (init) return;

        Properties.Settings.Default.EnableMagFilter = enableMagFilter.Checked;
        openGLView.ApplySettings();
        openGLView.SetBindAllTextureFilter();
    }

    /// <summary>
    /// Refreshes the GUI first so the LOD bias controls follow the new mipmapping state. Unlike the
    /// filter handlers, it reloads the image instead of only rebinding texture filters.
    /// </summary>
    private void enableMipmap_CheckedChanged(object sender, System.EventArgs e) {
        if (init) return;

        Properties.Settings.Default.EnableMipmapping = enableMipmap.Checked;
        UpdateMyGUI();
        openGLView.ApplySettings();
        openGLView.DoActions(Actions.ReloadImage, EnumZoomMode.Disable);
    }

    private void imageFrameIndex_SelectedIndexChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ImageFrameIndex = imageFrameIndex.SelectedIndex;
        openGLView.ApplySettings();
    }

    private void imageFrameFullscreenIndex_SelectedIndexChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ImageFrameFullscreenIndex = imageFrameFullscreenIndex.SelectedIndex;
        openGLView.ApplySettings();
    }

    /// <summary>
    /// The four color handlers fire when ShowColorDialog changes a box. Each stores its color and
    /// lets the view re-read its settings.
    /// </summary>
    private void backColorBox_BackColorChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.BackgroundColor = backColorBox.BackColor;
        openGLView.ApplySettings();
    }

    private void frameColorBox_BackColorChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.FrameColor = frameColorBox.BackColor;
        openGLView.ApplySettings();
    }

    private void fullscreenBackColorBox_BackColorChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.FullscreenBackColor = fullscreenBackColorBox.BackColor;
        openGLView.ApplySettings();
    }

    private void fullscreenFrameColorBox_BackColorChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.FullscreenFrameColor = fullscreenFrameColorBox.BackColor;
        openGLView.ApplySettings();
    }

    /// <summary>
    /// The value is stored as an int. Only a size of 0 triggers a view action, with Actions.None
    /// and zoom disabled; any other size is just stored.
    /// </summary>
    private void fullscreenPopupHitsize_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.FullscreenPopupHitsize = (int)fullscreenPopupHitsize.Value;
        if (Properties.Settings.Default.FullscreenPopupHitsize == 0) {
            openGLView.DoActions(Actions.None, EnumZoomMode.Disable);
        }
    }

    /// <summary>
    /// The decimal value of the NumericUpDown is stored unchanged here, whereas integer settings
    /// elsewhere are cast with (int).
    /// </summary>
    private void instantZoomPercentage_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.InstantZoomPercentage = instantZoomPercentage.Value;
        openGLView.ApplySettings();
    }

    private void zoomStepsPercentage_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ZoomStepsPercentage = zoomStepsPercentage.Value;
        openGLView.ApplySettings();
    }

    private void invertWheelZoomSteps_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.InvertWheelZoomSteps = invertWheelZoomSteps.Checked;
        openGLView.ApplySettings();
    }

    /// <summary>
    /// CheckedChanged fires both when this radio gains and when it loses the check, so the stored
    /// flag also follows clicks on zoomStepsConstantRadio.
    /// </summary>
    private void zoomStepsRelativeRadio_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ZoomStepsRelative = zoomStepsRelativeRadio.Checked;
        openGLView.ApplySettings();
    }

    /// <summary>
    /// Only the absolute radio's state is stored. relativeInstantZoomRadio is treated as its
    /// complement, as ApplySettings shows.
    /// </summary>
    private void absoluteInstantZoomRadio_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.AbsoluteInstantZoom = absoluteInstantZoomRadio.Checked;
    }

    private void invertZoomSmooth_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.InvertZoomSmooth = invertZoomSmooth.Checked;
    }

    private void panSurfingInvertDirection_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.PanSurfingInvertDirection = panSurfingInvertDirection.Checked;
    }

    private void scrollbarPanInvertDirection_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ScrollbarPanInvertDirection = scrollbarPanInvertDirection.Checked;
    }

    /// <summary>
    /// This and the following wheel handlers only store their values; no collaborator is notified.
    /// </summary>
    private void scrollbarPanClampFactor_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ScrollbarPanClampFactor = scrollbarPanClampFactor.Value;
    }

    private void wheelScrollPercentage_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.WheelScrollPercentage = (int)wheelScrollPercentage.Value;
    }

    private void wheelScrollAttempts_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.WheelScrollAttempts = (int)wheelScrollAttempts.Value;
    }

    private void wheelScrollDirectionIndex_SelectedIndexChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.WheelScrollDirectionIndex = wheelScrollDirectionIndex.SelectedIndex;
    }

    /// <summary>
    /// Besides storing the mode, it refreshes the GUI because the wheel-scroll attempts controls
    /// are enabled only for the higher mode indices.
    /// </summary>
    private void wheelScrollModeIndex_SelectedIndexChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.WheelScrollModeIndex = wheelScrollModeIndex.SelectedIndex;
        UpdateMyGUI();
    }
    #endregion
    #region Open Image
    /// <summary>
    /// Stores the flag and asks the view to update its lock-zoom state. UpdateMyGUI is not called
    /// here. If the view raises LockZoomChanged in response, openGLView_LockZoomChanged updates the
    /// checkbox under the init guard and refreshes the GUI.
    /// </summary>
    private void applyLastViewingState_CheckedChanged(object sender, System.EventArgs e) {
        if (init) return;

        Properties.Settings.Default.OpenImageApplyViewingState = applyLastViewingState.Checked;
        openGLView.DoActions(Actions.UpdateLockZoom, EnumZoomMode.Disable);
    }

    /// <summary>
    /// Every open-image and panorama threshold handler in this region ends by telling the view to
    /// reselect its open-image index, so the choice is re-evaluated against the new value.
    /// </summary>
    private void openImageIndex_SelectedIndexChanged(object sender, System.EventArgs e) {
        if (init) return;

        Properties.Settings.Default.OpenImageZoomIndex = openImageZoomIndex.SelectedIndex;
        openGLView.SetSelectedOpenImageIndex();
    }

    /// <summary>
    /// The open position is only stored, without any view update.
    /// </summary>
    private void openImagePosIndex_SelectedIndexChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.OpenImagePosIndex = openImagePosIndex.SelectedIndex;
    }

    private void openPanoramaImageIndex_SelectedIndexChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.OpenPanoramaImageIndex = openPanoramaImageIndex.SelectedIndex;
        openGLView.SetSelectedOpenImageIndex();
    }

    /// <summary>
    /// The percentage is stored as a decimal, but the minimum dimension below is cast to int.
    /// </summary>
    private void paanoramaMinHorizonalPercent_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.PanoramaMinHorizontalPercent = panoramaMinHorizontalPercent.Value;
        openGLView.SetSelectedOpenImageIndex();
    }

    private void panoramaMinVerticalPercent_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.PanoramaMinVerticalPercent = panoramaMinVerticalPercent.Value;
        openGLView.SetSelectedOpenImageIndex();
    }

    private void panoramaMinDimSize_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.PanoramaMinDimSize = (int)panoramaMinDimSize.Value;
        openGLView.SetSelectedOpenImageIndex();
    }

    private void panoramaMinHorizontalImageRatio_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.PanoramaMinHorizontalImageRatio = panoramaMinHorizontalImageRatio.Value;
        openGLView.SetSelectedOpenImageIndex();
    }

    private void panoramaMinVerticalImageRatio_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.PanoramaMinVerticalImageRatio = panoramaMinVerticalImageRatio.Value;
        openGLView.SetSelectedOpenImageIndex();
    }
    #endregion
    #region Freehand
    /// <summary>
    /// Key and mouse mapping is re-read so the panning change applies at once.
    /// </summary>
    private void useFreehandPanning_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.UseFreehandPanning = useFreehandPanning.Checked;
        keyMouseMap.ApplySettings();
    }

    private void toogleSelectRectPanSurf_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ToogleSelectRectPanSurf = toogleSelectRectPanSurf.Checked;
    }

    /// <summary>
    /// The space-key choice also changes the key mapping, so keyMouseMap re-reads its settings.
    /// </summary>
    private void spaceKeyIndex_SelectedIndexChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.SpaceKeyIndex = spaceKeyIndex.SelectedIndex;
        keyMouseMap.ApplySettings();
    }
    #endregion
    #region Directory
    /// <summary>
    /// Stores the flag and refreshes the enabled states.
    /// </summary>
    private void loadSubdirs_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.LoadSubdirs = loadSubdirs.Checked;
        UpdateMyGUI();
    }

    private void openParentDirectory_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.OpenParentDirectory = openParentDirectory.Checked;
    }
    #endregion
    #region Info
        /// <summary>
        /// The main form re-reads its settings so the EXIF info display follows the checkbox.
        /// </summary>
        private void showExifInfo_CheckedChanged(object sender, EventArgs e) {
            if (init) return;

            Properties.Settings.Default.ShowExifInfo = showExifInfo.Checked;
            mainForm.ApplySettings();
        }
    #endregion
    #region Thumbnails
    /// <summary>
    /// The thumbnail handlers cast the column counts to int and let the main form re-read its
    /// settings to relayout.
    /// </summary>
    private void numberThumbColsWindow_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.NumberThumbColsWindow = (int)numberThumbColsWindow.Value;
        mainForm.ApplySettings();
    }

    private void numberThumbColsFullscreen_ValueChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.NumberThumbColsFullscreen = (int)numberThumbColsFullscreen.Value;
        mainForm.ApplySettings();
    }

    private void thumbHeightListBox_SelectedIndexChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ThumbHeightIndex = thumbHeightListBox.SelectedIndex;
        mainForm.ApplySettings();
    }

    private void thumbAspectListBox_SelectedIndexChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ThumbAspectIndex = thumbAspectListBox.SelectedIndex;
        mainForm.ApplySettings();
    }
    #endregion
    #region ADVANCED
    /// <summary>
    /// The fit-in and fit-to stop flags are only stored; no collaborator is notified here.
    /// </summary>
    private void zoomStepsFitInStop_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ZoomStepsFitInStop = zoomStepsFitInStop.Checked;
    }

    private void zoomStepsFitToStop_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ZoomStepsFitToStop = zoomStepsFitToStop.Checked;
    }

    /// <summary>
    /// Stored, and the view re-reads its settings.
    /// </summary>
    private void reopenImageLastSetting_CheckedChanged(object sender, EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ReopenImageLastSetting = reopenImageLastSetting.Checked;
        openGLView.ApplySettings();
    }
    #endregion
    #region Multi display
    /// <summary>
    /// Maps the combo index back to a screen using the same layout that InitMultiDisplayBox builds.
    /// With several displays, index 0 is the all-displays entry and index k is AllScreens[k-1]; for
    /// example, index 2 stores AllScreens[1].DeviceName. With one display, or no selection, nothing
    /// is stored.
    /// </summary>
    private void fullScreenComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
        if (init) return;
        if (!EnableMultiDisplaySelect) return;

        if (Screen.AllScreens.Length > 1 && fullScreenComboBox.SelectedIndex >= 0) {
            if (fullScreenComboBox.SelectedIndex == 0) {
                Properties.Settings.Default.FullscreenDeviceName = FullscreenOnAllDisplays;
            } else {
                Screen screen = Screen.AllScreens[fullScreenComboBox.SelectedIndex - 1];
                Properties.Settings.Default.FullscreenDeviceName = screen.DeviceName;
            }
        }
    }

    /// <summary>
    /// Stored only while multi-display selection is enabled.
    /// </summary>
    private void useMultiDisplay_CheckedChanged(object sender, EventArgs e) {
        if (init) return;
        if (!EnableMultiDisplaySelect) return;

        Properties.Settings.Default.UseMultiDisplay = useMultiDisplay.Checked;
    }
    #endregion
    #region SMOOTH
    /// <summary>
    /// Stores the zoom step choice and lets the view re-read its settings.
    /// </summary>
    private void zoomStepsIndex_SelectedIndexChanged(object sender, System.EventArgs e) {
        if (init) return;

        Properties.Settings.Default.ZoomStepsIndex = zoomStepsIndex.SelectedIndex;
        openGLView.ApplySettings();
    }
    #endregion
    #endregion
}
}
