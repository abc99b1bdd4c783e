/*
 * Event handlers for the configuration form's tabs copy each control's current value into the
 * persisted Settings.Default. Some then notify another object (openGLView, keyMouseMap, mainForm)
 * or rerun the form's own UpdateMyGUI, so the change is used at once. Most handlers return early
 * while init is set, so control values assigned in code during that time are not written back.
 * Key, cursor-page and wheel bindings each use one shared action list per group. A selector picks
 * which key or modifier is being edited and loads its stored index into the shared list, and the
 * list's handler saves edits back to whichever slot the selector names.
 */
using ModernView;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

namespace ModernView
{
    public partial class ConfigForm : Form
    {
        /// <summary>
        /// Display text held in a public static field that is not readonly, so every ConfigForm
        /// shares the same string and any code can reassign it.
        /// </summary>
        public static string FullscreenOnAllDisplays = "Show fullscreen on all displays (rectangular setups only)";

        /// <summary>
        /// Seven ascending height values held statically, so all form instances read the same list,
        /// and any code that adds or removes entries changes it for every reader.
        /// </summary>
        public static List<int> thumbHeightList = new List<int>() { 48, 64, 80, 112, 160, 240, 360 };
        /// <summary>
        /// Seven ascending ratio values, the same count as thumbHeightList; 3.0 / 2.0 is a floating
        /// division and evaluates to 1.5, whereas the integer form 3 / 2 would give 1.
        /// </summary>
        public static List<double> thumbAspectList = new List<double>() { 1, 1.334, 3.0 / 2.0 , 1.778, 2, 2.4, 4 };

        #region User Interface
        #region Zoom tab

        /// <summary>
        /// The index is stored first and only then is ApplySettings called, so any read of
        /// Settings.Default inside that call sees the new value.
        /// </summary>
        private void instantZoomIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While init is true the handler exits before touching Settings, so changes made to
            // the control in code at that time leave the saved value as it was.
            if (init) return;

