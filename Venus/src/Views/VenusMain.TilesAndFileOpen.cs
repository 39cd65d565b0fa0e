/*
 * Handles the localized texts of the menus and side bar, the graph tiles on graphTilePanel, and
 * the start of file opening for the main form. Each tile hosts a TileMainGraph and stores its
 * ChannelContext in Tag. Lookup, activation, sync toggling and deletion all find a tile's channel
 * through that Tag. The active channel is kept in VenusSettingData.GetInstance().activePanel.
 * CreateTiles wires the tile's click and dispose handlers, and tile_Disposed unhooks them and
 * releases the tile's images, tooltip and graph. FileOpenMain filters and checks an open order,
 * then either generates graphs or loads temp channels, and sets resetEvent itself whenever graph
 * generation does not start or fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.ViewModel;
using VenusCommon;
using VenusCommon.Controllers;
using static VenusCommon.Controllers.VenusInfo;
using VenusCore.Gears;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;
using VenusCore.Gears.Project.ProductOpen;
using VenusGraphController.UserControllers;
using VenusGraphController.UserControllers.Settings;
using Venus.Properties;
using System.Drawing;

namespace Venus.Views
{
	public partial class VenusMain : Form
	{
		/// <summary>
		/// メニューのコントロールサイズチェックステータスの切替
		/// （指定したもの以外はFALSEに変更する）
		/// </summary>
		/// <param name="menuName">チェック対象のメニュー名</param>
		/// <param name="val">TRUE:チェック状態にする</param>
		private void SettingMenuControlSizeCheckStatus(string menuName,bool val) 
		{
			// Names are compared case-insensitively through ToUpper, and a name that matches none
			// of the three items changes nothing. When val is false, a matching name returns
			// without touching any check state, so this method only ever selects an item and never
			// clears it.
			if(menuName.ToUpper() == menuControlSizeLarge.Name.ToUpper())
			{
				if(val == true)
				{
					menuControlSizeLarge.Checked = true;
					menuControlSizeMiddle.Checked = false;
					menuControlSizeSmall.Checked = false;
				}
				return;
			}
			if(menuName.ToUpper() == menuControlSizeMiddle.Name.ToUpper())
			{
				if(val == true)
				{
					menuControlSizeLarge.Checked = false;
					menuControlSizeMiddle.Checked = true;
					menuControlSizeSmall.Checked = false;
				}
				return;
			}
			if(menuName.ToUpper() == menuControlSizeSmall.Name.ToUpper())
			{
				if(val == true)
				{
					menuControlSizeLarge.Checked = false;
					menuControlSizeMiddle.Checked = false;
					menuControlSizeSmall.Checked = true;
				}
				return;
			}
		}

		/// <summary>
		/// UltraExplorerBarの設定（言語）
		/// </summary>
		private void SettingExplorerBar()
		{

			// Each button's current Text is used as the lookup key into m_xml, so the initial
			// designer texts must be resource keys.
			bool jp = VenusSettingData.GetInstance().IsJapanease;

			// 左側ExplorerBarの各Buttonの表示名を置き換える
			btnTemplateReading.Text = m_xml.GetXMLString(btnTemplateReading.Text, jp);
			btnTemplateEditting.Text = m_xml.GetXMLString(btnTemplateEditting.Text, jp);
			btnTemplateSave.Text = m_xml.GetXMLString(btnTemplateSave.Text, jp);
			btnFileInfo.Text = m_xml.GetXMLString(btnFileInfo.Text, jp);
			btnGraphDelete.Text = m_xml.GetXMLString(btnGraphDelete.Text, jp);

			// ExplorerBarのテキスト変換
			((DockableGroupPane)ultraDockManager1.DockAreas[0]).Panes[0].Text = "";
			((DockableGroupPane)ultraDockManager1.DockAreas[0]).Panes[0].Settings.AllowFloating = DefaultableBoolean.False;
			((DockableGroupPane)ultraDockManager1.DockAreas[0]).Panes[0].Settings.ShowCaption = DefaultableBoolean.False;
			// Group captions are looked up by each group's Key rather than its Text, so they can
			// be localized again after a language change.
			for (int i = 0, cnt = ultraExplorerBar1.Groups.Count; i < cnt; i++)
			{
				ultraExplorerBar1.Groups[i].Text
					= m_xml.GetXMLString(ultraExplorerBar1.Groups[i].Key, jp);
			}
		}

		/// <summary>
		/// テンプレートメニューのテキスト設定
		/// </summary>
		private void SettingTemplate()
		{
			// These controls use fixed resource keys, unlike SettingExplorerBar, which looks up
			// each control's current text.
			bool isjapanese = VenusSettingData.GetInstance().IsJapanease;
			label13.Text = m_xml.GetXMLString("lblTemplateLoad", isjapanese);
			label14.Text = m_xml.GetXMLString("lblTemplateSaveInfo1", isjapanese);
			label15.Text = m_xml.GetXMLString("lblTemplateSaveInfo2", isjapanese);
			grpTemplate.Text = m_xml.GetXMLString("grpTemplate", isjapanese);
			btnTemplateSetting.Text = m_xml.GetXMLString("btnTemplateSetting", isjapanese);
			btnTemplateDelete.Text = m_xml.GetXMLString("btnTemplateDelete", isjapanese);
			btnTemplateBack.Text = m_xml.GetXMLString("btnTemplateBack", isjapanese);
			displayChange.Text = m_xml.GetXMLString("displayChange", isjapanese);
			rdoGraphDisplay.Text = m_xml.GetXMLString("rdoGraphDisplay", isjapanese);
			rdoListDisplay.Text = m_xml.GetXMLString("rdoListDisplay", isjapanese);
			btnAnalysisSettingDisplay.Text = m_xml.GetXMLString("btnAnalysisSettingDisplay", isjapanese);
			btnAxisSettingDisplay.Text = m_xml.GetXMLString("btnAxisSettingDisplay", isjapanese);

		}


		/// <summary>
		/// 指定したグラフキーを持つタイル番号を取得
		/// </summary>
		/// <param name="graphkey"></param>
		/// <returns></returns>
		private int GetCreateTilesIndex(ChannelContext graphkey)
		{
			// -1 means that no tile carries the given context.
			int ret = -1;

			for (int i = 0; i < graphTilePanel.Tiles.Count; i++)
			{
				// Tag is typed as object, so == compares references and only the same
				// ChannelContext instance matches.
				if (graphTilePanel.Tiles[i].Tag == graphkey)
				{
					ret = i;
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// 指定したグラフキーのタイルを表示する
		/// </summary>
		/// <param name="chcontext"></param>
		/// <param name="grapType"></param>
		private void CreateTiles(ChannelContext chcontext, VenusCommon.Controllers.VenusInfo.GraphTypeKey grapType)
		{
			// The graph type is set first so that GraphControl exists as a TileBaseLineBarGraph
			// before the cast. In wizard mode the graph's dock manager is hidden whatever the
			// form's m_IsVisibleDockManager flag says.
			TileMainGraph tmainGraph = new TileMainGraph();
			tmainGraph.SettingGraphTypeControl(grapType, false);
			TileBaseLineBarGraph tblineBarGraph = tmainGraph.GraphControl as TileBaseLineBarGraph;
			tblineBarGraph.IsVisibleDockManager =
				VenusSettingData.GetInstance().IsWizerd ? false : this.m_IsVisibleDockManager;

			UltraTile tmp = new UltraTile();
			tmp.Settings.ShowCloseButton = DefaultableBoolean.False;
			tmp.Control = tmainGraph;
			// GetCreateTilesIndex, ChangeTitleHeader, UpdateSyncFlag and tile_Disposed all read
			// the channel back from this Tag.
			tmp.Tag = chcontext;
			tmp.Settings.ShowStateChangeButton = DefaultableBoolean.False;
			tmp.MouseClick += new MouseEventHandler(tile_MouseClick);
			// A tile without a context gets a header drawn as not synced.
			if (chcontext != null)
			{
				tileHeaderImage(tmp, chcontext.Parameter.IsSync, true);
			}
			else
			{
				tileHeaderImage(tmp, false, true);
			}
			// This subscription and the MouseClick one are removed again in tile_Disposed.
			tmp.Disposed += new EventHandler(tile_Disposed);
			graphTilePanel.Tiles.Add(tmp);
		}
		/// <summary>
		/// Reverses the wiring done for a tile: it detaches the parameter PropertyChanged handler
		/// added when DeleteGraphTiles refills the panel, and clears Tag and the tile's own
		/// handlers. It then disposes the header images and the tooltip kept in dicToolTip, removes
		/// the graph event handlers and disposes the hosted control.
		/// </summary>
		private void tile_Disposed(object sender, EventArgs e)
		{
			var tile = sender as UltraTile;
			if (tile != null)
			{
				if (tile.Tag != null)
				{
					var chctx = tile.Tag as ChannelContext;
					chctx.Parameter.PropertyChanged -= ChContextParameter_PropertyChanged;
				}
				tile.Tag = null;
				tile.MouseClick -= tile_MouseClick;
				tile.Disposed -= tile_Disposed;
				if (tile.Settings.HeaderAppearance.ImageBackground != null)
				{
					// The background bitmap is disposed and the appearance reference cleared so
					// the header no longer points at a released bitmap.
					var b = (Bitmap)tile.Settings.HeaderAppearance.ImageBackground;
					b.Dispose(); b = null;
					tile.Settings.HeaderAppearance.ImageBackground = null;
				}
				if (tile.Settings.HeaderAppearance.Image is Image)
				{
					var i = (Image)tile.Settings.HeaderAppearance.Image;
					// The image is detached from the appearance before it is disposed.
					tile.Settings.HeaderAppearance.Image = null;
					i.Dispose();
				}
				if (dicToolTip.ContainsKey(tile))
				{
					dicToolTip[tile].Dispose();
					dicToolTip.Remove(tile);
				}
				// The first child control is expected to be the TileMainGraph that CreateTiles
				// placed in the tile.
				if (tile.Controls.Count > 0)
				{
					var maingraph = (TileMainGraph)tile.Controls[0];
					var graph = (TileBaseLineBarGraph)maingraph.GraphControl;

					graph.ChangeMarkerMode -= VenusMain_ChangeMarkerMode;
					graph.ChangeAnalysisRange -= VenusMain_ChangeAnalysisRange;
					graph.ChangeActiveGraph -= VenusMain_ChangeActiveGraph;
					graph.menuGraphClick -= VenusMain_menuGraphClick;
					graph.DuplicateGraph -= VenusMain_DuplicateGraph;
					graph.menuGraphEnableChange -= VenusMain_menuGraphEnableChange;
					graph.ChangePoaRange -= VenusMain_ChangePoaRange;
					tile.Controls[0].Dispose();
				}
			}
		}

		/// <summary>
		/// 選択したグラフの削除
		/// </summary>
		/// <param name="index"></param>
		public void DeleteGraphTiles(int index,  int addFileNum = 1)
		{
			// The sync state is read before any tile is deleted and is used later to restore sync
			// mode.
			var isSync = VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.IsSync;


			// v2.2.1.15 v5.4.5対応：
			// マルチ・ファイルの場合の削除対象ファイルリストを使ってタイルの削除を行うように変更
			// →マルチ・ファイルの場合に4つ分削除しようとするバグの対応
			List<string> fileHashList = new List<string>();

			// Walks the contexts from index and collects distinct HashName values until addFileNum
			// files are found or the array ends. Example: index 2 and addFileNum 2, where contexts
			// 2 and 3 share hash H and context 4 has K; then H and K are collected and DeleteTiles
			// runs twice, not three times.
			for (int i = index; fileHashList.Count < addFileNum; i++)
			{
				if (VenusCommon.Core.Instance.Project.ChContexts.Length <= i)
					break;

				var fileHashStr = VenusCommon.Core.Instance.Project.ChContexts[i].Parameter.HashName;
				if (!fileHashList.Contains(fileHashStr))
				{
					fileHashList.Add(fileHashStr);
				}
			}
			
			foreach (var hash in fileHashList)
			{
				DeleteTiles(hash);
			}

			var remainFilesHashes = VenusCommon.Core.Instance.Project.ChContexts.Where(x => x.IsLoaded).SelectMany(x => x.Parameter.Files.Select(z => z.FileInfo.Name)).Distinct().ToArray();

			DeleteGraphflg = true;

			int graphNum = graphTilePanel.Tiles.Count;

			// Refills the panel to four tiles. Each new tile takes the context at the same
			// position, binds its data, stays disabled and fixed in place, and subscribes to
			// parameter changes, which tile_Disposed detaches later.
			if (graphNum < 4)
			{
				for (int i = graphNum; i < 4; i++)
				{
					CreateTiles(VenusCommon.Core.Instance.Project.ChContexts[i], VenusCommon.Controllers.VenusInfo.GraphTypeKey.Wazto);
					var maingraph = (TileMainGraph)graphTilePanel.Tiles[i].Controls[0];
					var graph = (TileBaseLineBarGraph)maingraph.GraphControl;
					graph.SettingData(VenusCommon.Core.Instance.Project.ChContexts[i]);
					graphTilePanel.Tiles[i].Enabled = false;
					graphTilePanel.Tiles[i].AllowMoving = false;
					graphTilePanel.Tiles[i].Visible = true;

					VenusCommon.Core.Instance.Project.ChContexts[i].Parameter.PropertyChanged += ChContextParameter_PropertyChanged;
				}
			}
			
			// グラフが表示されているかどうか
			if (VenusCommon.Core.Instance.Project.ChContexts[0].IsLoaded)
			{
				// v5.2.5 閉じて開こうとしても、フラグが変わっていない場合はダメ
				VenusSettingData.GetInstance().activePanel = null;

				// When the first channel is still loaded, the first tile becomes the active graph.
				UltraTile tile = graphTilePanel.Tiles[0];
				ChangeActiveGraph(tile, false, 1, true, false);

				// ADD 2016/06/15 A7 移行
				// メインコントロール再描画
				monitorControl1.FormatcmbGaphInfo(CommonConst.MONITOR_GRAPH_MODE.GRAPH_WAZA_VIEW, VenusSettingData.GetInstance().activePanel);

				// 何かしらのWizerdアクセスがあった場合にSYNCモードを維持するための処理
				if (isSync)
				{
					// Only the first loaded context that is still synced is passed to
					// UpdateSyncFlag with its current true flag, which re-runs the sync range
					// setup once. The loop then stops.
					for (int i = 0; i < VenusCommon.Core.Instance.Project.ChContexts.Length; i++)
					{
						if (VenusCommon.Core.Instance.Project.ChContexts[i].IsLoaded)
						{
							if (VenusCommon.Core.Instance.Project.ChContexts[i].Parameter.IsSync)
							{
								UpdateSyncFlag(graphTilePanel.Tiles[i], false, VenusCommon.Core.Instance.Project.ChContexts[i].Parameter.IsSync);
								break;
							}
						}
					}
				}
				menuDisplayGraphListPanel.PerformClick();
			}
			else
			{
				// ADD 2016/06/15 A7 移行のため追加
				// カーソル削除
				monitorControl1.DeleteLine();

				// With no loaded first channel the screen returns to its no-data state: the header
				// is drawn white, the graph size set to small, the menus disabled and the project
				// and save flags cleared.
				UltraTile tile = graphTilePanel.Tiles[0];
				tile.Settings.HeaderAppearance.BackColor = Color.White;
				VenusSettingData.GetInstance().activePanel = null;

				menuDisplayGraphListPanel.PerformClick();

				// ADD S 2016/06/15 A7 移行
				// グラフ表示サイズを小に設定
				menuControlSizeSmall.PerformClick();
				// DockManagerを表示しないに設定
				if (m_IsVisibleDockManager == false)
				{
					menuControlVisibleCalcResults.PerformClick();
				}
				// メニューを無効化する
				MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.SCREEN_STATUS_NOT_FILE);

				// ADD E 2016/06/15 A7 移行
				btnGraphDelete.Enabled = false;
				btnFileInfo.Enabled = false;
				this.m_bIsProjectExist = false;
				this.m_bIsSaveFlag = false;
				isSettingPanelVisible = true;
				toolStrip1.Visible = true;
				MainDisplaySetting(displayPattern.NotData);
				// ADD S 2016/07/13 自動処理（プロトコル調整用）
				monitorControl1.ResetZoom();
				// ADD E 2016/07/13 自動処理（プロトコル調整用）
			}
			// v2.2.1.17 v5.4.7対応：ファイル変更・削除・追加直後に走る処理
			mainTreeGraphList2.ReMakeGraphList();	// このままだとエラー・チャンネルに対して1:1対応された状態が保存されないため
			// The graph list is rebuilt after the tile changes, then its active row follows
			// activePanel, which is null on the no-data path.
			mainTreeGraphList2.SetActiveRow(VenusSettingData.GetInstance().activePanel);
			mainTreeGraphList2.Refresh();

			// Forces a full garbage collection after the tiles and graph controls have been
			// released.
			GC.Collect();
		}

		/// <summary>
		/// タイルがクリックされた際の処理。
		/// このイベントはグラフ描画領域内でのクリックは発生しない
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void tile_MouseClick(object sender, MouseEventArgs e)
		{
			// Only left clicks are handled. Clicks inside the graph drawing area never reach this
			// handler.
			if (e.Button == MouseButtons.Left)
			{
				UltraTile tile = (UltraTile)sender;
				int xPos = e.X;

				// 左端フレーム以外のクリック(グラフのアクティビティ変更)
				if (xPos >= 16)
				{
					// A click at X 16 or more activates the tile. A click below 16 lands on the
					// left frame strip and toggles sync instead, so for example X=10 toggles and
					// X=40 activates.
					ChangeActiveGraph(tile, false, 1, true, false);
				}
				else // フレーム部分をクリックしたら
				{
					// v1.3.4.1: 左のチェックボタンのクリック時の処理ではActiveグラフ（黄枠）にならない。
					var context = (ChannelContext)tile.Tag;
					UpdateSyncFlag(tile, false, !context.Parameter.IsSync);
				}

			}
		}

		/// <summary>
		/// After a resize, focus moves to the tile whose Tag is the active channel. The object cast
		/// makes the null test a plain reference check.
		/// </summary>
		void graphTilePanel_Resize(object sender, EventArgs e)
		{
			if ((object)VenusSettingData.GetInstance().activePanel != null)
			{
				if (graphTilePanel.Tiles.Count > 0)
				{
					var activechctx = VenusSettingData.GetInstance().activePanel;
					foreach (UltraTile tile in graphTilePanel.Tiles)
					{
						if (tile.Tag != activechctx)
							continue;
						tile.Focus();
						break;
					}
				}
			}
		}

		/// <summary>
		/// チェック時の各処理
		/// </summary>
		/// <param name="tile"></param>
		/// <param name="isTextUpdate"></param>
		/// <param name="isSync"></param>
		private void UpdateSyncFlag(UltraTile tile, bool isTextUpdate, bool isSync)
		{
			// Order matters here. Ranges that do not overlap are rejected before anything changes.
			// The project is backed up before the sync flag changes so an edit can be rolled back.
			// The new range is then checked for points and the flag is reverted if it has none,
			// and the synchro sync runs last.
			var context = (ChannelContext)tile.Tag;
			if (context == null) return;

			if (isSync == true && VenusSynchro.Instance.IsIntersectionRange(context) == false)
			{
				MessageBox.Show(this,
					m_xml.GetXMLString(
						"MESSAGE_TEXT_FAILURE_SYNC",
						VenusSettingData.GetInstance().IsJapanease),                            //「メッセージ文章」
					m_xml.GetXMLString(
						"MESSAGE_TITLE_FAILURE_SYNC",
						VenusSettingData.GetInstance().IsJapanease),                            //「メッセージ題名」
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				return;
			}

			// SYNC対象チャンネルが変更されるので、編集時のroll backのための処理
			VenusCommon.Core.Instance.Project.BackUp();
			tileHeaderImage(tile, isSync, isTextUpdate);

			mainTreeGraphList2.SetSyncrhoImage(context.Parameter.GraphName, isSync);
			// The flag is set before the intersection range is computed, and it is reverted below
			// if that range contains no points.
			context.Parameter.IsSync = isSync;
			// SYNCモード時範囲エラーの防止
			var range = VenusSynchro.Instance.CalculationIntersectionRange(context);

			// When DispFormatTime is 1, both ends are shifted back by the channel's BaseTime
			// ticks. Example: a start of BaseTime.Ticks + 500 becomes 500.
			var start = range.Start;
			var end = range.End;

			// timeのとき
			if (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 1)
			{
				// 波形の時間
				start -= context.Parameter.BaseTime.Ticks;
				end -= context.Parameter.BaseTime.Ticks;
			}

			if (isSync == true)
			{
				bool ret = VenusCommon.CommonFunction.GetInstance().IsPointInRange(context,
					context.Parameter.ToCalcParameter(context.Project),
					start, end, false, false, false);
				if (ret == false)
				{
					bool isjpn = VenusSettingData.GetInstance().IsJapanease;
					MessageBox.Show(this,
						m_xml.GetXMLString("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", isjpn),
						m_xml.GetXMLString("MESSAGE_TITLE_COMMON", isjpn),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					// Undoing the failed switch flips IsSync back, then the tree image and tile
					// header are redrawn from the restored value.
					context.Parameter.IsSync = !isSync;

					// v5.2.5 SYNCボタンの戻し
					mainTreeGraphList2.SetSyncrhoImage(context.Parameter.GraphName, context.Parameter.IsSync);
					tileHeaderImage(tile, context.Parameter.IsSync, isTextUpdate);
					return;
				}
			}

			VenusSynchro.Instance.SyncIntersectionRange(
				context,
				start,
				end,
				isCancel =>
				{
					// On cancel the tree image and header are redrawn from
					// context.Parameter.IsSync. The callback does not change the flag itself.
					if (isCancel)
					{
						// v5.2.5 SYNCボタンの戻し
						mainTreeGraphList2.SetSyncrhoImage(context.Parameter.GraphName, context.Parameter.IsSync);
						tileHeaderImage(tile, context.Parameter.IsSync, isTextUpdate);
					}
				});
		}

		/// <summary>
		/// Marks the tile whose Tag is chcontext as active with a blue header, stores the context
		/// as activePanel and rebuilds the analysis settings from its parameter. Every other tile
		/// is drawn white. A null context changes nothing.
		/// </summary>
		private void ChangeTitleHeader(ChannelContext chcontext)
		{
			for (int i = 0; i < graphTilePanel.Tiles.Count; i++)
			{
				UltraTile tile = graphTilePanel.Tiles[i];

				if (chcontext != null)
				{
					// Activeグラフの変更
					if (tile.Tag == chcontext)
					{
						// Active化
						tile.Settings.HeaderAppearance.BackColor = Color.CornflowerBlue;
						VenusSettingData.GetInstance().activePanel = chcontext;

						// Activeになったグラフのパラメタで解析設定の画面を更新する
						mainTreeAnalysis2.SetParameter(new SettingManager(chcontext.Parameter));
						mainTreeAnalysis2.ViewControls();
					}
					else
					{
						// 非Active化
						tile.Settings.HeaderAppearance.BackColor = Color.White;
					}
				}
			}
		}

		private bool IsSameFile(Parameter[] parameter)
		{
			// Incoming parameters without a GraphName are ignored. The remaining ones are compared
			// by position with the loaded contexts, both sorted by No. Example: two named
			// parameters against three loaded channels fail at the length check.
			var channel = parameter.Where(x => !String.IsNullOrEmpty(x.GraphName)).OrderBy(x => x.No).ToArray();
			var otm = VenusCommon.Core.Instance.Project.ChContexts.Where(x => x.IsLoaded).OrderBy(x => x.Parameter.No).ToArray();
			if (channel.Length != otm.Length)
			{
				return false;
			}
			for (int i = 0; i < channel.Length; i++)
			{
				if (channel[i].SamplingRate != otm[i].Parameter.SamplingRate)
				{
					return false;
				}
			}
			for (int i = 0; i < channel.Length; i++)
			{
				// These two tests together require that GvAnalysis.IsEnabled is equal on both
				// sides.
				if (channel[i].GvAnalysis.IsEnabled == true && otm[i].Parameter.GvAnalysis.IsEnabled == false)
				{
					return false;
				}
				if (channel[i].GvAnalysis.IsEnabled == false && otm[i].Parameter.GvAnalysis.IsEnabled == true)
				{
					return false;
				}
			}
			return true;
		}

		private bool IsSameTemplate(IOpenFileOrder order)
		{
			////取り入れTemplateのサンプリングレート数計算
			int numRateSampling = 0;
			// Counts the contexts whose sampling rate is positive, meaning the channels the
			// current template already fills.
			foreach (var d in VenusCommon.Core.Instance.Project.ChContexts)
			{
				if (d.Parameter.SamplingRate > 0)
					numRateSampling++;
			}

			var groupFiles = VenusCore.Gears.Project.Project.GetLoadFileInfo(order.FilePathList().ToArray(),order.FileSort);
			//表示されているサンプリングとファイルのサンプリングの比較チェック
			int i = 0;
			int chIndex = 0;
			foreach (var gro in groupFiles)
			{
				//総時間もここで
				var l = gro.GrpFiles.Select(f =>
				{
					// Each file's header is read inside the projection and the reader is disposed
					// right away. ToArray makes all reads happen at this point.
					using (var reader = new WavFileReader(f))
					{
						reader.ReadHeader();
						// A file without a Drameza chunk gets a default chunk with an empty
						// product type, so the check below treats it as not matching the compared
						// type.
						return new { bitrate = reader.FmtChunk.BitPerSample, rate = reader.FmtChunk.SamplingRate, chNum = reader.FmtChunk.ChannelCount, time = reader.TotalTime, sample = reader.TotalSamples, reader.DramezaChunk.ToMaybe().Return(new DramezaChunk(string.Empty, 0u)).ProductType };
					}
				}).ToArray();

				foreach (var x in l)
				{
					// Every channel of the file is matched to the next context in order. The check
					// fails if the contexts run out, or if the product type disagrees with that
					// context's GvAnalysis state: enabled channels need the fixed product literal,
					// which includes a trailing space, and disabled channels must not have it.
					for (int j = 0; j < x.chNum; j++)
					{
						//v3.3取り込みチャンネル数がタイル上限を超えた場合はエラー
						if (VenusCommon.Core.Instance.Project.ChContexts.Count() <= chIndex)
						{
							return false;
						}
						//WR判定
						if ((
							VenusCommon.Core.Instance.Project.ChContexts[chIndex].Parameter.GvAnalysis.IsEnabled == true
							&& x.ProductType != "VX-56WR ")
							|| (VenusCommon.Core.Instance.Project.ChContexts[chIndex].Parameter.GvAnalysis.IsEnabled == false
							&& x.ProductType == "VX-56WR "))
						{
							return false;
						}

						chIndex++;
					}

					// Only the context at i, the first channel of this file, has its rate
					// compared, and i then advances by the file's channel count. Example: rates
					// [48000, 48000, 0, 0] give a count of 2; one stereo 48000 file moves i from 0
					// to 2 and the result is true.
					if (i < numRateSampling)
					{
						//比較をしていても現在のサンプリングレートのチャンネルしか調べない
						if (VenusCommon.Core.Instance.Project.ChContexts[i].Parameter.SamplingRate != x.rate)
						{
							return false;
						}
						i += x.chNum;
					}
					else
					{
						return false;
					}
				}
			}
			// The files must fill exactly the channels that already have a sampling rate, no
			// fewer.
			if (i != numRateSampling)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Handles a drop or open request. Only supported files are kept, an empty order returns
		/// without a message, and a restricted WAV set shows an error. The wait cursor is restored
		/// in finally on every path.
		/// </summary>
		private void FileOpenMain(IOpenFileOrder order, bool isTempLoad)
		{
			try
			{
				// v4.7.0 ドラッグ＆ドロップした .wav のファイルにマーカーグループ情報が記録されているものがあった場合、表示されない不具合の処理
				order = ToReorder(order);

				if (order.FileAndMarkers.Count() == 0)
				{
					return;
				}

				if (!CanOpenWAV(order))
				{
					VenusCommon.MsgBox.Show("MESSAGETEXT_WAV_RESTRICTED", MessageBoxButtons.OK, MessageBoxIcon.Error, "");
					return;
				}
				this.Cursor = Cursors.WaitCursor;
				if (!isTempLoad)
				{
					// PreGenerationGraphs may change isSamePreTemplate through ref. It returns the
					// tile index where new graphs start, and a negative value means nothing is
					// generated, so resetEvent is set here instead.
					bool isSamePreTemplate = VenusCommon.Core.Instance.Project.isTemplateLoaded;

					generatingGraphs = true;
					int topOfAppendingIndex = PreGenerationGraphs(order, ref isSamePreTemplate);

					if (0 <= topOfAppendingIndex)
					{
						GenerationGraphs(
							topOfAppendingIndex,
							order.FileAndMarkers.Count(),
							isSamePreTemplate,
							null,
							null);
					}
					else
					{
						resetEvent.Set();
					}

				}
				else
				{
					// A temp load adds channels to the project without creating graphs, and passes
					// them to AddTempChannels only when it has subscribers.
					var chs = VenusCommon.Core.Instance.Project.LoadTempFile(order);

					if (AddTempChannels != null)
					{
						AddTempChannels(chs);
					}
				}
			}
			catch (OutOfMemoryException ex)
			{
				// Out-of-memory gets its own localized warning. Both catch blocks set resetEvent,
				// just as the path that generates no graphs does.
				this.TraceLog(ex);

				MsgBox.Show(
					"MESSAGE_TEXT_OUT_OF_MEMORY_EXCEPTION",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning,
					"");
				resetEvent.Set();
			}
			catch (Exception ex)
			{
				this.TraceLog(ex);
				MessageBox.Show(ex.ToString());
				resetEvent.Set();
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// 対応しているファイルのみで読み込み指示を作り直す
		/// </summary>
		/// <param name="order"></param>
		/// <returns></returns>
		private IOpenFileOrder ToReorder(IOpenFileOrder order)
		{
			// Keeps the order's kind: additional-open orders are rebuilt as
			// AdditionalOpenFileOrder and all others as OpenFileOrder. Both keep ReadMode and
			// FileSort and replace FileAndMarkers with the filtered supported files.
			return order.ToCaseOf()
				.Match<IAdditionalOpenFileOrder, IOpenFileOrder>(o => new AdditionalOpenFileOrder
				{
					ReadMode = ((IOpenFileOrder)o).ReadMode,
					FileAndMarkers = FilteredSuportedFiles(o),
					FileSort = order.FileSort
				})
				.Return(o => new OpenFileOrder
				{
					ReadMode = o.ReadMode,
					FileAndMarkers = FilteredSuportedFiles(o),
					FileSort = o.FileSort
				});
		}
	}
}
