/*
 * Handles the main form's screen refresh: clearing the graph tiles when a project closes, and
 * redrawing graphs after channel data is re-read. Core.Instance.Project.ChContexts holds the
 * channels, each tile's Tag holds one ChannelContext, and SettingData's activePanel marks the
 * channel in focus. The refresh methods set ranges first, then call
 * DataContextController.ReadAndCalc with a callback. On cancel, the callback calls Project.Restore
 * before redrawing. It ends by calling Project.DeleteBackUp. SetGvAnalyisParameter turns on
 * GvAnalysis for matching source chunks and sets the calibration and time-axis units to match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using VenusCommon;
using static VenusCommon.CommonConst;
using VenusCommon.Controllers;
using VenusCommon.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;
using SettingData = VenusCommon.Controllers.VenusSettingData;

namespace Venus.Views {
	public partial class VenusMain : Form {

		#region 画面リフレッシュ系メソッド

		// タイルパネルのタイルを全部削除
		private void DeleteAllTiles() {
			// Runs backwards so removing entry i never shifts the indices of entries still to
			// visit. Context i and tile i are assumed to be the same channel.
			for (int i = Core.Instance.Project.ChContexts.Length - 1; i >= 0; i--) {
				ChannelContext panel = Core.Instance.Project.ChContexts[i];
				Infragistics.Win.Misc.UltraTile tile = graphTilePanel.Tiles[i];
				Core.Instance.Project.DeleteContext(panel);
				RemoveSyncControl(tile);
				this.graphTilePanel.Tiles.Remove(tile, true);
			}
			SettingData.GetInstance().activePanel = Core.Instance.Project.ChContexts[0];
		}

		/// <summary>
		/// プロジェクトを閉じたときのGUI操作
		/// </summary>
		private void ProjectCloseMain() {
			// 450タイルよりも表示した状態から変化するのでシミュレートしてみる。（というか、、、前回の表示状態と違うだけか？）。
			this.GraphSizeSmallClick();

			// 通常モード時の初期化処理
			// 高速性やサムネイル画像の安定性を重視して一旦ぜんぶ消しちゃう
			Core core = VenusCommon.Core.Instance;
			// A template-loaded project drops every tile and context. Otherwise DeleteTiles(null)
			// decides what goes.
			if (core.Project.isTemplateLoaded) {
				// シナリオタイル
				this.DeleteAllTiles();
			}
			else {
				this.DeleteTiles(null);
			}

			// BackUp replaces the project, so it comes before the tiles are rebuilt on its contexts
			// and before LoadAppSetting, so the handler below is attached to the new settings object.
			core.BackUp();

			// 余ってるタイルを再生成
			for (int i = 0; i < core.Project.ChContexts.Length; i++) {
				// A surviving tile keeps its control. Its handler is removed and then added, so it
				// ends up attached once even if it was already attached.
				if (i < this.graphTilePanel.Tiles.Count) {
					//チャンネル個別設定情報
					core.Project.ChContexts[i].Parameter.PropertyChanged -=
										new System.ComponentModel.PropertyChangedEventHandler(ChContextParameter_PropertyChanged);
					core.Project.ChContexts[i].Parameter.PropertyChanged +=
										new System.ComponentModel.PropertyChangedEventHandler(ChContextParameter_PropertyChanged);
				}
				else {
					// New tiles hand their channel to the graph, as DeleteGraphTiles does (analysis
					// reads it from every tile), and start disabled because no data is loaded after closing.
					this.CreateTiles(core.Project.ChContexts[i], VenusInfo.GraphTypeKey.TILE_GRAPHMAIN);
					((VenusGraphController.UserControllers.TileBaseLineBarGraph)((VenusGraphController.UserControllers.TileMainGraph)this.graphTilePanel.Tiles[i].Control).GraphControl).SettingData(core.Project.ChContexts[i]);
					this.graphTilePanel.Tiles[i].Enabled = false;
					
					//チャンネル個別設定情報
					core.Project.ChContexts[i].Parameter.PropertyChanged +=
										new System.ComponentModel.PropertyChangedEventHandler(ChContextParameter_PropertyChanged);
				}
			}

			// 新規作成でもアプリ全体の設定は引き継がれる前提
			core.Project.LoadAppSetting();
			// The handler goes on the AppSetting object loaded just above, so it follows the
			// settings that are now current.
			core.Project.AppSetting.PropertyChanged +=
					new System.ComponentModel.PropertyChangedEventHandler(AppSetting_PropertyChanged);

			// 設定系
			this.monitorControl1.DeleteLine();

			VenusCore.Gears.Contexts.DataContextController.Clear();

			// ツリー画面を再設定＆再描画
			this.mainTreeGraphList2.ReMakeGraphList();
			this.mainTreeGraphList2.Refresh();

			// ボタン
			this.btnFileInfo.Enabled = false;
			this.btnGraphDelete.Enabled = false;

			// Without a hasp key the title gets the "Viewer" extension. With one it gets an empty
			// extension. The current mode then builds the title from the main title, the
			// new-project name and that extension.
			bool isMode = _HaspInfo.IsHaspKey;

			string NonProjectName = m_xml.GetXMLString("WindowTitleMainNewProject", SettingData.GetInstance().IsJapanease);
			string strModeName = m_xml.GetXMLString("WindowTitleMain", SettingData.GetInstance().IsJapanease);
			string strExtension = isMode ? "" : "Viewer";

            VenusCore.Gears.ModeManager.ModeManager modeManager = VenusCore.Gears.ModeManager.ModeManager.New();

			strModeName = modeManager.CurrentMode.GetTitleMain(strModeName, NonProjectName, strExtension);
            this.Text = strModeName;


			// If the analysis group is open, the bar is switched to the graph list group.
			if (this.ultraExplorerBar1.SelectedGroup == this.ultraExplorerBar1.Groups["groupAnalysis"]) {
				this.ultraExplorerBar1.SelectedGroup = this.ultraExplorerBar1.Groups["groupGraphList"];
			}
			// バックアップファイル削除
			Core.Instance.DeleteBackUp();

			//チャンネル個別設定情報
			SettingData.GetInstance().activePanel = null;

			// PerformClick runs the menu item's own click handler, so the calc-results pane is
			// brought back the same way a user click would.
			if (!this.m_IsVisibleDockManager) {
				this.menuControlVisibleCalcResults.PerformClick();
			}

			// The menu state goes to PROJECT_NOT_DATA before the save, project-exist and template
			// flags are cleared.
			this.MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.PROJECT_NOT_DATA);
			if (this.m_bIsSaveFlag) {
				this.m_bIsSaveFlag = false;
			}
			if (this.m_bIsProjectExist) {
				this.m_bIsProjectExist = false;
			}
			if (core.Project.isTemplateLoaded) {
				core.Project.isTemplateLoaded = false;
			}
			isSettingPanelVisible = true;

			//パネル類の表示・非表示の設定
			toolStrip1.Visible = true;

			//パネル類の表示・非表示の設定
			this.MainDisplaySetting(VenusInfo.displayPattern.PATTERN_NON_PROJECT);
		}

		/// <summary>
		/// Only matters for OCT analysis. The cursor X moves to the first select time from
		/// OctTimeDataFactory and Y is kept. Other analysis types leave the cursor unchanged.
		/// </summary>
		private void EmptyCursorFix(ChannelContext ctxt) {
			FreqAnalysisType freqAnalysisType = ctxt.Parameter.Analysis.FreqAnalysisType;
			if (freqAnalysisType == FreqAnalysisType.OCT) {
				VenusCore.Gears.ContextMaker.Oct.OctTimeDataFactory factory = new VenusCore.Gears.ContextMaker.Oct.OctTimeDataFactory();
				VenusCore.Gears.Calc.Interface.ICalcParameter calcParameter = VenusCore.Gears.Calc.CalcParameterExtention.ToCalcParameter(ctxt.Parameter, ctxt.Project);
				// FirstOrDefault on an empty sequence gives 0, so with no select times the cursor
				// X becomes 0.
				long startTick = factory.GetSelectTimes(calcParameter).FirstOrDefault();
				ctxt.Parameter.TimeGraphCursor = new TPoint(startTick, ctxt.Parameter.TimeGraphCursor.Y);
			}
		}
		/// <summary>
		/// 全グラフ更新処理(分析系の場合開始時間表示 ... マルチ情報系は全体再描画?)
		/// 全グラフを更新する前には描画前処理をするのを忘れずに（CreateRenderer、AjustSelectRange）
		/// </summary>
		private bool AllGraphRefresh(ProcMode mode) {
			
			// 算出処理強制キャンセルフラグ
			bool cancel = false;

			// MTVV対応
			if (mode == ProcMode.Analysis || mode == ProcMode.GvAnalysis || mode == ProcMode.Template) {
				// 同期解析対象、かつ周波数解析系においては、解析幅を切り替える
				ChannelContext baseCh = null;
				// The base channel is the lowest-No synced channel whose Analysis is FFT. Its
				// MonitorSelectRange becomes the reference for every synced tile below.
				var baseContexts = VenusCommon.Core.Instance.Project.ChContexts
					.Where(x => x.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT && x.Parameter.IsSync)
					.OrderBy(y => y.Parameter.No)
					.ToArray();
				if (baseContexts.Length > 0) {
					baseCh = baseContexts.First();

					if (baseCh != null) {
						// An average count below 1 shows a message and returns false before any
						// data is read. No redraw callback runs in that case.
						if (baseCh.Parameter.Analysis.AverageCount < 1) {
							VenusCommon.MsgBox.Show("MESSAGE_TEXT_AVERAGE_COUNT_ISZERO", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
							return false;
						}
						//  FFT描画は矩形サイズを変更して行うため、ここで対象範囲を分析単位にそろえてやる。
						baseCh.Parameter.MonitorSelectRange =
							Functions.GetFFTFrameRange(baseCh.Parameter, baseCh.Parameter.MonitorSelectRange);
					}
				}

				// Same search using GvAnalysis. If it finds a channel, that channel replaces
				// baseCh, so a Gv FFT base wins when both exist.
				var baseContexts2 = VenusCommon.Core.Instance.Project.ChContexts
	.Where(x => x.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT && x.Parameter.IsSync)
	.OrderBy(y => y.Parameter.No)
	.ToArray();
				if (baseContexts2.Length > 0) {
					baseCh = baseContexts2.First();

					if (baseCh != null) {
						if (baseCh.Parameter.GvAnalysis.AverageCount < 1) {
							VenusCommon.MsgBox.Show("MESSAGE_TEXT_AVERAGE_COUNT_ISZERO", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
							return false;
						}
						//  FFT描画は矩形サイズを変更して行うため、ここで対象範囲を分析単位にそろえてやる。
						baseCh.Parameter.MonitorSelectRange =
							Functions.GetFFTFrameRange(baseCh.Parameter, baseCh.Parameter.MonitorSelectRange);
					}
				}

				// メインモニタ開始時間の同期
				for (int i = 0; i < this.graphTilePanel.Tiles.Count; i++) {
					Infragistics.Win.Misc.UltraTile tile = this.graphTilePanel.Tiles[i];
					ChannelContext ctxt = (ChannelContext)tile.Tag;

					// A synced tile gets the base range converted from the base channel's BaseTime
					// to its own. An unsynced FFT tile, or any FFT tile when there is no base,
					// aligns its own range to FFT frames instead.
					if (baseCh != null && ctxt.Parameter.IsSync) {
						// 分析時間全体の再計算
						SelectRange conversionRange = VenusCommon.Controllers.VenusSynchro.Instance.GetConversionIRange(
										ctxt.Parameter.BaseTime, baseCh.Parameter.BaseTime,
										baseCh.Parameter.MonitorSelectRange.Start, baseCh.Parameter.MonitorSelectRange.End);

						ctxt.Parameter.MonitorSelectRange = new SelectRange(conversionRange.Start, conversionRange.End);
					} else if (ctxt.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT ||
						ctxt.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT) {
						ctxt.Parameter.MonitorSelectRange = Functions.GetFFTFrameRange(ctxt.Parameter, ctxt.Parameter.MonitorSelectRange);
					}

					// Any FFT tile, synced or not, re-adjusts its graph's selection to the range
					// just set.
					if (ctxt.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT ||
						ctxt.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT) {
						// 解析前選択状態を補正
						VenusGraphController.UserControllers.TileMainGraph tileMainGraph = (VenusGraphController.UserControllers.TileMainGraph)tile.Controls[0];
						VenusGraphController.UserControllers.TileBaseLineBarGraph tileBaseLineBarGraph = (VenusGraphController.UserControllers.TileBaseLineBarGraph)tileMainGraph.GraphControl;
						tileBaseLineBarGraph.AjustSelectRange();
					}
				}

				// 計算時に一部警告を出す
				bool isCorrectionRange = false;
				// Second pass: each tile's monitor range becomes its time-graph calc range. For
				// MTVV analysis the start is raised to at least 10000000. For example, a start of
				// 4000000 becomes 10000000, and the warning shows once after the loop.
				for (int i = 0; i < this.graphTilePanel.Tiles.Count; i++) {
					Infragistics.Win.Misc.UltraTile tile = this.graphTilePanel.Tiles[i];
					ChannelContext ctxt = (ChannelContext)tile.Tag;
					SelectRange range = ctxt.Parameter.MonitorSelectRange;
					if (ctxt.Parameter.GvAnalysis.IsMTVVAnalysis) {
						if (ctxt.Parameter.MonitorSelectRange.Start < 10000000) {
							range.Start = 10000000;
							isCorrectionRange = true;
						}
					}
					ctxt.Parameter.SetTimeGraphCalcRange(
						range);
					VenusGraphController.UserControllers.TileMainGraph tileMainGraph = (VenusGraphController.UserControllers.TileMainGraph)tile.Controls[0];
					VenusGraphController.UserControllers.TileBaseLineBarGraph tileBaseLineBarGraph = (VenusGraphController.UserControllers.TileBaseLineBarGraph)tileMainGraph.GraphControl;
					tileBaseLineBarGraph.AjustSelectRange();
				}
				if (isCorrectionRange) {
					VenusCommon.MsgBox.Show("GvCalculationWarning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
				}
			}


			// （１）モニタ更新
			// 書き終わり通知専用メソッド
			Action<bool> drawgraph = (bool isCancel) => {

				// モニタ再生成(キャンセル時は、マルチの解析範囲が戻されていることに注意)
				ChannelContext ctxt = SettingData.GetInstance().activePanel;
				// Runs as the ReadAndCalc callback. It reads activePanel at callback time, not at
				// the time AllGraphRefresh was called.
				this.monitorControl1.ChangeActiveTimeGraph(ctxt);
				monitorControl1.MakeLine();

				// （２）タイル再描画
				for (int i = 0; i < this.graphTilePanel.Tiles.Count; i++) {
					Infragistics.Win.Misc.UltraTile tile = this.graphTilePanel.Tiles[i];
					ChannelContext ctxt2 = (ChannelContext)tile.Tag;

					VenusGraphController.UserControllers.TileMainGraph tileMainGraph = (VenusGraphController.UserControllers.TileMainGraph)tile.Controls[0];
					VenusGraphController.UserControllers.TileBaseLineBarGraph tileBaseLineBarGraph = (VenusGraphController.UserControllers.TileBaseLineBarGraph)tileMainGraph.GraphControl;
					// Each tile gets IsCalc cleared and its line rebuilt with zoom cleared, then
					// its header image redrawn.
					tileBaseLineBarGraph.IsCalc = false;
					// 解析描画用処理を優先させたいので、ClearZoomの前にFFT曲線を裏タスクで作ってやる
					tileBaseLineBarGraph.MakeLineWithClearZoom();

					// タイルヘッダ画像
					this.tileHeaderImage(tile, ctxt2.Parameter.IsSync, false);
				}

				// cancel is the captured local set by cancelCheckDrawgraph. After a cancel, the
				// analysis and template follow-ups are skipped.
				if (mode == ProcMode.Analysis && !cancel) {
					AfterAnalysisProc(null,true);

					// タイル返す
					Infragistics.Win.Misc.UltraTile tile = GetActiveTile(SettingData.GetInstance().activePanel);
					tile.Focus();


				} else if (mode == ProcMode.Template && !cancel) {
					Core.Instance.Project.isTemplateLoaded = false;

					//テンプレート読み込み時のサイズ変更再描画処理
					if (Core.Instance.Project.AppSetting.GraphSize == GraphSize.L) {
						// The graph size stored in AppSetting is re-applied by unchecking the
						// matching menu item and calling its size handler.
						this.menuControlSizeLarge.Checked = false;
						this.GraphSizeLargeClick();
					} else if (Core.Instance.Project.AppSetting.GraphSize == GraphSize.M) {
						this.menuControlSizeMiddle.Checked = false;
						this.GraphSizeMiddleClick();
					} else if (Core.Instance.Project.AppSetting.GraphSize == GraphSize.S) {
						this.menuControlSizeSmall.Checked = false;
						this.GraphSizeSmallClick();
					}
				}
				// 作業したGraphControlのモデル情報を削除する
				Core.Instance.Project.DeleteBackUp();

				// After a cancel the analysis tree labels are refreshed, since Restore has put the
				// earlier settings back.
				if (isCancel) {
					mainTreeAnalysis2.RefreshLabel();
				}
				// Calibration, Analysis, GvAnalysis and Axis each show a message. Template and the
				// other modes show none.
				switch (mode) {
					case ProcMode.Calibration:
						VenusCommon.MsgBox.Show("MESSAGE_TEXT_CALIBRATION_RUN", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
						break;
					case ProcMode.Analysis:
						VenusCommon.MsgBox.Show("MESSAGE_TEXT_ANALYZE_START", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
						break;
					case ProcMode.GvAnalysis:
						VenusCommon.MsgBox.Show("MESSAGE_TEXT_ANALYZE_START", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
						break;					
					case ProcMode.Axis:
						VenusCommon.MsgBox.Show("MESSAGE_TEXT_GRAPHLIST_RUN", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
						break;
				}

				// resetEvent is signaled last, after messages and backup deletion, so anything
				// waiting on it sees the finished state.
				resetEvent.Set();
			};


			// 描画開始用の確認メッセージを含めたメソッド
			Action<bool> cancelCheckDrawgraph = (isCancel) => {

				// On cancel, Restore puts back the settings changed before the read, then the
				// graphs are drawn from them.
				if (isCancel) {
					cancel = isCancel;

					// 作業したGraphControlの設定情報を戻し、再生成する
					Core.Instance.Project.Restore();
				}

				drawgraph(isCancel);
			};

			if (mode == ProcMode.Analysis || mode == ProcMode.GvAnalysis || mode == ProcMode.Template) {
				// Analysis, GvAnalysis and Template pass true as the fourth argument. Other modes
				// pass false. All channels are read in both branches.
				DataContextController.ReadAndCalc(VenusCommon.Core.Instance.Project.ChContexts.ToArray(), cancelCheckDrawgraph, ReadMask.Analyze,
					true, false, false, null);
			} else {
				// クリップなどワンキャリブまで処理後に再読み込みして適応
				DataContextController.ReadAndCalc(
					VenusCommon.Core.Instance.Project.ChContexts.ToArray(), cancelCheckDrawgraph, ReadMask.Analyze,
					false, false, false, null);
			}
			// true only means the read was started. The redraw and messages come from the
			// callback.
			return true;
		}

		/// <summary>
		/// 同期グラフ更新処理
		/// </summary>
		private void SyncGraphRefresh(VenusGraphController.UserControllers.MonitorControl monitor) {

			// Refreshes only the active channel and, when it is synced, every other synced
			// channel.
			ChannelContext chcontext = VenusCommon.Controllers.VenusSettingData.GetInstance().activePanel;

			// The tile is found by GetCreateTilesIndex on the active panel, so the active panel
			// must have a tile.
			int tileindex = GetCreateTilesIndex(VenusCommon.Controllers.VenusSettingData.GetInstance().activePanel);
			Infragistics.Win.Misc.UltraTile ultraTile = this.graphTilePanel.Tiles[tileindex];
			VenusGraphController.UserControllers.TileMainGraph tmg = (VenusGraphController.UserControllers.TileMainGraph)ultraTile.Controls[0];
			VenusGraphController.UserControllers.TileBaseLineBarGraph tblg = (VenusGraphController.UserControllers.TileBaseLineBarGraph)tmg.GraphControl;



			// The active channel is always first in the list. Synced partners follow in tile
			// order.
			List<ChannelContext> syncObject = new List<ChannelContext>();
			syncObject.Add(chcontext);

			//同期情報を探る
			if (chcontext.Parameter.IsSync) {
				for (int i = 0; i < this.graphTilePanel.Tiles.Count; i++) {

					ChannelContext ctxt = (ChannelContext)this.graphTilePanel.Tiles[i].Tag;

					//別のUnit
					if (ctxt.Parameter.IsSync && ctxt != chcontext) {

						syncObject.Add(ctxt);
					}
				}
			}

			//FFT範囲もよろしく
			// FFT解析分析範囲変更
			SelectRange selectrange = chcontext.Parameter.TimeGraphCalcRange;
			// A calc range of (0,0) means nothing is set yet and this block is skipped. Otherwise
			// the calc range is reset to the current monitor range, e.g. calc (5,9) with monitor
			// (2,7) becomes (2,7).
			if (selectrange.Start != 0 || chcontext.Parameter.TimeGraphCalcRange.End != 0) {
				//解析条件を今の描画範囲に変更してみる
				chcontext.Parameter.TimeGraphCalcRange = chcontext.Parameter.MonitorSelectRange;
				chcontext.Parameter.ClearTimeGraphCalcRange(chcontext.Parameter.MonitorSelectRange);

				if (chcontext.Parameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT) {
					tblg.AjustSelectRange();
				}
				tblg.IsCalc = false;



				//対になるUnitもよろしく
				if (chcontext.Parameter.IsSync) {
					for (int i = 0; i < this.graphTilePanel.Tiles.Count; i++) {

						ChannelContext ctxt = (ChannelContext)this.graphTilePanel.Tiles[i].Tag;

						// Each synced partner gets the same reset from its own monitor range.
						if (ctxt.Parameter.IsSync && ctxt != chcontext) {
							ctxt.Parameter.TimeGraphCalcRange = ctxt.Parameter.MonitorSelectRange;
							ctxt.Parameter.ClearTimeGraphCalcRange(ctxt.Parameter.MonitorSelectRange);
							// FFT
							if (ctxt.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT) {
								VenusGraphController.UserControllers.TileMainGraph tmainGraph = (VenusGraphController.UserControllers.TileMainGraph)this.graphTilePanel.Tiles[i].Controls[0];
								VenusGraphController.UserControllers.TileBaseLineBarGraph tbarChart = (VenusGraphController.UserControllers.TileBaseLineBarGraph)tmainGraph.GraphControl;
								tbarChart.AjustSelectRange();
							}
						}
					}
				}
			}



			System.Action<bool> drawgraph = (isCancel) => {
				//カーソルをスタート位置に移動
				{
					var pt2 = chcontext.Parameter.TimeGraphCursor;
					// The modified cursor is assigned back, so the change goes through the
					// TimeGraphCursor setter.
					pt2.X = chcontext.GetFirstTimeTicks();
					chcontext.Parameter.TimeGraphCursor = pt2;
				}

				// Every channel that was re-read is redrawn, with IsCalc cleared first.
				foreach (ChannelContext ctxt in syncObject) {
					VenusGraphController.UserControllers.TileBaseLineBarGraph tsb = GetLineBarGraph(ctxt);

					tsb.IsCalc = false;
					tsb.MakeLineWithClearZoom();

				}

				//(3)各種表示更新
				// 表示更新
				if (!monitor.ChContext.Parameter.GvAnalysis.IsEnabled) {
					mainTreeAnalysis2.SetAverageCount(monitor.ChContext.Parameter.Analysis.AverageCount);
				} else {
					mainTreeAnalysis2.SetGvAverageCount(monitor.ChContext.Parameter.GvAnalysis.AverageCount, monitor.ChContext);
				}
				// The tree's average count comes from monitor.ChContext, not chcontext. It shows
				// the Gv count when GvAnalysis is enabled and the Analysis count otherwise.
				this.mainTreeAnalysis2.ViewControls();
				this.mainTreeAnalysis2.EnableAnalysisButton(true);

				//(4)体裁整える
				SettingData.GetInstance().activePanel = chcontext;
				//  分析データのバックアップを削除
				VenusCommon.Core.Instance.Project.DeleteBackUp();
			};
			//(1)表示範囲を再読み込み
			Action<bool> cancelCheckDrawgraph = (isCancel) => {

				// On cancel, Restore resets the ranges. The restored range is pushed to
				// monitorControl1 and, through VenusSynchro, to the synced monitors.
				if (isCancel) {
					VenusCommon.Core.Instance.Project.Restore();

					// リセットされた選択範囲を表示
					monitorControl1.SetRange(chcontext.Parameter.MonitorSelectRange.Start,
						chcontext.Parameter.MonitorSelectRange.End);
					monitorControl1.SetRangeTime(chcontext.Parameter.MonitorSelectRange.Start, chcontext.Parameter.MonitorSelectRange.End);
					VenusCommon.Controllers.VenusSynchro.Instance.SyncMonitorSelectRange(monitorControl1,
						chcontext.Parameter.MonitorSelectRange.Start, chcontext.Parameter.MonitorSelectRange.End);
				}

				drawgraph(isCancel);
			};


			// Only the channels in syncObject are read, not the whole project.
			VenusCore.Gears.Contexts.DataContextController.ReadAndCalc(syncObject.ToArray(), cancelCheckDrawgraph, ReadMask.Analyze,
				true, false, false, null);
		}


		#endregion


		/// <summary>
		/// Run on newly loaded contexts. The first pass only enables GvAnalysis and never disables
		/// it.
		/// </summary>
		private void SetGvAnalyisParameter(List<ChannelContext> contexts) {
			foreach (ChannelContext ctxt in contexts) {
				// Only the first chunk with ID "drameza" is read, and only if it is a
				// DramezaChunk. The product string has a trailing space and must match exactly.
				DramezaChunk dramezaChunk = ctxt.Parameter.OrgFileChunks.Where(chunk => chunk.ChunkID == "drameza").FirstOrDefault() as DramezaChunk;
				if (dramezaChunk != null && dramezaChunk.ProductType == "VX-56WR ") {
					ctxt.Parameter.GvAnalysis.IsEnabled = true;
				}
			}

			// The second pass covers every Gv-enabled context, including ones enabled before this
			// call. Vel maps to RESOURCE_BASIC_MMS, Disp to RESOURCE_BASIC_MM, and any other
			// dimension to RESOURCE_BASIC_MS2.
			foreach (ChannelContext ctxt in contexts) {
				if (ctxt.Parameter.GvAnalysis.IsEnabled) {
					if (ctxt.Parameter.GvAnalysis.Dimensional == Dimmention.Vel) {
						// The second argument is always true here, where other calls pass
						// IsJapanease.
						ctxt.Parameter.CalibrationValue.Unit = m_xml.GetXMLString("RESOURCE_BASIC_MMS", true);
					} else if (ctxt.Parameter.GvAnalysis.Dimensional == Dimmention.Disp) {
						ctxt.Parameter.CalibrationValue.Unit = m_xml.GetXMLString("RESOURCE_BASIC_MM", true);
					} else {
						ctxt.Parameter.CalibrationValue.Unit = m_xml.GetXMLString("RESOURCE_BASIC_MS2", true);
					}
					// The time axis Y unit copies the calibration unit, so the two always match
					// for Gv contexts.
					ctxt.Parameter.Axis.TimeAxisYUnit = ctxt.Parameter.CalibrationValue.Unit;
				}

			}
		}
	}
}