            ModernView.Properties.Settings.Default.InstantZoomIndex = instantZoomIndex.SelectedIndex;
            openGLView.ApplySettings();
        }
        /// <summary>
        /// Same store-then-ApplySettings order as instantZoomIndex; swapping the two lines would
        /// let openGLView apply the old index.
        /// </summary>
        private void zoom100FitToIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.Zoom100FitToIndex = zoom100FitToIndex.SelectedIndex;
            openGLView.ApplySettings();
        }
        /// <summary>
        /// A Scroll handler runs on every step while the slider is dragged, writing each
        /// intermediate value; nothing is reapplied here, so the new sensitivity is used wherever
        /// the setting is read next.
        /// </summary>
        private void panSurfingMouseSensivity_Scroll(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.PanSurfingMouseSensivity = panSurfingMouseSensivity.Value;
        }
        private void panoramaSurfingSpeed_ValueChanged(object sender, EventArgs e)
        {
            if (init) return;

            // The (int) cast drops any fractional part of the control's Value, for example 3.7 is
            // stored as 3. The narrower SetArrowScrollSpeed is called rather than ApplySettings.
            ModernView.Properties.Settings.Default.PanoramaSurfingSpeed = (int)panoramaSurfingSpeed.Value;
            openGLView.SetArrowScrollSpeed();
        }

        private void panoramaSurfingAutoPan_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.PanoramaSurfingAutoPan = panoramaSurfingAutoPan.Checked;
        }
        private void panoramaSurfingLoadDelay_ValueChanged(object sender, EventArgs e)
        {
            if (init) return;

            // Assigned without a cast, so the setting's type has to accept the control's Value
            // type directly.
            ModernView.Properties.Settings.Default.PanoramaSurfingLoadDelay = panoramaSurfingLoadDelay.Value;
        }
        private void doubleClickEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            // Stored only; no component is notified, so the flag takes effect where it is next
            // read.
            ModernView.Properties.Settings.Default.DoubleClickEnabled = doubleClickEnabled.Checked;
        }

        #endregion
        #region Buttons tab

        private void leftClickIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            // Each mouse button handler stores its action index and then calls
            // keyMouseMap.ApplySettings; middle, right and both side buttons repeat this exact
            // pair.
            ModernView.Properties.Settings.Default.LeftClickIndex = leftClickIndex.SelectedIndex;
            keyMouseMap.ApplySettings();
        }
        private void middleClickIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.MiddleClickIndex = middleClickIndex.SelectedIndex;
            keyMouseMap.ApplySettings();
        }
        private void rightClickIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.RightClickIndex = rightClickIndex.SelectedIndex;
            keyMouseMap.ApplySettings();
        }
        private void sideButton1Index_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.SideButton1Index = sideButton1Index.SelectedIndex;
            keyMouseMap.ApplySettings();
        }
        private void sideButton2Index_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.SideButton2Index = sideButton2Index.SelectedIndex;
            keyMouseMap.ApplySettings();
        }

        private void slideShowDefaultDelay_ValueChanged(object sender, EventArgs e)
        {
            if (init) return;

            // Slide-show delay values are stored only; no running slide show is told about the
            // change here.
            ModernView.Properties.Settings.Default.SlideShowDefaultDelay = slideShowDefaultDelay.Value;
        }
        private void slideShowPanoramaDelay_ValueChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.SlideShowPanoramaDelay = slideShowPanoramaDelay.Value;
        }

        private void slideShowTogglePanDirection_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.SlideShowTogglePanDirection = slideShowTogglePanDirection.Checked;
        }
        private void smoothZoomPerPixel_ValueChanged(object sender, EventArgs e)
        {
            if (init) return;

            // Stored only, with the same unconverted Value assignment as the delay settings above.
            ModernView.Properties.Settings.Default.SmoothZoomPerPixel = smoothZoomPerPixel.Value;
        }

        #endregion
        #region Other tab
        private void maxStatusStripLines_ValueChanged(object sender, EventArgs e)
        {
            if (init) return;

            // Cast to int like panoramaSurfingSpeed. The status text is then refreshed with
            // UpdateMessageInfoText(false, true), the same arguments every status-related handler
            // on these tabs passes.
            ModernView.Properties.Settings.Default.MaxStatusStripLines = (int)maxStatusStripLines.Value;
            mainForm.UpdateMessageInfoText(false, true);
        }
        private void maxStatusStripLinesFixed_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.MaxStatusStripLinesFixed = maxStatusStripLinesFixed.Checked;
            mainForm.UpdateMessageInfoText(false, true);
        }
        private void noUserComment_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.NoUserComment = noUserComment.Checked;
            // SetMessageInfoText runs before UpdateMessageInfoText. noArtist_CheckedChanged uses
            // the identical sequence, so keep the two handlers in step if either changes.
            mainForm.SetMessageInfoText();
            mainForm.UpdateMessageInfoText(false, true);
        }

        private void slideShowStartEntersFullscreen_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.SlideShowStartEntersFullscreen = slideShowStartEntersFullscreen.Checked;
        }

        private void deleteFileOptionIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            // Only the selected index is stored; no delete behavior is triggered from here.
            ModernView.Properties.Settings.Default.DeleteFileOptionIndex = deleteFileOptionIndex.SelectedIndex;
        }

        private void enterPanoramaSurfingAfterLoading_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.EnterPanoramaSurfingAfterLoading = enterPanoramaSurfingAfterLoading.Checked;
            // Unlike most handlers, this one reruns the form's own UpdateMyGUI after storing;
            // usePanoramaSpeedAfterLoading does the same.
            UpdateMyGUI();
        }
        private void usePanoramaSpeedAfterLoading_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.UsePanoramaSpeedAfterLoading = usePanoramaSpeedAfterLoading.Checked;
            UpdateMyGUI();
        }
        private void slideShowStopsAtListEnd_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.SlideShowStopsAtListEnd = slideShowStopsAtListEnd.Checked;
        }

        private void selectFirstFileAfterLoading_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.SelectFirstFileAfterLoading = selectFirstFileAfterLoading.Checked;
        }

        private void useEmbeddedColorProfile_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.UseEmbeddedColorProfile = useEmbeddedColorProfile.Checked;
        }
        #endregion
        #region Sorting tab

        /// <summary>
        /// Guarded by init like the other handlers. It calls ApplySortExifRotate(true); the
        /// sort-direction, folder-order, EXIF and thumbnail checkboxes on this tab only store their
        /// flags.
        /// </summary>
        private void acceptButton_Click(object sender, EventArgs e)
        {
            if (init) return;

            ApplySortExifRotate(true);
        }

        private void sortPropertyIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            // Changing the sort property also triggers mainForm.UpdateMetadataInfo, as does the
            // date display choice on the window tab.
            ModernView.Properties.Settings.Default.SortPropertyIndex = sortPropertyIndex.SelectedIndex;
            mainForm.UpdateMetadataInfo();
        }
        private void sortRevert_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            // This handler does not call ApplySortExifRotate; applying the stored flag is left to
            // acceptButton_Click.
            ModernView.Properties.Settings.Default.SortRevert = sortRevert.Checked;
        }
        private void sortDirsFirst_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.SortDirsFirst = sortDirsFirst.Checked;
        }

        private void rotateByExifOrientation_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.RotateByExifOrientation = rotateByExifOrientation.Checked;
        }

        private void noEmbeddedThumbnails_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.NoEmbeddedThumbnails = noEmbeddedThumbnails.Checked;
        }
        #endregion
        #region Window tab
        private void hideCursorInFullscreenIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.HideCursorInFullscreenIndex = hideCursorInFullscreenIndex.SelectedIndex;
            // After storing, openGLView.DoActions is invoked with Actions.None and
            // EnumZoomMode.Disable rather than through ApplySettings.
            openGLView.DoActions(Actions.None, EnumZoomMode.Disable);
        }

        private void ignoreDeleteKey_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.IgnoreDeleteKey = ignoreDeleteKey.Checked;
        }

        private void strictLockZoom_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.StrictLockZoom = strictLockZoom.Checked;
        }

        private void noArtist_CheckedChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.NoArtist = noArtist.Checked;
            // Same SetMessageInfoText then UpdateMessageInfoText sequence as
            // noUserComment_CheckedChanged.
            mainForm.SetMessageInfoText();
            mainForm.UpdateMessageInfoText(false, true);
        }

        private void metadataDateDisplayIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            ModernView.Properties.Settings.Default.MetadataDateDisplayIndex = metadataDateDisplayIndex.SelectedIndex;
            mainForm.UpdateMetadataInfo();
        }
        private void animationLength_Scroll(object sender, System.EventArgs e)
        {
            if (init) return;

            // Stored on each Scroll step like panSurfingMouseSensivity; no view is notified.
            ModernView.Properties.Settings.Default.AnimationLength = animationLength.Value;
        }
        #endregion
        #endregion

        #region Keys and mouse init
        /// <summary>
        /// There is no init guard here, so the selector's choice is always saved and fkeyIndex is
        /// reloaded from that key's slot, even during setup.
        /// </summary>
        private void fkeySelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // FKeySelect must be written before fkeyIndex.SelectedIndex is assigned. When the
            // assignment changes the index, fkeyIndex_SelectedIndexChanged runs nested and looks
            // up its slot through FKeySelect. For example, picking F3 (4) loads F3Index = 7, and
            // the nested handler stores 7 back into F3Index.
            Properties.Settings.Default.FKeySelect = fkeySelect.SelectedIndex;

            // Cases 0 to 23 are Enter, Tab, F1 to F12, then digits 1 to 9 and 0. This numbering
            // must match the selector's item order and the switch in
            // fkeyIndex_SelectedIndexChanged. An index outside 0 to 23, such as -1 when nothing is
            // selected, leaves fkeyIndex unchanged.
            switch (Properties.Settings.Default.FKeySelect)
            {
                case 0:         // enter key
                    // Each stored slot index must lie within fkeyIndex's item range; WinForms
                    // throws ArgumentOutOfRangeException for values below -1 or not below the item
                    // count.
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.EnterKeyIndex;
                    break;
                case 1:         // tab key
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.TabKeyIndex;
                    break;
                case 2:         // F1
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F1Index;
                    break;
                case 3:         // F2
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F2Index;
                    break;
                case 4:         // F3
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F3Index;
                    break;
                case 5:         // F4
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F4Index;
                    break;
                case 6:         // F5
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F5Index;
                    break;
                case 7:         // F6
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F6Index;
                    break;
                case 8:         // F7
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F7Index;
                    break;
                case 9:         // F8
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F8Index;
                    break;
                case 10:        // F9
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F9Index;
                    break;
                case 11:        // F10
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F10Index;
                    break;
                case 12:        // F11
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F11Index;
                    break;
                case 13:        // F12
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.F12Index;
                    break;
                case 14:        // 1
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.D1Index;
                    break;
                case 15:        // 2
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.D2Index;
                    break;
                case 16:        // 3
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.D3Index;
                    break;
                case 17:        // 4
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.D4Index;
                    break;
                case 18:        // 5
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.D5Index;
                    break;
                case 19:        // 6
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.D6Index;
                    break;
                case 20:        // 7
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.D7Index;
                    break;
                case 21:        // 8
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.D8Index;
                    break;
                case 22:        // 9
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.D9Index;
                    break;
                case 23:        // 0
                    fkeyIndex.SelectedIndex = Properties.Settings.Default.D0Index;
                    break;
            }
        }

        /// <summary>
        /// Saves the edited action into the slot chosen by FKeySelect, then rebuilds via
        /// keyMouseMap.FKeySettings. If FKeySelect is outside 0 to 23, nothing is stored but
        /// FKeySettings still runs.
        /// </summary>
        private void fkeyIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            // Case numbers mirror fkeySelect_SelectedIndexChanged; adding a key means adding a
            // case with the same number to both switches.
            switch (Properties.Settings.Default.FKeySelect)
            {
                case 0:         // enter key
                    Properties.Settings.Default.EnterKeyIndex = fkeyIndex.SelectedIndex;
                    break;
                case 1:         // tab key
                    Properties.Settings.Default.TabKeyIndex = fkeyIndex.SelectedIndex;
                    break;
                case 2:         // F1
                    Properties.Settings.Default.F1Index = fkeyIndex.SelectedIndex;
                    break;
                case 3:         // F2
                    Properties.Settings.Default.F2Index = fkeyIndex.SelectedIndex;
                    break;
                case 4:         // F3
                    Properties.Settings.Default.F3Index = fkeyIndex.SelectedIndex;
                    break;
                case 5:         // F4
                    Properties.Settings.Default.F4Index = fkeyIndex.SelectedIndex;
                    break;
                case 6:         // F5
                    Properties.Settings.Default.F5Index = fkeyIndex.SelectedIndex;
                    break;
                case 7:         // F6
                    Properties.Settings.Default.F6Index = fkeyIndex.SelectedIndex;
                    break;
                case 8:         // F7
                    Properties.Settings.Default.F7Index = fkeyIndex.SelectedIndex;
                    break;
                case 9:         // F8
                    Properties.Settings.Default.F8Index = fkeyIndex.SelectedIndex;
                    break;
                case 10:        // F9
                    Properties.Settings.Default.F9Index = fkeyIndex.SelectedIndex;
                    break;
                case 11:        // F10
                    Properties.Settings.Default.F10Index = fkeyIndex.SelectedIndex;
                    break;
                case 12:        // F11
                    Properties.Settings.Default.F11Index = fkeyIndex.SelectedIndex;
                    break;
                case 13:        // F12
                    Properties.Settings.Default.F12Index = fkeyIndex.SelectedIndex;
                    break;
                case 14:        // 1
                    Properties.Settings.Default.D1Index = fkeyIndex.SelectedIndex;
                    break;
                case 15:        // 2
                    Properties.Settings.Default.D2Index = fkeyIndex.SelectedIndex;
                    break;
                case 16:        // 3
                    Properties.Settings.Default.D3Index = fkeyIndex.SelectedIndex;
                    break;
                case 17:        // 4
                    Properties.Settings.Default.D4Index = fkeyIndex.SelectedIndex;
                    break;
                case 18:        // 5
                    Properties.Settings.Default.D5Index = fkeyIndex.SelectedIndex;
                    break;
                case 19:        // 6
                    Properties.Settings.Default.D6Index = fkeyIndex.SelectedIndex;
                    break;
                case 20:        // 7
                    Properties.Settings.Default.D7Index = fkeyIndex.SelectedIndex;
                    break;
                case 21:        // 8
                    Properties.Settings.Default.D8Index = fkeyIndex.SelectedIndex;
                    break;
                case 22:        // 9
                    Properties.Settings.Default.D9Index = fkeyIndex.SelectedIndex;
                    break;
                case 23:        // 0
                    Properties.Settings.Default.D0Index = fkeyIndex.SelectedIndex;
                    break;
            }

            // When init is off this also runs for the nested call triggered by fkeySelect if the
            // loaded index differs from the current one, so switching keys can rebuild the map
            // even though the stored value did not change.
            keyMouseMap.FKeySettings();
        }

        /// <summary>
        /// Same selector pattern for four key pairs. CursorPageKeySelect is saved before
        /// cursorPageKeyIndex is loaded, so the nested handler writes to the newly chosen pair.
        /// Cases 0 to 3 must match the switch in cursorPageKeyIndex_SelectedIndexChanged.
        /// </summary>
        private void cursorPageKeySelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.CursorPageKeySelect = cursorPageKeySelect.SelectedIndex;

            switch (Properties.Settings.Default.CursorPageKeySelect)
            {
                case 0:         // cursor left/right
                    cursorPageKeyIndex.SelectedIndex = Properties.Settings.Default.CursorLeftRightIndex;
                    break;
                case 1:         // cursor up/down
                    cursorPageKeyIndex.SelectedIndex = Properties.Settings.Default.CursorUpDownIndex;
                    break;
                case 2:         // home/end
                    cursorPageKeyIndex.SelectedIndex = Properties.Settings.Default.HomeEndKeyIndex;
                    break;
                case 3:         // page up/down
                    cursorPageKeyIndex.SelectedIndex = Properties.Settings.Default.PageUpDownIndex;
                    break;
            }
        }

        /// <summary>
        /// Stores into one of four pair slots and then calls CursorPageSettings; a selector value
        /// outside 0 to 3 stores nothing, and only the rebuild runs.
        /// </summary>
        private void cursorPageKeyIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            switch (Properties.Settings.Default.CursorPageKeySelect)
            {
                case 0:         // cursor left/right
                    Properties.Settings.Default.CursorLeftRightIndex = cursorPageKeyIndex.SelectedIndex;
                    break;
                case 1:         // cursor up/down
                    Properties.Settings.Default.CursorUpDownIndex = cursorPageKeyIndex.SelectedIndex;
                    break;
                case 2:         // home end
                    Properties.Settings.Default.HomeEndKeyIndex = cursorPageKeyIndex.SelectedIndex;
                    break;
                case 3:         // page up/down
                    Properties.Settings.Default.PageUpDownIndex = cursorPageKeyIndex.SelectedIndex;
                    break;
            }

            keyMouseMap.CursorPageSettings();
        }

        /// <summary>
        /// Wheel selector for plain, Ctrl and Shift wheel use, with the same save-then-load order.
        /// For example, switching from Ctrl (1) to Shift (2) saves WheelSelect = 2, then loads
        /// WheelShiftIndex into mouseWheelIndex.
        /// </summary>
        private void mouseWheelSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.WheelSelect = mouseWheelSelect.SelectedIndex;

            switch (Properties.Settings.Default.WheelSelect)
            {
                case 0:         // mouse wheel default
                    mouseWheelIndex.SelectedIndex = Properties.Settings.Default.WheelDefaultIndex;
                    break;
                case 1:         // mouse wheel + ctrl
                    mouseWheelIndex.SelectedIndex = Properties.Settings.Default.WheelCtrlIndex;
                    break;
                case 2:         // mouse wheel + shift
                    mouseWheelIndex.SelectedIndex = Properties.Settings.Default.WheelShiftIndex;
                    break;
            }
        }

        /// <summary>
        /// Writes to WheelDefaultIndex, WheelCtrlIndex or WheelShiftIndex according to WheelSelect;
        /// values other than 0 to 2 store nothing.
        /// </summary>
        private void mouseWheelIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (init) return;

            switch (Properties.Settings.Default.WheelSelect)
            {
                case 0:         // mouse wheel default
                    Properties.Settings.Default.WheelDefaultIndex = mouseWheelIndex.SelectedIndex;
                    break;
                case 1:         // mouse wheel + ctrl
                    Properties.Settings.Default.WheelCtrlIndex = mouseWheelIndex.SelectedIndex;
                    break;
                case 2:         // mouse wheel + shift
                    Properties.Settings.Default.WheelShiftIndex = mouseWheelIndex.SelectedIndex;
                    break;
            }

            // Rebuilds the wheel mapping after every non-init change, including nested calls from
            // mouseWheelSelect that only reload an existing value.
            keyMouseMap.WheelSettings();
        }

        #endregion
    }
}
