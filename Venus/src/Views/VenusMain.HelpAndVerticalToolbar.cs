/*
 * Handles the main form's file, help, view and vertical-toolbar commands: screen and graph
 * capture, opening the help page, switching the left panel, stepping the graph size, the settings
 * dialog, audio playback and volume, and the calibration-range screen. Most playback menu items
 * only raise a click on the matching toolbar button, so the checks and button states live in one
 * set of handlers. Several handlers find the active graph through GetCreateTilesIndex and use that
 * index both for graphTilePanel.Tiles and for Project.ChContexts, which assumes tile i belongs to
 * channel context i. The modalDialogVisible flag is true for as long as a modal dialog from this
 * form is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Venus.Controllers;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Modules.Tonal;
using VenusCore.Gears.Modules.Tonal.FunctionsWrapper;
using VenusCore.Gears.Parameters;
using VenusGraphController.UserControllers;
using VenusGraphController.UserControllers.Batch;
using VenusGraphController.UserControllers.Settings;

namespace Venus.Views
{
	public partial class VenusMain : Form
	{
		#region ファイルメニューイベント

		/// <summary>
		/// Copies the screen area that the form covers, including anything drawn on top of it, to
		/// the clipboard. Refresh runs first so the pixels on screen match the form's current state
		/// before they are read.
		/// </summary>
		private void menuCaptureWindowAsBitmap_Click(object sender, EventArgs e)
		{
			//メインフォーム最新化
			this.Refresh();

			// Bitmapの作成
			Rectangle r = this.Bounds;
			// The bitmap has the size of the form's outer bounds, so the capture includes the
			// title bar and borders.
			var bmp = new Bitmap(r.Width, r.Height, PixelFormat.Format32bppArgb);

			// CopyFromScreen draws the screen rectangle that starts at the form's top-left corner
			// into the bitmap at 0,0.
			using (var g = Graphics.FromImage(bmp))
			{
				// Bitmapへの描画
				g.CopyFromScreen(r.X, r.Y, 0, 0, r.Size, CopyPixelOperation.SourceCopy);
			}
			//クリップボードへのコピー
			Clipboard.SetDataObject(bmp, true);
			// SetDataObject with true asks for the image to stay on the clipboard after the
			// application exits.
			bmp.Dispose();
		}


		/// <summary>
		/// パネル画像をクリップポードに保存する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuCaptureGraphAsBitmap_Click(object sender, EventArgs e)
		{
			// Repaints first so the graph being captured shows its current state.
			this.Refresh();

			var tileIndex = GetCreateTilesIndex(VenusSettingData.GetInstance().activePanel);
			// Expects the tile's first child control to be a TileMainGraph; any other control
			// makes this cast throw.
			var tileMainGraph = (TileMainGraph)this.graphTilePanel.Tiles[tileIndex].Controls[0];
			var tempBase = (TileBaseLineBarGraph)tileMainGraph.GraphControl;
			// Passes the control three parent levels above the graph control, so the capture
			// covers that enclosing container and not only the plot.
			CommonFunction.GetInstance().MakeCaptureGraph(tempBase.Parent.Parent.Parent);
		}
		private void menuCopyCalculatedValuesAsFormattedText_Click(object sender, EventArgs e)
		{
			// Finds the active tile through GetActiveTile instead of the tile index used by the
			// capture handler.
			var tileMaingraph = (TileMainGraph)this.GetActiveTile(VenusSettingData.GetInstance().activePanel).Controls[0];

			var al = new ArrayList();

			var graph = (TileBaseLineBarGraph)tileMaingraph.GraphControl;
			// Calls the graph's copy-list handler directly, with a null sender and an empty
			// ArrayList as its event argument.
			graph.menuCopyList_Click(null, al);
		}
        #endregion ファイルメニューイベント

		#region ヘルプメニューイベント
		/// <summary>
		/// The playback menu items raise the toolbar buttons' clicks, so menu and toolbar use the
		/// same checks and button-state updates.
		/// </summary>
		private void menuPlayback_Click(object sender, System.EventArgs e)
		{
			toolBtnPlayback.PerformClick();
		}
		private void menuPause_Click(object sender, System.EventArgs e)
		{
			toolBtnPause.PerformClick();
		}
		private void menuStop_Click(object sender, System.EventArgs e)
		{
			toolBtnStop.PerformClick();
		}

		private void menuVolumeUp_Click(object sender, System.EventArgs e)
		{
			this.ChangeVolumuValue(VenusInfo.VolumeControlType.Up);
		}

		private void menuVolumeDown_Click(object sender, System.EventArgs e)
		{
			ChangeVolumuValue(VenusInfo.VolumeControlType.Down);
		}

		/// <summary>
		/// modalDialogVisible stays true while the version dialog is open, because ShowDialog
		/// blocks until it closes.
		/// </summary>
		private void menuHelpVersion_Click(object sender, System.EventArgs e)
		{
			Version f = new Version();
			// ダイアログ表示
			this.modalDialogVisible = true;
			f.ShowDialog(this);
			this.modalDialogVisible = false;
		}

		/// <summary>
		/// オンヘルプ表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuHelpDispHtml_Click(System.Object sender, System.EventArgs e)
		{
			System.Diagnostics.Process p = null;
			// 初期状態は非日本語で表示
			bool isJapanease = VenusSettingData.GetInstance().IsJapanease;

			try
			{
				// Reads the help file name for the current language flag. string.Format then puts
				// ApplicationConfig's Language into the {0} placeholder. For example, a name such
				// as help_{0}.html with Language ja becomes help_ja.html.
				var fileName = m_xml.GetXMLString("HelpFileName", isJapanease);
				// 言語名追加
				fileName = string.Format(
					fileName,
					ApplicationConfig.Instance.Language);
				// オンラインヘルプファイルのフルパス名作成
				string helpFile = Path.Combine(Path.GetDirectoryName(
	                System.Windows.Forms.Application.ExecutablePath), fileName);

				//  オンラインヘルプ起動
				// Mono's shell execute does not hand a document to the desktop, so there the page goes to xdg-open.
				p = Environment.OSVersion.Platform == PlatformID.Unix
					? System.Diagnostics.Process.Start("xdg-open", "\"" + helpFile + "\"")
					: System.Diagnostics.Process.Start(helpFile);
			}
			catch (Exception exp)
			{
				// Any failure while building the path or starting the viewer is logged, and a
				// localized error box is shown. The exception does not propagate.
				this.TraceLog(exp);
				MessageBox.Show(
					m_xml.GetXMLString("MESSAGE_TEXT_HELPOPEN_ERR_MSG", isJapanease),
					m_xml.GetXMLString("MESSAGE_TEXT_ERROR", isJapanease),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion ヘルプメニューイベント

		#region 解析パネルスイッチ
		private void menuExchangeLeftPanel_Click(object sender, System.EventArgs e)
		{
			// Switches between two tabs. From any other selected group, such as groupTemplate, the
			// else branch selects the analysis tab.
			if (ultraExplorerBar1.SelectedGroup == ultraExplorerBar1.Groups["groupAnalysis"])
			{
				//解析タブ→グラフリストタブ
				ultraExplorerBar1.SelectedGroup = ultraExplorerBar1.Groups["groupGraphList"];
			}
			else
			{
				//グラフリストタブ→解析タブ
				ultraExplorerBar1.SelectedGroup = ultraExplorerBar1.Groups["groupAnalysis"];
			}
		}
		#endregion 解析パネルスイッチ

		#region 波形サイズ変更
		private void menuGraphSizeUp_Click(object sender, System.EventArgs e)
		{
			GraphSizeUp();
		}

		/// <summary>
		/// Steps the size one level up and wraps around: Middle becomes Large, Large becomes Small,
		/// and Small (or no checked size) becomes Middle. The current item is unchecked before the
		/// new size's handler runs. If menuDisp or the current size item is disabled, nothing
		/// changes.
		/// </summary>
		private void GraphSizeUp()
		{
			if (menuControlSizeLarge.Checked)
			{
				if (menuDisp.Enabled == true && menuControlSizeLarge.Enabled == true)
				{
					menuControlSizeLarge.Checked = false;
					this.GraphSizeSmallClick();
				}
			}
			else if (menuControlSizeMiddle.Checked)
			{
				if (menuDisp.Enabled == true && menuControlSizeMiddle.Enabled == true)
				{
					menuControlSizeMiddle.Checked = false;
					GraphSizeLargeClick();
				}
			}
			else
			{
				if (menuDisp.Enabled == true && menuControlSizeSmall.Enabled == true)
				{
					menuControlSizeSmall.Checked = false;
					GraphSizeMiddleClick();
				}
			}
		}


		private void menuGraphSizeDown_Click(object sender, System.EventArgs e)
		{
			GraphSizeDown();
		}

		/// <summary>
		/// Mirror image of GraphSizeUp: Large becomes Middle, Middle becomes Small, and Small (or
		/// no checked size) wraps to Large. The same enabled checks apply.
		/// </summary>
		private void GraphSizeDown()
		{
			if (menuControlSizeLarge.Checked)
			{
				if (menuDisp.Enabled == true && menuControlSizeLarge.Enabled == true)
				{
					menuControlSizeLarge.Checked = false;
					this.GraphSizeMiddleClick();
				}
			}
			else if (menuControlSizeMiddle.Checked)
			{
				if (menuDisp.Enabled == true && menuControlSizeMiddle.Enabled == true)
				{
					menuControlSizeMiddle.Checked = false;
					GraphSizeSmallClick();
				}
			}
			else
			{
				if (menuDisp.Enabled == true && menuControlSizeSmall.Enabled == true)
				{
					menuControlSizeSmall.Checked = false;
					GraphSizeLargeClick();
				}
			}
		}
		#endregion 波形サイズ変更


		#region 参照
		private void DispSettingDialog(SettingDialog.SelectMode mode)
		{
			// Backs up the application settings before the dialog opens, so a cancelled
			// recalculation can restore them. Every path below either restores the backup or
			// deletes it.
			VenusCommon.Core.Instance.Project.BackUpAppSetting();
			var dialog = new SettingDialog(this);
			dialog.StartMode = mode;
			modalDialogVisible = true;
			dialog.ShowDialog(this);
			modalDialogVisible = false;

			var update = dialog.UpdateFlg;
			if (update)
			{	// 設定が更新された場合のみ再描画
				// Selects the channels whose results depend on the display time rate: those with
				// octave frequency analysis or band-level time analysis. The Select is an identity
				// projection.
				var ctx = VenusCommon.Core.Instance.Project.ChContexts
					.Select(x => x)
					.Where(y => ((y.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT) || (y.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel)))
					.ToArray();
				// A full read and recalculation is needed only when the time rate changed and at
				// least one such channel exists. Otherwise the graphs are only refreshed.
				if (dialog.IsUpdateDispTimeRate && ctx.Length > 0)
				{
					Action<bool> cb = (isCancel) =>
					{
						if (isCancel)
						{
							// On cancel the backed-up settings are restored and the graphs are not
							// refreshed.
							VenusCommon.Core.Instance.Project.RestoreAppSetting();
						}
						else
						{
							// レンジ設定値更新
							RefreshGraphValue(dialog.IsUpdateDispFormatTime);
							// バックアップ・リストア用ファイルの削除
							VenusCommon.Core.Instance.Project.DeleteBackUpAppSetting();
						}
					};
					DataContextController.ReadAndCalc(ctx, cb, ReadMask.Calc);
				}
				else
				{
					RefreshGraphValue(dialog.IsUpdateDispFormatTime);
					// バックアップ・リストア用ファイルの削除
					VenusCommon.Core.Instance.Project.DeleteBackUpAppSetting();
				}

				// 音調分析パネル更新
                var tonal = TonalModule.GetInstance();
                var pane = TonalDialog.GetInstance();
                // The tonal panel is updated only when a TonalModule instance exists and the
                // dialog is visible. Its labels are rebuilt from the current AppSetting.
                if ((tonal != null) && pane.Visible)
                {
                    tonal.UpdateLabels(new ApplicationSettingWrapper(VenusCommon.Core.Instance.Project.AppSetting));
                    pane.ViewModel.Source = tonal;
                    TonalDialog.GetInstance().Refresh();
				}
			}
			else
			{	// バックアップ・リストア用ファイルの削除
				VenusCommon.Core.Instance.Project.DeleteBackUpAppSetting();
			}
		}
		#endregion 参照

		#region RefreshGraphValue
		/// <summary>
		/// ダイアログ設定値更新
		/// </summary>
		/// <param name="IsUpdateDispFormatTime"></param>
		private void RefreshGraphValue(bool IsUpdateDispFormatTime)
		{
			//マーカ追加処理の更新処理
			this.SetToolDropDownAddUserMarkerItem();

			//小数点書式更新
			VenusCommon.Core.Instance.SetCurrentThreadCulture();

			// The lambda runs only when Setting holds a value. It copies the decimal display
			// format into the analysis grid view.
			mainTreeAnalysis2.Setting.ToMaybe().On(
				(setting) => setting.View.GvAnalysis.DispFormatDecimal = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal
			   );

			// After a change of time display format, the intersection range is converted again for
			// loaded channels only. Unloaded contexts are skipped.
			if (IsUpdateDispFormatTime)
				foreach (var ch in VenusCommon.Core.Instance.Project.ChContexts)
					if (ch.IsLoaded)
						ch.Parameter.MonitorIntersectionRange = VenusSynchro.Instance.ConvertUnitOfIntersectionRange(ch);


			// The monitor and tile graphs are redrawn only while the monitor control is enabled.
			// Each tile's graph has IsCalc cleared and its zoom reset.
			if (monitorControl1.Enabled == true)
			{
				monitorControl1.MakeLine();

				/* 2014-10-31 再描画処理見直し */
				for (int i = 0; i < this.graphTilePanel.Tiles.Count; i++)
				{
					var tg = (TileMainGraph)this.graphTilePanel.Tiles[i].Controls[0];
					var tempBase = (TileBaseLineBarGraph)tg.GraphControl;

					tempBase.IsCalc = false;
					tempBase.MakeLineWithClearZoom();
				}
			}
			// The overwrite dialog's header is updated only when an instance exists.
			if (OverwriteGraphDialog.Instance != null)
			{
				OverwriteGraphDialog.Instance.UpdateHeaderData();
			}
		}
		#endregion


		#region 垂直ツールメニュー

		/// <summary>
		/// 解析設定ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBtnAnalysisSettings_Click(object sender, EventArgs e)
		{
			// The three settings buttons behave as a mutually exclusive group. Each click raises
			// its menu item, then unchecks the other two buttons.
			this.menuAnalysisSettings.PerformClick();

			if (this.toolBtnCalibrationSettings.Checked == true)
			{
				//校正設定ボタン
				this.toolBtnCalibrationSettings.CheckState = CheckState.Unchecked;
			}
			if (this.toolBtnAxisSetting.Checked == true)
			{
				//軸設定ボタン
				this.toolBtnAxisSetting.CheckState = CheckState.Unchecked;
			}
		}

		/// <summary>
		/// 校正設定ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBtnCalibrationSettings_Click(object sender, EventArgs e)
		{
			this.menuCalibrationSettings.PerformClick();

			if (this.toolBtnAnalysisSettings.Checked == true)
			{
				//解析設定ボタン
				this.toolBtnAnalysisSettings.CheckState = CheckState.Unchecked;
			}
			if (this.toolBtnAxisSetting.Checked == true)
			{
				//軸設定ボタン
				this.toolBtnAxisSetting.CheckState = CheckState.Unchecked;
			}
		}

		/// <summary>
		/// 軸設定ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBtnAxisSetting_Click(object sender, EventArgs e)
		{
			this.menuAxisSetting.PerformClick();

			if (this.toolBtnAnalysisSettings.Checked == true)
			{
				//解析設定ボタン
				this.toolBtnAnalysisSettings.CheckState = CheckState.Unchecked;
			}
			if (this.toolBtnCalibrationSettings.Checked == true)
			{
				//校正設定ボタン
				this.toolBtnCalibrationSettings.CheckState = CheckState.Unchecked;
			}
		}

		/// <summary>
		/// 再生ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBtnPlayback_Click(object sender, EventArgs e)
		{
			// Checks for a usable sound device first. On failure the button is unchecked again so
			// it does not stay pressed.
			if (!this.PlayCtrl.IsEnableDevice())
			{
				MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_ENABLE_SOUND_DEVICE", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
				this.toolBtnPlayback.Checked = false;
				return;
			}

			try
			{
				var tileIndex = GetCreateTilesIndex(VenusSettingData.GetInstance().activePanel);

				// The selected range's length is divided by 10000, and anything below 62.5 is
				// rejected. For example, a length of 500000 gives 50 and is refused, while 625000
				// gives exactly 62.5 and is allowed.
				var _rangelng =
					VenusCommon.Core.Instance.Project.ChContexts[tileIndex].Parameter.MonitorSelectRange.End -
					VenusCommon.Core.Instance.Project.ChContexts[tileIndex].Parameter.MonitorSelectRange.Start;

				var _timelng = _rangelng / 10000d;

				if (_timelng < 62.5)
				{
					MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR_TOO_SHORT_SOUND", MessageBoxButtons.OK, MessageBoxIcon.Information, "");
					this.toolBtnPlayback.Checked = false;
					return;
				}

				// 再生不可対象チャステの場合はメッセージダイアログ表示
				if (VenusCommon.Core.Instance.Project.ChContexts[tileIndex].Parameter.IsRestrictCtrlChunk())
				{
					// Channels with a restricted control chunk cannot be played. The message
					// depends on whether the channel is LDC or not.
					if (VenusCommon.Core.Instance.Project.ChContexts[tileIndex].Parameter.IsLDC())
					{
						MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR_LDC", MessageBoxButtons.OK, MessageBoxIcon.Information, "");
					}
					else
					{
						MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR_TACHO", MessageBoxButtons.OK, MessageBoxIcon.Information, "");
					}

					this.toolBtnPlayback.Checked = false;
					return;
				}

				//再生パラメータ
				var param = VenusCommon.Core.Instance.Project.ChContexts[tileIndex].Parameter.ToCalcParameter(
					VenusCommon.Core.Instance.Project);
				// The playback parameters come from the active channel, with the current volume
				// trackbar position.
				PlayCtrl.SetParameter(param, tracBar.Value);


				// WillPlayStart fires only when the controller state is None, so a start from any
				// other state does not raise it again.
				if (this.PlayCtrl.State == PlayState.None)
				{
					VenusCommon.Core.Instance.EventAggregator.WillPlayStart.Fire();
				}

				this.PlayCtrl.PlayStart();
			}
			catch (Exception exp)
			{
				// On any exception, a Stop click resets the controller and the button states. The
				// return skips the playing interlock below.
				this.toolBtnStop.PerformClick();

				this.TraceLog(exp);
				MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR", MessageBoxButtons.OK, MessageBoxIcon.Information, "");
				return;
			}

			// After a successful start, the menus switch to the playing interlock, and both play
			// controls are disabled to block a second start. Pause is unchecked so it can be
			// pressed.
			this.MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.INTERLOCK_PLAYING);

			this.menuPlayback.Enabled = false;
			this.toolBtnPlayback.Enabled = false;

			if (this.toolBtnPause.Checked == true)
			{
				//一時停止ボタン
				this.toolBtnPause.CheckState = CheckState.Unchecked;
			}
		}

		/// <summary>
		/// 一時停止ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBtnPause_Click(object sender, EventArgs e)
		{
			// Pausing disables both pause controls. It re-enables play and unchecks it, so the
			// next play click goes through toolBtnPlayback_Click again.
			this.PlayCtrl.PlayPause();

			this.menuPause.Enabled = false;
			this.toolBtnPause.Enabled = false;

			if (this.toolBtnPlayback.Checked == true)
			{
				//再生ボタン
				this.menuPlayback.Enabled = true;
				this.toolBtnPlayback.Enabled = true;
				this.toolBtnPlayback.CheckState = CheckState.Unchecked;
			}
		}

		/// <summary>
		/// 停止ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBtnStop_Click(object sender, EventArgs e)
		{
			// Stops playback, returns the menus to the initial interlock and unchecks both play
			// and pause.
			this.PlayCtrl.PlayStop();

			this.MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.INTERLOCK_INIT);

			this.toolBtnPlayback.Checked = false;
			this.toolBtnPause.Checked = false;

			// BeginInvoke defers moving the cursor until the current message has been handled. The
			// time cursor then returns to the start of the selected range.
			this.BeginInvoke(new Action(() =>
			{
				var tileIndex = GetCreateTilesIndex(VenusSettingData.GetInstance().activePanel);
				var start = VenusCommon.Core.Instance.Project.ChContexts[tileIndex].Parameter.MonitorSelectRange.Start;

				var _cu = VenusCommon.Core.Instance.Project.ChContexts[tileIndex].Parameter.TimeGraphCursor;
				_cu.X = start;
				// The edited cursor is written back through the property, so the change reaches
				// the parameter even if the getter returns a copy.
				VenusCommon.Core.Instance.Project.ChContexts[tileIndex].Parameter.TimeGraphCursor = _cu;

				var tileMainGraph = (TileMainGraph)this.graphTilePanel.Tiles[tileIndex].Controls[0];
				var tempBase = (TileBaseLineBarGraph)tileMainGraph.GraphControl;
				tempBase.MoveCursorPosition(start);
			}));
		}
		#endregion 垂直ツールメニュー

		#region trkVoiceAdjust_ValueChanged
		/// <summary>
		/// 音量調整トラックバーの値変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void trkVoiceAdjust_ValueChanged(object sender, EventArgs e)
		{
			// Recalculates the cached gain before the trackbar position is stored in the settings.
			this.UpdateVolume(); // 音量更新

			// 音量値設定
			VenusCommon.Core.Instance.Project.AppSetting.InfoWindow.VolumeNum = tracBar.Value;
			// The tooltip shows the offset from the zero position in dB. For example, with zero at
			// 20 and the trackbar at 14, it reads -6 dB.
			this.ttVolume.SetToolTip(tracBar, String.Format("{0} dB", this.lastValue - this.zero));
		}
		#endregion trkVoiceAdjust_ValueChanged

		#region Method
		/// <summary>
		/// Gets the Volume of track bar.
		/// </summary>
		/// <returns>Volume</returns>
		private double GetVolume()
		{
			// Returns the cached linear gain computed by UpdateVolume, not the raw trackbar
			// position.
			return this.volume;
		}
		/// <summary>
		/// Update the volume.
		/// </summary>
		private void UpdateVolume()
		{
			int currentValue = tracBar.Value;
			// Recomputes only when the position moved, so repeated events with the same value
			// leave volume unchanged.
			if (currentValue != this.lastValue)
			{
				this.lastValue = currentValue;
				// Converts the dB offset from zero to a linear gain, 10^((value−zero)/20). With
				// zero at 20, a position of 20 gives 1, and 26 gives about 1.995. Position 0 is
				// treated as mute and gives 0.
				this.volume = (currentValue == 0) ? 0 : Math.Pow(10, (this.lastValue - this.zero) / 20d);
			}
		}
		#endregion Method

		#region ultraExplorerBar1_SelectedGroupChanged
		private void ultraExplorerBar1_SelectedGroupChanged(object sender, GroupEventArgs e)
		{
			/*---------- ユーザ登録済みタブ ----------*/
			switch (e.Group.Key)
			{
				// Every known tab shows the graph display. The analysis tab first also reloads
				// calibration and refreshes its controls. Unknown group keys are ignored.
				case "groupAnalysis":
					//--解析タブ選択処理--//
					mainTreeAnalysis2.Setting.LoadCalibration();
					this.mainTreeAnalysis2.ViewControls();
					this.MainDisplaySetting(VenusInfo.displayPattern.Graph);
					break;

				case "groupGraphList":
					//--グラフリストタブ--//
					this.MainDisplaySetting(VenusInfo.displayPattern.Graph);
					break;

				case "groupTemplate":
					this.MainDisplaySetting(VenusInfo.displayPattern.Graph);
					break;
			}

		}
		#endregion ultraExplorerBar1_SelectedGroupChanged

		#region CalibrationRunEvent
		public void CalibrationRunEvent(Object sender, System.EventArgs e)
		{
			// Switches the menus to the calibration-list state, shows the wait cursor and resets
			// the analysis scale before redrawing in calibration mode.
			this.MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.CALIB_LIST);

			this.Cursor = Cursors.WaitCursor;
			this.mainTreeAnalysis2.ResetScale();
			GraphRefresh(ProcMode.Calibration);
		}
		#endregion CalibrationRunEvent

		#region CalibrationRangeEvent
		public void CalibrationRangeEvent(Object sender, RangeSelectEventArgs e)
		{
			this.MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.CALIB_RANGE);

			var rangeback = new VenusCore.Gears.Parameters.SelectRange[VenusCommon.Core.Instance.Project.ChContexts.Length];
			// Saves each channel's display range in rangeback, then sets the display range to the
			// relative start and end from VenusSynchro. The teardown callback restores the saved
			// ranges by the same index.
			for (int i = 0; i < VenusCommon.Core.Instance.Project.ChContexts.Length; i++)
			{
				rangeback[i] = VenusCommon.Core.Instance.Project.ChContexts[i].Parameter.MonitorDisplayRange;

				var start = VenusSynchro.Instance.GetIRangeStartToRelative(VenusCommon.Core.Instance.Project.ChContexts[i].Parameter);
				var end = VenusSynchro.Instance.GetIRangeEndToRelative(VenusCommon.Core.Instance.Project.ChContexts[i].Parameter);

				VenusCommon.Core.Instance.Project.ChContexts[i].Parameter.MonitorDisplayRange =
					new VenusCore.Gears.Parameters.SelectRange(start, end);
			}

			var range = new CalibrationRangeControl(VenusCommon.Core.Instance.Project);

			// header starts as null and is assigned further down. The lambdas capture the
			// variable, so they must not run before that assignment.
			BatchHead header = null;


			/* 戻るボタンとキャンセル時の処理 */
			Action callback = () =>
			{
				// The teardown closes and removes both controls, then restores each channel's
				// saved state. Both the cancel path and the OK path end here.
				this.MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.INTERLOCK_INIT);
				range.Close();
				header.Close();
				this.Controls.Remove(header);
				this.Controls.Remove(range);
				for (int i = 0; i < rangeback.Length; i++)
				{
					// Clears the temporary selection, then puts back the display range saved
					// before the screen opened.
					VenusCommon.Core.Instance.Project.ChContexts[i].Parameter.MonitorSelectRangeTemp = new SelectRange();
					VenusCommon.Core.Instance.Project.ChContexts[i].Parameter.MonitorDisplayRange = rangeback[i];

					// Only loaded channels are read and recalculated. The empty completion
					// callback ignores the result.
					if (VenusCommon.Core.Instance.Project.ChContexts[i].IsLoaded)
					{
						//グラフ作成
						var para = VenusCommon.Core.Instance.Project.ChContexts[i].Parameter.ToCalcParameter(
							VenusCommon.Core.Instance.Project.ChContexts[i].Project);

						/* 2014-11-27 FileInfoが無い場合キャンセルを押すとグラフ更新中で止まる（原因不明）ように見えるので、失敗しても固まらないようにする */
						DataContextController.ReadAndCalcMonitor(
							VenusCommon.Core.Instance.Project.ChContexts[i], para, _ =>
							{
							});
					}
				}
			};

			/* 戻るボタンの時の処理 */
			Action afterOk = () =>
			{
				// 描画処理へ
				e.Callback(range.SelectFiles, range.SelectCh, range.SelectRange.Start, range.SelectRange.End);

				//一度行った型式登録は必ず登録を行うので、
				//変更に関わらず再描画をかける仕様にしておく。
				callback();
			};

            // 選択ファイルないし選択チャンネルが変ったときに next の有効 / 無効を更新する
            range.SelectionChanged += (_, __) =>
            {
                // Any change of selected files or channels makes the header check again whether it
                // can move on.
                header.UpdateCanNext();
            };

            this.AddTempChannels = range.AddTempChannels;
			// The header gets afterOk and callback as its actions, plus a predicate that reads
			// range.IsSelected.
			header = new BatchHead(null, null, afterOk, callback, () => range.IsSelected);
			header.SetTitle(m_xml.GetXMLString("TitleCalibrationRange"));
			header.SetText(m_xml.GetXMLString("DescriptionCalibRange"));
			header.SetNextText(m_xml.GetXMLString("btnRange"));
			header.SetEndText(m_xml.GetXMLString("btnRangeReturn"));
			//「次へ」ボタン無し
			header.VisibleNavi(false);

			// Both controls are added to the form here and positioned as header and body. The
			// teardown callback removes them again.
			this.Controls.Add(header);
			this.Controls.Add(range);
			this.SetHeadPosition(header);
			this.SetBodyPosition(range);
			header.Show();
			range.Show();
		}
		#endregion CalibrationRangeEvent

		private void btnTemplateReading_Click(Object sender, System.EventArgs e)
		{
			// Switches the main display to the template pattern.
			this.MainDisplaySetting(VenusInfo.displayPattern.Template);
		}
		private void btnAnalysisList_Click(object sender, EventArgs e)
		{
		}

		private void btnAnalysisRange_Click(object sender, EventArgs e)
		{
		}

		private void btnReadCalibrationData_Click(object sender, EventArgs e)
		{
		}

	}
}
