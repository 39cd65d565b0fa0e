/*
 * Builds and refreshes the graph tiles of the main window and the state behind them. DefaultLoad
 * resets the project to four empty channel tiles. GenerationGraphs marks newly added channels as
 * synchronised and adds their tiles. It then hands reading and calculation to
 * DataContextController, whose callback enables the tiles and draws their graphs. Event handlers
 * forward graph, range and marker changes between the tiles, the monitor control and the analysis
 * tree. tileHeaderImage composes each tile header from icons and shortened text. The
 * generatingGraphs flag and resetEvent are shared state: every path out of GenerationGraphs clears
 * the flag and signals the event.
 */
namespace Venus.Views
{
    #region Includes
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Infragistics.Win;
    using Infragistics.Win.Misc;

    using VenusCommon;
    using VenusCommon.Controllers;
    using static VenusCommon.Controllers.VenusInfo;
    using VenusCore.Gears;
    using VenusCore.Gears.Contexts;
    using VenusCore.Gears.Parameters;
    using VenusDialogController;
    using VenusGraphController.UserControllers;

    #endregion

    public partial class VenusMain
    {
        /// <summary>
        /// Resets the window to four blank, disabled channel tiles. The tile loop below indexes
        /// ChContexts[0] to ChContexts[3] after the deletion, so the project must still expose at
        /// least four contexts at that point.
        /// </summary>
        private void DefaultLoad()
        {
            foreach (var ctx in Core.Instance.Project.ChContexts)
            {
                Core.Instance.Project.DeleteContext(ctx);
            }

            // Clear 
            for (int i = graphTilePanel.Tiles.Count - 1; i >= 0; i--)
            {
                graphTilePanel.Tiles.RemoveAt(i,true);
            }

            // CHの数だけ作る
            if (graphTilePanel.Tiles.Count < 4)
            {
                // After the clearing loop Count is 0, so this creates tiles 0 to 3, one per
                // context. The cast on the next lines assumes CreateTiles appended the new tile at
                // index j.
                for (int j = graphTilePanel.Tiles.Count; j < 4; j++)
                {
                    this.CreateTiles(Core.Instance.Project.ChContexts[j], GraphTypeKey.MainGraph);
                    var tile = (TileMainGraph)((UltraTile)this.graphTilePanel.Tiles[j]).Controls[0];
                    var mainGraph = (TileBaseLineBarGraph)tile.GraphControl;
                    mainGraph.SettingData(Core.Instance.Project.ChContexts[j]);

                    ((UltraTile)graphTilePanel.Tiles[j]).Enabled = false;
                    ((UltraTile)graphTilePanel.Tiles[j]).AllowMoving = false;
                    ((UltraTile)graphTilePanel.Tiles[j]).Visible = true;

                    // Lets the window react to parameter changes of this channel; tiles added in
                    // GenerationGraphs are wired the same way.
                    Core.Instance.Project.ChContexts[j].Parameter.PropertyChanged += this.ChContextParameter_PropertyChanged;
                }
            }

            // The graph list is rebuilt from the new tiles before the active row is restored.
            // Small size is then applied to the fresh layout.
            this.mainTreeGraphList2.ReMakeGraphList();
            this.mainTreeGraphList2.SetActiveRow(VenusCommon.Controllers.VenusSettingData.GetInstance().activePanel);
            this.GraphSizeSmallClick();
        }

