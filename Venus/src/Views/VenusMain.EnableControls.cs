/*
 * Switches the main form's menu items, toolbar buttons, track bar and drop acceptance between
 * fixed enabled and disabled layouts. The layout is chosen by a screen status and by whether the
 * current project is empty. MenuCallEnableEvent records the status in screenMode, then applies one
 * table from one of two switches: three statuses for an empty project and five for a loaded one.
 * Any other pairing changes only screenMode. A few entries read _HaspInfo.IsHaspKey,
 * PlayCtrl.State or OverwriteGraphDialog.Instance.IsActive at call time, so the controls follow
 * those values only as of the last call. Two radio-button handlers pair ListDisplayGroup's
 * visibility with a right-pane type passed to templateRightPainShow.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;

using Venus.Controllers;
using Venus.Views;
using VenusCommon;

namespace Venus.Views
{
    /// <summary>
    /// Winform  メインフォーム用クラスです。
    /// </summary>
    public partial class VenusMain : Form
    {

        #region -- EnableControl --

        /// <summary>
        /// 各コントロールの活性(Enable)／非活性(Disable)の制御を行います
        /// </summary>
        private void MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE ListType)
        {


            // The status is stored before the project check and before any switch. screenMode
            // therefore takes the new value even when no case below matches, for example Diagnosis
            // with an empty project, which leaves every control as it was.
            screenMode = ListType;

            // IsEmpty is read once, here, and decides which of the two tables applies. A caller
            // that loads or closes a project has to call this method again afterwards; otherwise
            // the controls stay on the table chosen for the earlier project state.
            if (VenusCommon.Core.Instance.Project.IsEmpty)
            {
                // With an empty project only Start, CalibrationSetting and GraphMonitor have
                // cases. There is no default, so Diagnosis, FileReadException or any other value
                // reaches the end of the method without touching a control.
                switch (ListType)
                {
                    // This is Start with nothing loaded. File and product opening, the wizard,
                    // template loading, calculation settings, colour bar, display format,
                    // marker-name editing, window and graph capture and Help stay usable.
                    // Calibration, analysis and axis settings, project saving and closing, the
                    // display panel toggles, playback and the track bar are switched off.
                    case CommonConst.SCREEN_STATUS_TYPE.Start:
                        // toolBtnUserMarker is clicked only while menuAddUserMarker shows a check
                        // mark. Without the check, the case goes straight on to the graph-list
                        // button.
                        if (this.menuAddUserMarker.Checked)
                        {
                            this.toolBtnUserMarker.PerformClick();
                        }
                        // The graph-list panel button is clicked on every empty-project Start,
                        // whatever its state. This click and the marker click come before the
                        // assignments further down that disable both buttons and set this one to
                        // Unchecked. They must stay first in the case, or they would be sent to
                        // items the case has already disabled.
                        this.toolBtnDisplayGraphListPanel.PerformClick();
                        // Drops onto the form are accepted only for Start, in both the empty and
                        // loaded tables. Every other handled status sets AllowDrop to false.
                        this.AllowDrop = true;
                        menuProductOpen.Enabled = true;
                        menuFile.Enabled = true;
                        menuFileOpen.Enabled = true;
                        menuFileClose.Enabled = false;
                        // Project opening is the only item in this table that depends on
                        // _HaspInfo.IsHaspKey. With the flag false it is disabled even though file
                        // and product opening stay on. Project save, save-as and close are off
                        // regardless.
                        menuProjectOpen.Enabled = _HaspInfo.IsHaspKey;
                        menuProjectSave.Enabled = false;
                        menuProjectSaveAs.Enabled = false;
                        menuProjectClose.Enabled = false;
                        menuWizStart.Enabled = true;
                        menuClose.Enabled = true;
                        menuSetting.Enabled = true;
                        // Calibration, analysis and axis settings are disabled here, while
                        // menuSetting, template settings, template loading and calculation
                        // settings remain enabled. The loaded Start table turns these three on.
                        menuCalibrationSettings.Enabled = false;
                        menuAnalysisSettings.Enabled = false;
                        menuAxisSetting.Enabled = false;
                        menuTemplateSettings.Enabled = true;
                        menuTemplateLoad.Enabled = true;
                        // Template saving is off while template loading is on, and the toolbar
                        // template pair further down follows the same split.
                        menuTemplateSave.Enabled = false;
                        menuCalculationSettings.Enabled = true;
                        menuOption.Enabled = true;
                        menuDisp.Enabled = true;
                        // The whole display-panel, control-size and control-visibility group is
                        // disabled, while menuDisp, the colour bar and display format stay
                        // enabled. The loaded Start table enables the entire group.
                        menuDisplaySettingPanel.Enabled = false;
                        menuDisplayGraphListPanel.Enabled = false;
                        menuDispFileInfo.Enabled = false;
                        menuControlSize.Enabled = false;
                        menuControlSizeLarge.Enabled = false;
                        menuControlSizeMiddle.Enabled = false;
                        menuControlSizeSmall.Enabled = false;
                        menuControlVisible.Enabled = false;
                        menuControlVisibleToolBer.Enabled = false;
                        menuControlVisibleGraphSetting.Enabled = false;
                        menuControlVisibleCalcResults.Enabled = false;
                        menuColorbar.Enabled = true;
                        menuDisplayFormat.Enabled = true;
                        menuEdit.Enabled = true;
                        menuDuplicateGraph.Enabled = false;
                        menuOverlayPlot.Enabled = false;
                        // menuUserMarker and marker-name editing stay enabled while adding a
                        // marker is disabled. The toolbar marker button and add-marker drop-down
                        // are both disabled further down.
                        menuUserMarker.Enabled = true;
                        menuAddUserMarker.Enabled = false;
                        menuEditUserMarkerNames.Enabled = true;
                        menuSaveDataInAnalysisRangeAs.Enabled = false;
                        menuCaptureWindowAsBitmap.Enabled = true;
                        menuCaptureGraphAsBitmap.Enabled = true;
                        menuCopyCalculatedValuesAsFormattedText.Enabled = false;
                        // menuSoundReproducing stays enabled while playback, pause, stop and the
                        // three volume items are all off, regardless of PlayCtrl.State. Only the
                        // loaded Start and Diagnosis tables read that state.
                        menuSoundReproducing.Enabled = true;
                        menuPlayback.Enabled = false;
                        menuPause.Enabled = false;
                        menuStop.Enabled = false;
                        menuVolume.Enabled = false;
                        menuVolumeUp.Enabled = false;
                        menuVolumeDown.Enabled = false;
                        menuHelp.Enabled = true;
                        menuHelpVersion.Enabled = true;
                        menuHelpDispHtml.Enabled = true;
                        // menuExchangeLeftPanel is assigned only in the two Start cases: off here,
                        // on in the loaded one. Every other status leaves it at its previous
                        // value.
                        menuExchangeLeftPanel.Enabled = false;
                        // Each panel button is both disabled and forced to Unchecked. Every case
                        // repeats this pair except loaded Start, which enables the buttons but
                        // leaves their check state as it was.
                        toolBtnDisplaySettingPanel.Enabled = false;
                        toolBtnDisplaySettingPanel.CheckState = CheckState.Unchecked;
                        toolBtnDisplayGraphListPanel.Enabled = false;
                        toolBtnDisplayGraphListPanel.CheckState = CheckState.Unchecked;
                        // The toolbar mirrors the menu: opening a file, starting the wizard and
                        // loading a template are the only three toolbar buttons enabled in this
                        // case.
                        toolBtnOpenFile.Enabled = true;
                        toolBtnAnalysisSettings.Enabled = false;
                        toolBtnCalibrationSettings.Enabled = false;
                        toolBtnAxisSetting.Enabled = false;
                        toolBtnSaveFile.Enabled = false;
                        toolBtnSaveProjectAs.Enabled = false;
                        toolBtnStartWizard.Enabled = true;
                        toolBtnTemplateLoad.Enabled = true;
                        toolBtnTemplateSave.Enabled = false;
                        toolBtnOverlayPlot.Enabled = false;
                        toolBtnUserMarker.Enabled = false;
                        toolDropDownAddUserMarker.Enabled = false;
                        toolBtnPlayback.Enabled = false;
                        toolBtnPause.Enabled = false;
                        toolBtnStop.Enabled = false;
                        // The track bar is enabled only by the loaded Start and Diagnosis tables;
                        // every other handled case, this one included, disables it.
                        this.tracBar.Enabled = false;
                        break;

                    // CalibrationSetting disables every control this method manages, including
                    // drop acceptance and all three Help items; only menuExchangeLeftPanel is left
                    // untouched. The loaded-project table repeats the identical assignments, so a
                    // change made here needs the same change there to keep the two alike.
                    case CommonConst.SCREEN_STATUS_TYPE.CalibrationSetting:
                        this.AllowDrop = false;
                        menuProductOpen.Enabled = false;
                        menuFile.Enabled = false;
                        menuFileOpen.Enabled = false;
                        menuFileClose.Enabled = false;
                        menuProjectOpen.Enabled = false;
                        menuProjectSave.Enabled = false;
                        menuProjectSaveAs.Enabled = false;
                        menuProjectClose.Enabled = false;
                        menuWizStart.Enabled = false;
                        menuClose.Enabled = false;
                        menuSetting.Enabled = false;
                        menuCalibrationSettings.Enabled = false;
                        menuAnalysisSettings.Enabled = false;
                        menuAxisSetting.Enabled = false;
                        menuTemplateSettings.Enabled = false;
                        menuTemplateLoad.Enabled = false;
                        menuTemplateSave.Enabled = false;
                        menuCalculationSettings.Enabled = false;
                        menuOption.Enabled = false;
                        menuDisp.Enabled = false;
                        menuDisplaySettingPanel.Enabled = false;
                        menuDisplayGraphListPanel.Enabled = false;
                        menuDispFileInfo.Enabled = false;
                        menuControlSize.Enabled = false;
                        menuControlSizeLarge.Enabled = false;
                        menuControlSizeMiddle.Enabled = false;
                        menuControlSizeSmall.Enabled = false;
                        menuControlVisible.Enabled = false;
                        menuControlVisibleToolBer.Enabled = false;
                        menuControlVisibleGraphSetting.Enabled = false;
                        menuControlVisibleCalcResults.Enabled = false;
                        menuColorbar.Enabled = false;
                        menuDisplayFormat.Enabled = false;
                        menuEdit.Enabled = false;
                        menuDuplicateGraph.Enabled = false;
                        menuOverlayPlot.Enabled = false;
                        menuUserMarker.Enabled = false;
                        menuAddUserMarker.Enabled = false;
                        menuEditUserMarkerNames.Enabled = false;
                        menuSaveDataInAnalysisRangeAs.Enabled = false;
                        menuCaptureWindowAsBitmap.Enabled = false;
                        menuCaptureGraphAsBitmap.Enabled = false;
                        menuCopyCalculatedValuesAsFormattedText.Enabled = false;
                        menuSoundReproducing.Enabled = false;
                        menuPlayback.Enabled = false;
                        menuPause.Enabled = false;
                        menuStop.Enabled = false;
                        menuVolume.Enabled = false;
                        menuVolumeUp.Enabled = false;
                        menuVolumeDown.Enabled = false;
                        // This is the only status in which the Help menu and its two entries are
                        // disabled. GraphMonitor and all loaded-project statuses keep them on.
                        menuHelp.Enabled = false;
                        menuHelpVersion.Enabled = false;
                        menuHelpDispHtml.Enabled = false;
                        // Unchecking alongside disabling means the panel buttons show no check
                        // while this status is active, whatever state they had before.
                        toolBtnDisplaySettingPanel.Enabled = false;
                        toolBtnDisplaySettingPanel.CheckState = CheckState.Unchecked;
                        toolBtnDisplayGraphListPanel.Enabled = false;
                        toolBtnDisplayGraphListPanel.CheckState = CheckState.Unchecked;
                        toolBtnOpenFile.Enabled = false;
                        toolBtnAnalysisSettings.Enabled = false;
                        toolBtnCalibrationSettings.Enabled = false;
                        toolBtnAxisSetting.Enabled = false;
                        toolBtnSaveProjectAs.Enabled = false;
                        toolBtnSaveFile.Enabled = false;
                        toolBtnStartWizard.Enabled = false;
                        toolBtnTemplateLoad.Enabled = false;
                        toolBtnTemplateSave.Enabled = false;
                        this.toolBtnOverlayPlot.Enabled = false;
                        this.toolBtnUserMarker.Enabled = false;
                        this.toolDropDownAddUserMarker.Enabled = false;
                        toolBtnPlayback.Enabled = false;
                        toolBtnPause.Enabled = false;
                        toolBtnStop.Enabled = false;
                        this.tracBar.Enabled = false;
                        break;

                    // GraphMonitor matches CalibrationSetting control for control, except that the
                    // three Help items stay enabled. The loaded-project table repeats these
                    // assignments unchanged.
                    case CommonConst.SCREEN_STATUS_TYPE.GraphMonitor:
                        this.AllowDrop = false;
                        menuProductOpen.Enabled = false;
                        menuFile.Enabled = false;
                        menuFileOpen.Enabled = false;
                        menuFileClose.Enabled = false;
                        menuProjectOpen.Enabled = false;
                        menuProjectSave.Enabled = false;
                        menuProjectSaveAs.Enabled = false;
                        menuProjectClose.Enabled = false;
                        menuWizStart.Enabled = false;
                        menuClose.Enabled = false;
                        menuSetting.Enabled = false;
                        menuCalibrationSettings.Enabled = false;
                        menuAnalysisSettings.Enabled = false;
                        menuAxisSetting.Enabled = false;
                        menuTemplateSettings.Enabled = false;
                        menuTemplateLoad.Enabled = false;
                        menuTemplateSave.Enabled = false;
                        menuCalculationSettings.Enabled = false;
                        menuOption.Enabled = false;
                        menuDisp.Enabled = false;
                        menuDisplaySettingPanel.Enabled = false;
                        menuDisplayGraphListPanel.Enabled = false;
                        menuDispFileInfo.Enabled = false;
                        menuControlSize.Enabled = false;
                        menuControlSizeLarge.Enabled = false;
                        menuControlSizeMiddle.Enabled = false;
                        menuControlSizeSmall.Enabled = false;
                        menuControlVisible.Enabled = false;
                        menuControlVisibleToolBer.Enabled = false;
                        menuControlVisibleGraphSetting.Enabled = false;
                        menuControlVisibleCalcResults.Enabled = false;
                        menuColorbar.Enabled = false;
                        menuDisplayFormat.Enabled = false;
                        menuEdit.Enabled = false;
                        menuDuplicateGraph.Enabled = false;
                        menuOverlayPlot.Enabled = false;
                        menuUserMarker.Enabled = false;
                        menuAddUserMarker.Enabled = false;
                        menuEditUserMarkerNames.Enabled = false;
                        menuSaveDataInAnalysisRangeAs.Enabled = false;
                        menuCaptureWindowAsBitmap.Enabled = false;
                        menuCaptureGraphAsBitmap.Enabled = false;
                        menuCopyCalculatedValuesAsFormattedText.Enabled = false;
                        menuSoundReproducing.Enabled = false;
                        menuPlayback.Enabled = false;
                        menuPause.Enabled = false;
                        menuStop.Enabled = false;
                        menuVolume.Enabled = false;
                        menuVolumeUp.Enabled = false;
                        menuVolumeDown.Enabled = false;
                        // Help, version and HTML help are the only items left enabled in this
                        // status.
                        menuHelp.Enabled = true;
                        menuHelpVersion.Enabled = true;
                        menuHelpDispHtml.Enabled = true;
                        toolBtnDisplaySettingPanel.Enabled = false;
                        toolBtnDisplaySettingPanel.CheckState = CheckState.Unchecked;
                        toolBtnDisplayGraphListPanel.Enabled = false;
                        toolBtnDisplayGraphListPanel.CheckState = CheckState.Unchecked;
                        toolBtnOpenFile.Enabled = false;
                        toolBtnAnalysisSettings.Enabled = false;
                        toolBtnCalibrationSettings.Enabled = false;
                        toolBtnAxisSetting.Enabled = false;
                        toolBtnSaveProjectAs.Enabled = false;
                        toolBtnSaveFile.Enabled = false;
                        toolBtnStartWizard.Enabled = false;
                        toolBtnTemplateLoad.Enabled = false;
                        toolBtnTemplateSave.Enabled = false;
                        this.toolBtnOverlayPlot.Enabled = false;
                        this.toolBtnUserMarker.Enabled = false;
                        this.toolDropDownAddUserMarker.Enabled = false;
                        toolBtnPlayback.Enabled = false;
                        toolBtnPause.Enabled = false;
                        toolBtnStop.Enabled = false;
                        this.tracBar.Enabled = false;
                        break;

                }
            }
            else
            {
                // With a project loaded, five statuses have cases. Any other value falls past the
                // switch with no control changed.
                switch (ListType)
                {
                    // Start with a project loaded enables nearly everything. The exceptions are
                    // entries that depend on _HaspInfo.IsHaspKey, the overlay-plot dialog and the
                    // playback state, plus the panel buttons, whose check state is kept.
                    case CommonConst.SCREEN_STATUS_TYPE.Start:
                        this.AllowDrop = true;
                        menuProductOpen.Enabled = true;
                        menuFile.Enabled = true;
                        menuFileOpen.Enabled = true;
                        menuFileClose.Enabled = true;
                        // Six menu entries here follow _HaspInfo.IsHaspKey: project open, project
                        // save, template load, add marker, volume up and volume down. With the
                        // flag false all six are disabled, while neighbours such as save-as and
                        // template save stay enabled.
                        menuProjectOpen.Enabled = _HaspInfo.IsHaspKey;
                        menuProjectSave.Enabled = _HaspInfo.IsHaspKey;
                        // Save-as, close and both toolbar save buttons are enabled
                        // unconditionally, so the plain project save menu item is the only save
                        // control that depends on the flag.
                        menuProjectSaveAs.Enabled = true;
                        menuProjectClose.Enabled = true;
                        menuWizStart.Enabled = true;
                        menuClose.Enabled = true;
                        menuSetting.Enabled = true;
                        menuCalibrationSettings.Enabled = true;
                        menuAnalysisSettings.Enabled = true;
                        menuAxisSetting.Enabled = true;
                        menuTemplateSettings.Enabled = true;
                        // The template-load menu item is gated by the flag in this table but
                        // enabled unconditionally in the empty-project Start table.
                        // toolBtnTemplateLoad is enabled in both, regardless of the flag.
                        menuTemplateLoad.Enabled = _HaspInfo.IsHaspKey;
                        menuTemplateSave.Enabled = true;
                        menuCalculationSettings.Enabled = true;
                        menuOption.Enabled = true;
                        menuDisp.Enabled = true;
                        menuDisplaySettingPanel.Enabled = true;
                        menuDisplayGraphListPanel.Enabled = true;
                        menuDispFileInfo.Enabled = true;
                        menuControlSize.Enabled = true;
                        menuControlSizeLarge.Enabled = true;
                        menuControlSizeMiddle.Enabled = true;
                        menuControlSizeSmall.Enabled = true;
                        menuControlVisible.Enabled = true;
                        menuControlVisibleToolBer.Enabled = true;
                        menuControlVisibleGraphSetting.Enabled = true;
                        menuControlVisibleCalcResults.Enabled = true;
                        menuColorbar.Enabled = true;
                        menuDisplayFormat.Enabled = true;
                        menuEdit.Enabled = true;
                        menuDuplicateGraph.Enabled = true;
                        // The overlay-plot menu item is disabled while
                        // OverwriteGraphDialog.Instance reports IsActive and enabled otherwise;
                        // toolBtnOverlayPlot further down is enabled without that check. The value
                        // is read only when this method runs, so opening or closing that dialog
                        // alone does not update the item.
                        menuOverlayPlot.Enabled = !OverwriteGraphDialog.Instance.IsActive;
                        menuUserMarker.Enabled = true;
                        // Adding a marker from the menu follows the flag, while
                        // toolDropDownAddUserMarker further down is enabled either way.
                        menuAddUserMarker.Enabled = _HaspInfo.IsHaspKey;
                        menuEditUserMarkerNames.Enabled = true;
                        menuSaveDataInAnalysisRangeAs.Enabled = true;
                        menuCaptureWindowAsBitmap.Enabled = true;
                        menuCaptureGraphAsBitmap.Enabled = true;
                        menuCopyCalculatedValuesAsFormattedText.Enabled = true;
                        menuSoundReproducing.Enabled = true;
                        // Playback, pause and stop are derived from PlayCtrl.State. State Play
                        // gives playback off, pause on and stop on; State None gives playback on,
                        // pause off and stop off. Any other state gives playback on, pause off and
                        // stop on. The toolbar trio further down uses the same three expressions
                        // and should stay in step.
                        menuPlayback.Enabled = PlayCtrl.State != PlayState.Play;
                        menuPause.Enabled = PlayCtrl.State == PlayState.Play;
                        menuStop.Enabled = PlayCtrl.State != PlayState.None;
                        // The volume item is enabled unconditionally while up and down follow the
                        // flag. With the flag false, only the volume item itself is enabled.
                        menuVolume.Enabled = true;
                        menuVolumeUp.Enabled = _HaspInfo.IsHaspKey;
                        menuVolumeDown.Enabled = _HaspInfo.IsHaspKey;
                        menuHelp.Enabled = true;
                        menuHelpVersion.Enabled = true;
                        menuHelpDispHtml.Enabled = true;
                        // Once set here, this item stays enabled through later CalibrationSetting,
                        // GraphMonitor, Diagnosis or FileReadException calls, which never assign
                        // it, until an empty-project Start turns it off.
                        menuExchangeLeftPanel.Enabled = true;
                        // Both panel buttons are enabled without setting CheckState, so each keeps
                        // the check left by the last call. That check is Unchecked if the last
                        // call handled any other status.
                        toolBtnDisplaySettingPanel.Enabled = true;
                        toolBtnDisplayGraphListPanel.Enabled = true;
                        toolBtnOpenFile.Enabled = true;
                        toolBtnAnalysisSettings.Enabled = true;
                        toolBtnCalibrationSettings.Enabled = true;
                        toolBtnAxisSetting.Enabled = true;
                        toolBtnSaveProjectAs.Enabled = true;
                        toolBtnSaveFile.Enabled = true;
                        toolBtnStartWizard.Enabled = true;
                        toolBtnTemplateLoad.Enabled = true;
                        toolBtnTemplateSave.Enabled = true;
                        this.toolBtnOverlayPlot.Enabled = true;
                        this.toolBtnUserMarker.Enabled = true;
                        this.toolDropDownAddUserMarker.Enabled = true;
                        // Same derivation as the menu trio above. For example, while the state is
                        // Play the toolbar shows playback disabled and pause and stop enabled.
                        toolBtnPlayback.Enabled = PlayCtrl.State != PlayState.Play;
                        toolBtnPause.Enabled = PlayCtrl.State == PlayState.Play;
                        toolBtnStop.Enabled = PlayCtrl.State != PlayState.None;
                        // Besides this case, only Diagnosis enables the track bar.
                        this.tracBar.Enabled = true;
                        break;

                    // Identical to the empty-project CalibrationSetting case: every managed
                    // control except menuExchangeLeftPanel is disabled, Help included, and drops
                    // are refused.
                    case CommonConst.SCREEN_STATUS_TYPE.CalibrationSetting:
                        this.AllowDrop = false;
                        menuProductOpen.Enabled = false;
                        menuFile.Enabled = false;
                        menuFileOpen.Enabled = false;
                        menuFileClose.Enabled = false;
                        menuProjectOpen.Enabled = false;
                        menuProjectSave.Enabled = false;
                        menuProjectSaveAs.Enabled = false;
                        menuProjectClose.Enabled = false;
                        menuWizStart.Enabled = false;
                        menuClose.Enabled = false;
                        menuSetting.Enabled = false;
                        menuCalibrationSettings.Enabled = false;
                        menuAnalysisSettings.Enabled = false;
                        menuAxisSetting.Enabled = false;
                        menuTemplateSettings.Enabled = false;
                        menuTemplateLoad.Enabled = false;
                        menuTemplateSave.Enabled = false;
                        menuCalculationSettings.Enabled = false;
                        menuOption.Enabled = false;
                        menuDisp.Enabled = false;
                        menuDisplaySettingPanel.Enabled = false;
                        menuDisplayGraphListPanel.Enabled = false;
                        menuDispFileInfo.Enabled = false;
                        menuControlSize.Enabled = false;
                        menuControlSizeLarge.Enabled = false;
                        menuControlSizeMiddle.Enabled = false;
                        menuControlSizeSmall.Enabled = false;
                        menuControlVisible.Enabled = false;
                        menuControlVisibleToolBer.Enabled = false;
                        menuControlVisibleGraphSetting.Enabled = false;
                        menuControlVisibleCalcResults.Enabled = false;
                        menuColorbar.Enabled = false;
                        menuDisplayFormat.Enabled = false;
                        menuEdit.Enabled = false;
                        menuDuplicateGraph.Enabled = false;
                        menuOverlayPlot.Enabled = false;
                        menuUserMarker.Enabled = false;
                        menuAddUserMarker.Enabled = false;
                        menuEditUserMarkerNames.Enabled = false;
                        menuSaveDataInAnalysisRangeAs.Enabled = false;
                        menuCaptureWindowAsBitmap.Enabled = false;
                        menuCaptureGraphAsBitmap.Enabled = false;
                        menuCopyCalculatedValuesAsFormattedText.Enabled = false;
                        menuSoundReproducing.Enabled = false;
                        menuPlayback.Enabled = false;
                        menuPause.Enabled = false;
                        menuStop.Enabled = false;
                        menuVolume.Enabled = false;
                        menuVolumeUp.Enabled = false;
                        menuVolumeDown.Enabled = false;
                        menuHelp.Enabled = false;
                        menuHelpVersion.Enabled = false;
                        menuHelpDispHtml.Enabled = false;
                        toolBtnDisplaySettingPanel.Enabled = false;
                        toolBtnDisplaySettingPanel.CheckState = CheckState.Unchecked;
                        toolBtnDisplayGraphListPanel.Enabled = false;
                        toolBtnDisplayGraphListPanel.CheckState = CheckState.Unchecked;
                        toolBtnOpenFile.Enabled = false;
                        toolBtnAnalysisSettings.Enabled = false;
                        toolBtnCalibrationSettings.Enabled = false;
                        toolBtnAxisSetting.Enabled = false;
                        toolBtnSaveProjectAs.Enabled = false;
                        toolBtnSaveFile.Enabled = false;
                        toolBtnStartWizard.Enabled = false;
                        toolBtnTemplateLoad.Enabled = false;
                        toolBtnTemplateSave.Enabled = false;
                        this.toolBtnOverlayPlot.Enabled = false;
                        this.toolBtnUserMarker.Enabled = false;
                        this.toolDropDownAddUserMarker.Enabled = false;
                        toolBtnPlayback.Enabled = false;
                        toolBtnPause.Enabled = false;
                        toolBtnStop.Enabled = false;
                        this.tracBar.Enabled = false;
                        break;

                    // Identical to the empty-project GraphMonitor case: everything is disabled
                    // except the three Help items, and drops are refused.
                    case CommonConst.SCREEN_STATUS_TYPE.GraphMonitor:
                        this.AllowDrop = false;
                        menuProductOpen.Enabled = false;
                        menuFile.Enabled = false;
                        menuFileOpen.Enabled = false;
                        menuFileClose.Enabled = false;
                        menuProjectOpen.Enabled = false;
                        menuProjectSave.Enabled = false;
                        menuProjectSaveAs.Enabled = false;
                        menuProjectClose.Enabled = false;
                        menuWizStart.Enabled = false;
                        menuClose.Enabled = false;
                        menuSetting.Enabled = false;
                        menuCalibrationSettings.Enabled = false;
                        menuAnalysisSettings.Enabled = false;
                        menuAxisSetting.Enabled = false;
                        menuTemplateSettings.Enabled = false;
                        menuTemplateLoad.Enabled = false;
                        menuTemplateSave.Enabled = false;
                        menuCalculationSettings.Enabled = false;
                        menuOption.Enabled = false;
                        menuDisp.Enabled = false;
                        menuDisplaySettingPanel.Enabled = false;
                        menuDisplayGraphListPanel.Enabled = false;
                        menuDispFileInfo.Enabled = false;
                        menuControlSize.Enabled = false;
                        menuControlSizeLarge.Enabled = false;
                        menuControlSizeMiddle.Enabled = false;
                        menuControlSizeSmall.Enabled = false;
                        menuControlVisible.Enabled = false;
                        menuControlVisibleToolBer.Enabled = false;
                        menuControlVisibleGraphSetting.Enabled = false;
                        menuControlVisibleCalcResults.Enabled = false;
                        menuColorbar.Enabled = false;
                        menuDisplayFormat.Enabled = false;
                        menuEdit.Enabled = false;
                        menuDuplicateGraph.Enabled = false;
                        menuOverlayPlot.Enabled = false;
                        menuUserMarker.Enabled = false;
                        menuAddUserMarker.Enabled = false;
                        menuEditUserMarkerNames.Enabled = false;
                        menuSaveDataInAnalysisRangeAs.Enabled = false;
                        menuCaptureWindowAsBitmap.Enabled = false;
                        menuCaptureGraphAsBitmap.Enabled = false;
                        menuCopyCalculatedValuesAsFormattedText.Enabled = false;
                        menuSoundReproducing.Enabled = false;
                        menuPlayback.Enabled = false;
                        menuPause.Enabled = false;
                        menuStop.Enabled = false;
                        menuVolume.Enabled = false;
                        menuVolumeUp.Enabled = false;
                        menuVolumeDown.Enabled = false;
                        menuHelp.Enabled = true;
                        menuHelpVersion.Enabled = true;
                        menuHelpDispHtml.Enabled = true;
                        toolBtnDisplaySettingPanel.Enabled = false;
                        toolBtnDisplaySettingPanel.CheckState = CheckState.Unchecked;
                        toolBtnDisplayGraphListPanel.Enabled = false;
                        toolBtnDisplayGraphListPanel.CheckState = CheckState.Unchecked;
                        toolBtnOpenFile.Enabled = false;
                        toolBtnAnalysisSettings.Enabled = false;
                        toolBtnCalibrationSettings.Enabled = false;
                        toolBtnAxisSetting.Enabled = false;
                        toolBtnSaveProjectAs.Enabled = false;
                        toolBtnSaveFile.Enabled = false;
                        toolBtnStartWizard.Enabled = false;
                        toolBtnTemplateLoad.Enabled = false;
                        toolBtnTemplateSave.Enabled = false;
                        this.toolBtnOverlayPlot.Enabled = false;
                        this.toolBtnUserMarker.Enabled = false;
                        this.toolDropDownAddUserMarker.Enabled = false;
                        toolBtnPlayback.Enabled = false;
                        toolBtnPause.Enabled = false;
                        toolBtnStop.Enabled = false;
                        this.tracBar.Enabled = false;
                        break;

                    // Diagnosis exists only in the loaded-project table. It keeps marker adding,
                    // window and graph capture, sound playback with volume, the track bar and Help
                    // usable. File, project, settings, template and display items are disabled.
                    case CommonConst.SCREEN_STATUS_TYPE.Diagnosis:
                        this.AllowDrop = false;
                        menuProductOpen.Enabled = false;
                        menuFile.Enabled = false;
                        menuFileOpen.Enabled = false;
                        menuFileClose.Enabled = false;
                        menuProjectOpen.Enabled = false;
                        menuProjectSave.Enabled = false;
                        menuProjectSaveAs.Enabled = false;
                        menuProjectClose.Enabled = false;
                        menuWizStart.Enabled = false;
                        menuClose.Enabled = false;
                        menuSetting.Enabled = false;
                        menuCalibrationSettings.Enabled = false;
                        menuAnalysisSettings.Enabled = false;
                        menuAxisSetting.Enabled = false;
                        menuTemplateSettings.Enabled = false;
                        menuTemplateLoad.Enabled = false;
                        menuTemplateSave.Enabled = false;
                        menuCalculationSettings.Enabled = false;
                        menuOption.Enabled = false;
                        menuDisp.Enabled = false;
                        menuDisplaySettingPanel.Enabled = false;
                        menuDisplayGraphListPanel.Enabled = false;
                        menuDispFileInfo.Enabled = false;
                        menuControlSize.Enabled = false;
                        menuControlSizeLarge.Enabled = false;
                        menuControlSizeMiddle.Enabled = false;
                        menuControlSizeSmall.Enabled = false;
                        menuControlVisible.Enabled = false;
                        menuControlVisibleToolBer.Enabled = false;
                        menuControlVisibleGraphSetting.Enabled = false;
                        menuControlVisibleCalcResults.Enabled = false;
                        menuColorbar.Enabled = false;
                        menuDisplayFormat.Enabled = false;
                        // Only some entries alongside menuEdit are enabled: the marker item,
                        // adding a marker and the two capture items. Duplicate graph, overlay,
                        // marker-name editing, range saving and copying calculated values stay
                        // off.
                        menuEdit.Enabled = true;
                        menuDuplicateGraph.Enabled = false;
                        menuOverlayPlot.Enabled = false;
                        menuUserMarker.Enabled = true;
                        // Adding a marker is enabled unconditionally here, unlike the loaded Start
                        // table, where this menu entry follows _HaspInfo.IsHaspKey.
                        menuAddUserMarker.Enabled = true;
                        menuEditUserMarkerNames.Enabled = false;
                        menuSaveDataInAnalysisRangeAs.Enabled = false;
                        menuCaptureWindowAsBitmap.Enabled = true;
                        menuCaptureGraphAsBitmap.Enabled = true;
                        menuCopyCalculatedValuesAsFormattedText.Enabled = false;
                        menuSoundReproducing.Enabled = true;
                        // The same PlayCtrl.State expressions as loaded Start, so pause is
                        // reachable only while the state is Play and stop is off only while it is
                        // None.
                        menuPlayback.Enabled = PlayCtrl.State != PlayState.Play;
                        menuPause.Enabled = PlayCtrl.State == PlayState.Play;
                        menuStop.Enabled = PlayCtrl.State != PlayState.None;
                        menuVolume.Enabled = true;
                        // Volume up and down follow the flag exactly as in loaded Start, while the
                        // volume item itself is always on in this status.
                        menuVolumeUp.Enabled = _HaspInfo.IsHaspKey;
                        menuVolumeDown.Enabled = _HaspInfo.IsHaspKey;
                        menuHelp.Enabled = true;
                        menuHelpVersion.Enabled = true;
                        menuHelpDispHtml.Enabled = true;
                        // The panel buttons are disabled and unchecked, so a later loaded Start
                        // re-enables them with no check shown.
                        toolBtnDisplaySettingPanel.Enabled = false;
                        toolBtnDisplaySettingPanel.CheckState = CheckState.Unchecked;
                        toolBtnDisplayGraphListPanel.Enabled = false;
                        toolBtnDisplayGraphListPanel.CheckState = CheckState.Unchecked;
                        toolBtnOpenFile.Enabled = false;
                        toolBtnAnalysisSettings.Enabled = false;
                        toolBtnCalibrationSettings.Enabled = false;
                        toolBtnAxisSetting.Enabled = false;
                        toolBtnSaveProjectAs.Enabled = false;
                        toolBtnSaveFile.Enabled = false;
                        toolBtnStartWizard.Enabled = false;
                        toolBtnTemplateLoad.Enabled = false;
                        toolBtnTemplateSave.Enabled = false;
                        this.toolBtnOverlayPlot.Enabled = false;
                        // The toolbar marker button and add-marker drop-down are enabled, matching
                        // the menu. Every file, settings and template toolbar button stays off.
                        this.toolBtnUserMarker.Enabled = true;
                        this.toolDropDownAddUserMarker.Enabled = true;
                        // The toolbar playback buttons mirror the menu trio above, using the same
                        // three expressions.
                        toolBtnPlayback.Enabled = PlayCtrl.State != PlayState.Play;
                        toolBtnPause.Enabled = PlayCtrl.State == PlayState.Play;
                        toolBtnStop.Enabled = PlayCtrl.State != PlayState.None;
                        // The track bar stays usable in this status, matching loaded Start.
                        this.tracBar.Enabled = true;
                        break;

                    // FileReadException exists only in the loaded-project table. It leaves only
                    // the route to open another file plus Help: menuFile with its open entry and
                    // the open-file toolbar button.
                    case CommonConst.SCREEN_STATUS_TYPE.FileReadException:
                        // Drops are refused here even though opening a file through the menu or
                        // toolbar is allowed.
                        this.AllowDrop = false;
                        menuProductOpen.Enabled = false;
                        // menuFile and menuFileOpen are on, while file close and product opening
                        // are off.
                        menuFile.Enabled = true;
                        menuFileOpen.Enabled = true;
                        menuFileClose.Enabled = false;
                        menuProjectOpen.Enabled = false;
                        menuProjectSave.Enabled = false;
                        menuProjectSaveAs.Enabled = false;
                        menuProjectClose.Enabled = false;
                        menuWizStart.Enabled = false;
                        menuClose.Enabled = false;
                        menuSetting.Enabled = false;
                        menuCalibrationSettings.Enabled = false;
                        menuAnalysisSettings.Enabled = false;
                        menuAxisSetting.Enabled = false;
                        menuTemplateSettings.Enabled = false;
                        menuTemplateLoad.Enabled = false;
                        menuTemplateSave.Enabled = false;
                        menuCalculationSettings.Enabled = false;
                        menuOption.Enabled = false;
                        menuDisp.Enabled = false;
                        menuDisplaySettingPanel.Enabled = false;
                        menuDisplayGraphListPanel.Enabled = false;
                        menuDispFileInfo.Enabled = false;
                        menuControlSize.Enabled = false;
                        menuControlSizeLarge.Enabled = false;
                        menuControlSizeMiddle.Enabled = false;
                        menuControlSizeSmall.Enabled = false;
                        menuControlVisible.Enabled = false;
                        menuControlVisibleToolBer.Enabled = false;
                        menuControlVisibleGraphSetting.Enabled = false;
                        menuControlVisibleCalcResults.Enabled = false;
                        menuColorbar.Enabled = false;
                        menuDisplayFormat.Enabled = false;
                        menuEdit.Enabled = false;
                        menuDuplicateGraph.Enabled = false;
                        menuOverlayPlot.Enabled = false;
                        menuUserMarker.Enabled = false;
                        menuAddUserMarker.Enabled = false;
                        menuEditUserMarkerNames.Enabled = false;
                        menuSaveDataInAnalysisRangeAs.Enabled = false;
                        menuCaptureWindowAsBitmap.Enabled = false;
                        menuCaptureGraphAsBitmap.Enabled = false;
                        menuCopyCalculatedValuesAsFormattedText.Enabled = false;
                        menuSoundReproducing.Enabled = false;
                        menuPlayback.Enabled = false;
                        menuPause.Enabled = false;
                        menuStop.Enabled = false;
                        menuVolume.Enabled = false;
                        menuVolumeUp.Enabled = false;
                        menuVolumeDown.Enabled = false;
                        menuHelp.Enabled = true;
                        menuHelpVersion.Enabled = true;
                        menuHelpDispHtml.Enabled = true;
                        toolBtnDisplaySettingPanel.Enabled = false;
                        toolBtnDisplaySettingPanel.CheckState = CheckState.Unchecked;
                        toolBtnDisplayGraphListPanel.Enabled = false;
                        toolBtnDisplayGraphListPanel.CheckState = CheckState.Unchecked;
                        // The open-file button is the only toolbar button enabled in this status;
                        // the track bar is off too.
                        toolBtnOpenFile.Enabled = true;
                        toolBtnAnalysisSettings.Enabled = false;
                        toolBtnCalibrationSettings.Enabled = false;
                        toolBtnAxisSetting.Enabled = false;
                        toolBtnSaveProjectAs.Enabled = false;
                        toolBtnSaveFile.Enabled = false;
                        toolBtnStartWizard.Enabled = false;
                        toolBtnTemplateLoad.Enabled = false;
                        toolBtnTemplateSave.Enabled = false;
                        this.toolBtnOverlayPlot.Enabled = false;
                        this.toolBtnUserMarker.Enabled = false;
                        this.toolDropDownAddUserMarker.Enabled = false;
                        toolBtnPlayback.Enabled = false;
                        toolBtnPause.Enabled = false;
                        toolBtnStop.Enabled = false;
                        this.tracBar.Enabled = false;
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// [ラジオボタン] グラフ表示選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoGraphDisplay_CheckedChanged(object sender, EventArgs e)
        {

            // The handler runs on every change of the graph radio button's Checked value, in
            // either direction, because it reads neither Checked nor sender. It hides
            // ListDisplayGroup first and then passes TMP_GRAPH to templateRightPainShow, the
            // counterpart of the list handler below.
            ListDisplayGroup.Visible = false;
            templateRightPainShow(CommonConst.TMP_RIGHTPAIN_TYPE.TMP_GRAPH);

        }

        /// <summary>
        /// [ラジオボタン] リスト表示選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdoListDisplay_CheckedChanged(object sender, EventArgs e)
        {

            // This mirrors the graph handler: the group is made visible before
            // templateRightPainShow receives CalcList. If one click changes both radio buttons,
            // both handlers run, and the group's visibility ends as the last handler to run sets
            // it.
            ListDisplayGroup.Visible = true;
            templateRightPainShow(CommonConst.TMP_RIGHTPAIN_TYPE.CalcList);

        }
    }
}