        /// <summary>
        /// Starts reading and calculating the channels from addIndex onward, after making sure
        /// every channel has a tile. The callback passed to ReadAndCalc finishes the work: it
        /// enables the tiles, draws the graphs, clears generatingGraphs and sets resetEvent. Errors
        /// raised before or during the ReadAndCalc call are caught here and do the same release.
        /// </summary>
        private void GenerationGraphs(
            int addIndex,
            int addFileNum,
            bool isTemplateLoaded,
            IEnumerable<IAdditionalReadAndCalc> additionalReadAndCalc = null,
            Action<bool> generatedCallback = null)
        {
            try
            {

                // Set for the whole generation. It is cleared in the load callback, or in either
                // catch block when an exception is thrown first.
                this.generatingGraphs = true;

                this.MenuCallEnableEvent(
                    VenusCommon.CommonConst.SCREEN_STATUS_TYPE.PROCESS_END_SCREEN_INIT_TIME);

                var init = true;

                // A new sync group is formed only if no earlier channel is synchronised. Example:
                // with addIndex 2 and channel 1 already IsSync, init becomes false and the new
                // channels keep their sync state.
                for (var i = 0; i < addIndex; i++)
                {
                    if (Core.Instance.Project.ChContexts[i].Parameter.IsSync)
                    {
                        init = false;
                        break;
                    }
                }

                this.SetGvAnalyisParameter(
                    Core.Instance.Project.ChContexts.Where(chContext => chContext.Parameter.GvAnalysis.IsEnabled).ToList());

                if (init)
                {
                    var hash = "";
                    // Synchronises a run of loaded channels that share the same HashName. Unloaded
                    // channels are skipped, and the loop stops at the first loaded channel whose
                    // hash differs. Example: loaded hashes A, A, B from addIndex mark the first
                    // two IsSync and stop at the third.
                    for (var i = addIndex; i < Core.Instance.Project.ChContexts.Length; i++)
                    {
                        if (!Core.Instance.Project.ChContexts[i].IsLoaded)
                        {
                            continue;
                        }

                        if (!string.IsNullOrEmpty(hash) && hash != Core.Instance.Project.ChContexts[i].Parameter.HashName)
                        {
                            break;
                        }

                        Core.Instance.Project.ChContexts[i].Parameter.IsSync = true;

                        // The intersection range comes back in absolute ticks.
                        var range = VenusSynchro.Instance.CalculationIntersectionRange(Core.Instance.Project.ChContexts[i]);

                        var start = range.Start;
                        var end = range.End;

                        // In relative-time display, the channel's BaseTime ticks are subtracted,
                        // so the range counts from the channel's own start.
                        if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 1) // 相対時間
                        {
                            start -= Core.Instance.Project.ChContexts[i].Parameter.BaseTime.Ticks;
                            end -= Core.Instance.Project.ChContexts[i].Parameter.BaseTime.Ticks;
                        }

                        // The range is converted to a sample range against the channel's BaseTime
                        // and then back to ticks. The round trip result is stored as the monitor
                        // intersection range.
                        var iRangeSamp = VenusSynchro.Instance.GetConversionIRange(
                            Core.Instance.Project.ChContexts[i].Parameter.BaseTime,
                            Core.Instance.Project.ChContexts[i].Parameter.BaseTime,
                            start,
                            end);

                        var iRangeTicks = VenusSynchro.Instance.GetIRangeFromTicks(
                            Core.Instance.Project.ChContexts[i].Parameter.BaseTime,
                            iRangeSamp.Start,
                            iRangeSamp.End);

                        Core.Instance.Project.ChContexts[i].Parameter.MonitorIntersectionRange = iRangeTicks;

                        // Remembering the first synchronised hash is what makes the check at the
                        // top of the loop end the run.
                        hash = Core.Instance.Project.ChContexts[i].Parameter.HashName;
                    }
                }

                // 4 枚目を超えて追加されたチャンネルにもタイルとグラフ一覧の行を作る（テンプレート適用と同様）
                for (var i = this.graphTilePanel.Tiles.Count; i < Core.Instance.Project.ChContexts.Length; i++)
                {
                    this.AddTiles(i, Core.Instance.Project.ChContexts[i], Core.Instance.Project.ChContexts[i].Parameter.Analysis.TimeAnalysisType);
                    Core.Instance.Project.ChContexts[i].Parameter.PropertyChanged += this.ChContextParameter_PropertyChanged;
                    this.mainTreeGraphList2.ReMakeGraphList();
                    this.mainTreeGraphList2.SetActiveRow(VenusSettingData.GetInstance().activePanel);
                }

                // Whichever size is checked is unchecked and its click handler called again. This
                // re-applies the current size to a layout that may now hold extra tiles.
                if (this.menuControlSizeLarge.Checked)
                {
                    this.menuControlSizeLarge.Checked = false;
                    this.GraphSizeLargeClick();
                }
                else if (this.menuControlSizeMiddle.Checked)
                {
                    this.menuControlSizeMiddle.Checked = false;
                    this.GraphSizeMiddleClick();
                }
                else if (this.menuControlSizeSmall.Checked)
                {
                    this.menuControlSizeSmall.Checked = false;
                    this.GraphSizeSmallClick();
                }

                // Runs once ReadAndCalc completes. The isLoadCancel argument is not inspected, so
                // tiles are finished and the waiter released in every case.
                Action<bool> callback = isLoadCancel =>
                {
                    // モニタ画面横線表示（PreMakeLine で準備した線を読み込んだデータで描く）
                    this.monitorControl1.MakeLine(true);

                    // 読み込んだチャンネルのタイルを有効にしてグラフを作る（プロジェクト読込と同様）
                    foreach (var tile in this.graphTilePanel.Tiles.OfType<UltraTile>().Where(t => ((ChannelContext)t.Tag).IsLoaded))
                    {
                        // Only tiles whose ChannelContext reports IsLoaded are enabled and
                        // redrawn. The header is rebuilt with the channel's current sync state and
                        // text.
                        tile.Enabled = true;
                        this.tileHeaderImage(tile, ((ChannelContext)tile.Tag).Parameter.IsSync, true);
                        ((TileMainGraph)tile.Control).MakeGraphData(false, (ChannelContext)tile.Tag);
                    }
                    // 先頭の追加チャンネルをアクティブにして設定パネルへパラメータを渡す
                    this.ChangeTitleHeader(Core.Instance.Project.ChContexts[addIndex]);

                    // ファイル情報・グラフ削除ボタンを活性にする（プロジェクト読込と同様）
                    this.btnGraphDelete.Enabled = true;
                    // The screen status is set after the buttons, leaving the menus in the
                    // post-init state once data is in.
                    this.btnFileInfo.Enabled = true;

                    this.MenuCallEnableEvent(
                        VenusCommon.CommonConst.SCREEN_STATUS_TYPE.PROCESS_END_SCREEN_INIT_TIME);

                    // Clearing the flag and setting resetEvent last means anything waiting on the
                    // event sees a fully built screen.
                    this.generatingGraphs = false;
                    this.resetEvent.Set();
                };

                // The monitor is bound to the first added channel. PreMakeLine prepares the lines
                // that MakeLine in the callback draws once the data is read.
                this.monitorControl1.SettingData(
                    VenusCommon.CommonConst.MONITOR_GRAPH_MODE.WAVEFORM_AND_SYNCWAVE, Core.Instance.Project.ChContexts[addIndex]);

                this.monitorControl1.PreMakeLine(Core.Instance.Project.ChContexts[addIndex]);

                // The new channels are analysed, calculated and get their cursor values; the
                // extra read and calc steps (cache copies) run before them.
                var readMask = ReadMask.ALL;
                
                // Channels before addIndex are not read here.
                DataContextController.ReadAndCalc(
                    Core.Instance.Project.ChContexts.Skip(addIndex).ToArray(),
                    callback,
                    readMask,
                    true,
                    false,
                    true,
                    additionalReadAndCalc);

            }
            catch (OutOfMemoryException ex)
            {
                // Out-of-memory gets a localised message by key instead of the raw exception text.
                Extensions.TraceLog(this, ex);

                MsgBox.Show(
                    "MESSAGE_TEXT_OUT_OF_MEMORY_EXCEPTION",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation,
                    string.Empty);

                // Releases waiters and clears the flag, since the load callback will not run on
                // this path.
                this.resetEvent.Set();
                this.generatingGraphs = false;

            }
            catch (Exception ex)
            {
                Extensions.TraceLog(this, ex);

                // Any other exception is shown with its full text before the same release as
                // above.
                System.Windows.Forms.MessageBox.Show(ex.ToString());

                this.resetEvent.Set();
                this.generatingGraphs = false;
            }
        }

        #region 振動解析アプリイベント

        /// <summary>
        /// ポインタ範囲変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        void VenusMain_ChangePoaRange(
            object sender,
            double min,
            double max)
        {
            // Passes the pointer range straight to the analysis tree; nothing else is updated
            // here.
            this.mainTreeAnalysis2.SetPoa(min, max);
        }

        /// <summary>
        /// 有意なグラフ切り替えボタンの有効化
        /// </summary>
        /// <param name="sender"></param>
        void VenusMain_menuGraphEnableChange(object sender)
        {
            // Every tile's graph updates its sync menu items from the same sender. The chcontext
            // read is not used further.
            for (int i = 0; i < this.graphTilePanel.Tiles.Count; i++)
            {
                var chcontext = (ChannelContext)this.graphTilePanel.Tiles[i].Tag;
                var tile = (TileMainGraph)this.graphTilePanel.Tiles[i].Controls[0];
                var mainGraph = (TileBaseLineBarGraph)tile.GraphControl;

                mainGraph.SyncMenuItemEnable(sender);
            }
        }

        void VenusMain_menuGraphClick(
            object sender,
            ArrayList param)
        {
            // Routes the click to the graph of the active panel. It relies on GetActiveTile
            // finding a tile for activePanel, because the result is dereferenced at once.
            var tile = (TileMainGraph)this.GetActiveTile(VenusCommon.Controllers.VenusSettingData.GetInstance().activePanel).Controls[0];
            var mainGraph = (TileBaseLineBarGraph)tile.GraphControl;

            mainGraph.menuGraphClickBase(sender, param);
        }

        /// <summary>
        /// Activates the tile that belongs to chcontext, passing the given index and isOnChart
        /// through to ChangeActiveGraph.
        /// </summary>
        void VenusMain_ChangeActiveGraph(ChannelContext chcontext, int index, bool isOnChart)
        {
            this.ChangeActiveGraph(this.GetActiveTile(chcontext),
                   false,
                   index,
                   true,
                   isOnChart);
        }

        /// <summary>
        /// Linear search comparing each tile's Tag with chContext by reference. It returns the
        /// first match, or null when no tile carries that context.
        /// </summary>
        private UltraTile GetActiveTile(ChannelContext chContext)
        {
            UltraTile retTile = null;
            for (var i = 0; i < this.graphTilePanel.Tiles.Count; ++i) 	// ロード済みチャンネル数分 
            {
                if ((ChannelContext)this.graphTilePanel.Tiles[i].Tag == chContext)   // 該当チャンネル有り
                {
                    retTile = this.graphTilePanel.Tiles[i];
                    break;
                }
            }
            return retTile;
        }
        void VenusMain_ChangeAnalysisRange(object sender, VenusGraphController.UserControllers.TileBaseLineBarGraph.ChangeAnalysisRangeEventArgs e)
        {
            // Both the monitor's range and its time display get the same start and end.
            this.monitorControl1.SetRange(e.Start, e.End);
            this.monitorControl1.SetRangeTime(e.Start, e.End);
        }

        void VenusMain_ChangeMarkerMode(bool mode)
        {
            // The menu item and the toolbar button always end in the same check state as mode.
            if (!mode)
            {
                menuAddUserMarker.CheckState = CheckState.Unchecked;
                toolBtnUserMarker.CheckState = CheckState.Unchecked;
            }
            else
            {
                menuAddUserMarker.CheckState = CheckState.Checked;
                toolBtnUserMarker.CheckState = CheckState.Checked;
            }
            foreach (UltraTile tiles in this.graphTilePanel.Tiles)
            {
                var tile = (TileMainGraph)tiles.Controls[0];
                var mainGraph = (TileBaseLineBarGraph)tile.GraphControl;
                // The stored selection is offset by one before the cast to MarkerType. Example: a
                // selection of 0 becomes MarkerType value 1.
                MarkerType enumType = (MarkerType)((VenusCommon.Core.Instance.Project.AppSetting.InfoWindow.MarkerTypeSelect) + 1);
                mainGraph.SetMakerMode(mode, enumType);
            }
        }
        #endregion

        #region 振動解析アプリパブリック処理
        /// <summary>
        /// ProjectInfoの再生成
        /// </summary>
        private void RemakeProjectInfo()
        {
            // The graph control list is rebuilt from scratch, one entry per channel context.
            VenusCommon.CommonData.m_ProjInfo.windowInfo.graphControl = new List<VenusCommon.CommonConst.GraphControl>();

            for (int index = 0; index < VenusCommon.Core.Instance.Project.ChContexts.Length; index++)
            {
                VenusCommon.CommonData.m_ProjInfo.windowInfo.graphControl.Add(new VenusCommon.CommonConst.GraphControl());

                // wavegraphInfo already holds entry 0. Each further index appends a copy of entry
                // 0, so position index exists before it is read below.
                if (index != 0)                  // リストの初期作成時にindex分の配列は配置されているので対象外
                {
                    VenusCommon.CommonData.m_ProjInfo.wavegraphInfo.Add(VenusCommon.CommonData.m_ProjInfo.wavegraphInfo[0]);
                }
                // Each entry is copied, changed and assigned back. The new key therefore lands in
                // the list element even when the element type is a value type.
                VenusCommon.CommonConst.InfoWaveGraph waveTemp = VenusCommon.CommonData.m_ProjInfo.wavegraphInfo[index];
                // Channel names are numbered from one: index 0 gets the name for number 1.
                waveTemp.GraphKey = CommonFunction.GetInstance().GetChannelNameWithNo(index + 1);
                VenusCommon.CommonData.m_ProjInfo.wavegraphInfo[index] = waveTemp;             // グラフ名で使われます(^^

                VenusCommon.CommonConst.GraphControl graphTemp = VenusCommon.CommonData.m_ProjInfo.windowInfo.graphControl[index];
                // The graph control entry takes the same key as its wave graph entry, keeping the
                // two lists paired by index.
                graphTemp.GraphKey = waveTemp.GraphKey;
                VenusCommon.CommonData.m_ProjInfo.windowInfo.graphControl[index] = graphTemp;
            }
        }

        /// <summary>
        /// グラフタイルのヘッダ部のイメージ作成処理
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="sync"></param>
        /// <param name="textupdate"></param>
        private void tileHeaderImage(Infragistics.Win.Misc.UltraTile tile, bool sync, bool textupdate)
        {
            // The previous header bitmaps are disposed before new ones are made, so repeated
            // refreshes do not keep old GDI images alive.
            if (tile.Settings.HeaderAppearance.ImageBackground != null)
            {
                var previous = (Bitmap)tile.Settings.HeaderAppearance.ImageBackground;
                previous.Dispose();
                previous = null;
                tile.Settings.HeaderAppearance.ImageBackground = null;
            }
            if (tile.Settings.HeaderAppearance.Image is Image)
            {
                var previousImage = (Image)tile.Settings.HeaderAppearance.Image;
                tile.Settings.HeaderAppearance.Image = null;
                previousImage.Dispose();
            }

            ChannelContext chcontext = null;
            if (tile.Tag != null)
            {
                chcontext = (ChannelContext)tile.Tag;
            }

            // アイコンイメージの作成
            Image imagestart;
            // The sync icon shows the channel's sync state, and its size sets the header height.
            if (sync)
            {
                imagestart = this.m_xml.GetIconImage("sync");
            }
            else
            {
                imagestart = this.m_xml.GetIconImage("sync2");
            }
            Image image1 = this.m_xml.GetIconImage("HPF");
            Image image2 = this.m_xml.GetIconImage("LPF");

            int height = imagestart.Height;
            // The strip width is the three icon widths plus 15 pixels of gaps: 5 before HPF, 5
            // before LPF and 5 after.
            int width = imagestart.Width + image1.Width + image2.Width + 15;
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // 同期アイコンの描画
                g.DrawImage(
                    imagestart,
                    new Point(0, 0));

                // HPF + LPF アイコンの描画
                if (chcontext != null)
                {
                    // Filter icons follow the GV analysis settings when GV analysis is enabled,
                    // and the normal analysis settings otherwise. An icon is drawn only when its
                    // attenuation is not None.
                    if (!chcontext.Parameter.GvAnalysis.IsEnabled)
                    {
                        if (chcontext.Parameter.Analysis.HPFAttenuation != VenusCore.Gears.Parameters.Attenuation.None)
                        {
                            g.DrawImage(
                                image1,
                                new Point(imagestart.Width + 5, 0));
                        }
                        if (chcontext.Parameter.Analysis.LPFAttenuation != VenusCore.Gears.Parameters.Attenuation.None)
                        {
                            g.DrawImage(
                                image2,
                                new Point(imagestart.Width + image1.Width + 10, 0));
                        }
                    }
                    else
                    {
                        if (chcontext.Parameter.GvAnalysis.HPFAttenuation != VenusCore.Gears.Parameters.Attenuation.None)
                        {
                            g.DrawImage(
                                image1,
                                new Point(imagestart.Width + 5, 0));
                        }
                        if (chcontext.Parameter.GvAnalysis.LPFAttenuation != VenusCore.Gears.Parameters.Attenuation.None)
                        {
                            g.DrawImage(
                                image2,
                                new Point(imagestart.Width + image1.Width + 10, 0));
                        }
                    }
                }

                // タイルのヘッダ部に貼り付ける
                tile.Settings.HeaderAppearance.ImageHAlign = Infragistics.Win.HAlign.Left;
                tile.Settings.HeaderAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
                tile.Settings.HeaderAppearance.Image = bmp;

                // The loaded icons are disposed once drawn, because only bmp is kept as the header
                // image.
                imagestart.Dispose();
                image1.Dispose();
                image2.Dispose();
            }

            // 見出し部 テキストの描画
            if (chcontext != null)
            {
                if (chcontext.IsLoaded)
                {
                    int textlength = 20;
                    // Graph names over 10 characters are cut to 10 plus "...". Example:
                    // "ABCDEFGHIJKL" becomes "ABCDEFGHIJ...".
                    string graphname = chcontext.Parameter.GraphName.Length > 10 ? chcontext.Parameter.GraphName.Substring(0, 10) + "..." : chcontext.Parameter.GraphName;
                    string filename = chcontext.Parameter.Name + ".wav";
                    // The file name includes ".wav" and is cut to 20 characters plus "..." before
                    // any width fitting.
                    filename = filename.Length > textlength ? filename.Substring(0, textlength) + "..." : filename;
                    string chname = "CH" + (chcontext.Parameter.Ch + 1);

                    bool isJP = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;
                    // With GV analysis, channels 0, 1 and 2 get X, Y and Z labels. A non-empty
                    // ChName replaces that label.
                    if (chcontext.Parameter.GvAnalysis.IsEnabled)
                    {
                        switch (chcontext.Parameter.Ch)
                        {
                            case 0:
                              chname = " - " + this.m_xml.GetXMLString("RESOURCE_BASIC_CHANNEL_X", isJP); break;
                            case 1:
                              chname = " - " + this.m_xml.GetXMLString("RESOURCE_BASIC_CHANNEL_Y", isJP); break;
                            case 2:
                              chname = " - " + this.m_xml.GetXMLString("RESOURCE_BASIC_CHANNEL_Z", isJP); break;
                        }

                        if (!string.IsNullOrEmpty(chcontext.Parameter.ChName))
                        {
                            chname = " - " + chcontext.Parameter.ChName;
                        }
                    }

                    // The space left for text is the panel width minus the icon strip minus a 50
                    // pixel margin. At zero or below, the file name collapses to "...".
                    var graphTitleWidth = this.graphTilePanel.Width - width - 50;
                    if (graphTitleWidth > 0)
                    {
                        var chParam = new Bitmap(graphTitleWidth, height);
                        var chtitlegrop = Graphics.FromImage(bmp);
                        var font = new Font(tile.Font.Name, tile.Font.Size);

                        Size size = TextRenderer.MeasureText(chtitlegrop, graphname + "  " + filename + "  " + chname, font);

                        // Shortens the file name one character at a time until the whole title
                        // fits. Iterations are skipped while textlength still exceeds the current
                        // name length. At zero the name becomes "..." and the loop ends.
                        while (graphTitleWidth < size.Width)
                        {
                            textlength--;
                            if (textlength > filename.Length)
                            {
                                continue;
                            }

                            if (textlength != 0)
                            {
                                filename = filename.Substring(0, textlength) + "...";
                                size = TextRenderer.MeasureText(chtitlegrop, graphname + "  " + filename + "  " + chname, font);
                            }
                            else
                            {
                                filename = "...";
                                break;
                            }
                        }

                        chParam.Dispose();
                        font.Dispose();
                        chtitlegrop.Dispose();
                    }
                    else
                    {
                        filename = "...";
                    }

                    // The final header image is as wide as the panel minus 50. It holds the icon
                    // strip at the left and the title text starting at the strip's width.
                    var graphtitlewidth2 = this.graphTilePanel.Width - 50;
                    if (graphtitlewidth2 > 0)
                    {
                        var chParam2 = new Bitmap(graphtitlewidth2, height);
                        var chtitlegrop2 = Graphics.FromImage(chParam2);
                        try
                        {
                            chtitlegrop2.TextRenderingHint =
                                 System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                            chtitlegrop2.DrawImage(bmp, new Point(0, 0));
                            chtitlegrop2.DrawString(
                                 graphname + " " + filename + " " + chname,
                                 tile.Font,
                                 Brushes.Black,
                                 new Point(width, 0));

                            // The composed image replaces bmp in the header, which is why bmp can
                            // be disposed right after.
                            tile.Settings.HeaderAppearance.Image = chParam2;

                            bmp.Dispose();
                        }
                        finally
                        {
                            chtitlegrop2.Dispose();
                        }
                    }

                    // Each tile holds one ToolTip in dicToolTip. The old one is disposed before it
                    // is replaced.
                    if (this.dicToolTip.ContainsKey(tile))
                    {
                        this.dicToolTip[tile].Dispose();
                    }

                    // The tooltip shows the full graph name and file name without the shortening
                    // applied in the header.
                    var tlstrip = new ToolTip();
                    tlstrip.SetToolTip(
                        tile,
                        string.Format(
                            "{0} {1}",
                            chcontext.Parameter.GraphName,
                            chcontext.Parameter.Name + ".wav"));

                    this.dicToolTip[tile] = tlstrip;
                }
                else
                {
                    // Unloaded channels show a single space as tile text.
                    tile.Text = " ";
                }
            }
        }

        /// <summary>
        /// グラフタイルヘッダ部タイトル部分のイメージ生成(グラフのエクスポート用)
        /// これは一時的なファイル生成
        /// </summary>
        /// <param name="graphkey"></param>
        /// <param name="titleBackColor"></param>
        /// <param name="titleWidth"></param>
        /// <param name="tileHeight"></param>
        /// <param name="image"></param>
        /// <returns></returns>
        private string tileTitleImageFile(string graphkey, System.Drawing.Color titleBackColor, int titleWidth, int tileHeight, Image image)
        {
            // Shows a TitleMake dialog for the header image of one graph, used for export, and
            // returns the path under ./tmp given to that dialog.
            var isJP = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;
            var index = VenusCommon.Controllers.VenusSettingData.GetInstance().GetGraphNum(graphkey);
            var graph = VenusCommon.Controllers.VenusSettingData.GetInstance().GetData(index);

            string path = "./tmp/" + graphkey + ".bmp";

            var tilemake = new TitleMake
            {
                titleWidth = titleWidth,
                titleHeight = tileHeight,
                titlefilePath = path,
                titleBacColor = titleBackColor
            };

            // Without a wave file name the title is just "-" and no icons are passed.
            if (VenusCommon.Controllers.VenusSettingData.GetInstance().WaveFileName.Length > 0)
            {
                tilemake.iconImage = image;
                // The title joins a localised "grap" string selected by the graph's index, the
                // wave file name and the graph key.
                tilemake.title =
                    this.m_xml.GetXMLString("grap" + index, isJP) + "  " +
                    VenusCommon.Controllers.VenusSettingData.GetInstance().WaveFileName + "  " + graph.Key;
                tilemake.imageAdd1 = this.m_xml.GetIconImage("HPF");
                tilemake.imageAdd2 = this.m_xml.GetIconImage("LPF");
            }
            else
            {
                tilemake.iconImage = null;
                tilemake.title = "-";
                tilemake.imageAdd1 = null;
                tilemake.imageAdd2 = null;
            }

            // modalDialogVisible is true only while the dialog is open.
            this.modalDialogVisible = true;
            tilemake.ShowDialog();
            this.modalDialogVisible = false;

            return path;
        }

        /// <summary>
        /// ボリューム調整処理
        /// </summary>
        private void ChangeVolumuValue(VenusCommon.Controllers.VenusInfo.VolumeControlType type)
        {
            // Default sets the value to half the span between Minimum and Maximum. Example: 0 to
            // 10 gives 5. Up and Down move by one and stop at the bounds.
            int trackbarvalue = this.tracBar.Value;

            switch (type)
            {
                case VenusCommon.Controllers.VenusInfo.VolumeControlType.Default:
                    trackbarvalue = (this.tracBar.Maximum - this.tracBar.Minimum) / 2;
                    break;
                case VenusCommon.Controllers.VenusInfo.VolumeControlType.Up:
                    if (trackbarvalue < this.tracBar.Maximum)
                    {
                        trackbarvalue++;
                    }
                    break;
                case VenusCommon.Controllers.VenusInfo.VolumeControlType.Down:
                    if (trackbarvalue > this.tracBar.Minimum)
                    {
                        trackbarvalue--;
                    }
                    break;
            }

            this.tracBar.Value = trackbarvalue;
        }

        #endregion

        #region 見え方アプリパブリック処理

        /// <summary>
        /// フォルダ選択ダイアログ表示処理
        /// </summary>
        /// <returns></returns>
        public bool OpenFolderDialog()
        {
            // Returns true only when the folder dialog is confirmed, the current project is not
            // kept by a cancel, and ProjectLoadMain succeeds.
            bool returnValue = false;

            var frmFolder = new frmFolderMain();
            frmFolder.DialogType = 1; 
            this.modalDialogVisible = true;
            frmFolder.ShowDialog(this);
            this.modalDialogVisible = false;

            if (!frmFolder.IsCancel)
            {
                DialogResult result = DialogResult.OK;
                // A save confirmation is asked only with a HASP key, unsaved changes and no
                // template loaded. Cancel leaves the open project untouched and skips the load;
                // any other answer closes it first.
                if (this._HaspInfo.IsHaspKey && m_bIsSaveFlag && !Core.Instance.Project.isTemplateLoaded)
                { 
                    result = this.FileSave_Confirmation();
                    if (result != DialogResult.Cancel)
                    {
                        this.ProjectCloseMain();
                    }
                }
                else
                {
                    this.ProjectCloseMain();
                }

                if (result != DialogResult.Cancel)
                {
                    returnValue = this.ProjectLoadMain(frmFolder.TargetFolderPath);
                }
            }
            return returnValue;
        }

        #endregion
    }
}
