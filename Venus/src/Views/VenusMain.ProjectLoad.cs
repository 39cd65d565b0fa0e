/*
 * Opens a project folder into the main window: it backs up the current state, preloads the
 * project, lets the user re-point wave files that fail the check, checks that the project may be
 * loaded, loads it, reconciles differences between the application settings and the project
 * settings, and then reads channel data and rebuilds the graph tiles. Each early return restores
 * the backup, re-attaches AppSetting_PropertyChanged and returns false, while the finally block
 * re-enables the menus and resets the cursor however the method leaves. Time ranges are held in
 * ticks, either absolute (BaseTime plus an offset) or relative to each channel's BaseTime, and
 * several steps convert between the two for channels whose Parameter.IsSync is set. The screen
 * rebuild sits in the afterAction callback handed to DataContextController.ReadAndCalc, which
 * restores the backup when told the read was cancelled and otherwise builds tiles, ranges, menus
 * and the title.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.Gears;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;
using VenusGraphController.UserControllers;

using VenusCore.Gears.FileReader;

namespace Venus.Views
{
    public partial class VenusMain : Form
    {
        /// <summary>
        /// プロジェクトを開く
        /// </summary>
        /// <returns>プロジェクトオープンの成功 or 失敗</returns>
        private bool ProjectLoadMain(string TargetFolderPath)
        {
            // Result returned to the caller. It stays false on every early return and in every
            // catch block; the afterAction lambda captures this local, so its assignment inside
            // the lambda changes the same variable this method returns.
            bool isSuccess = false;
            // The outer try exists only for its finally block, so the menus and the cursor are
            // reset even when an inner return or catch ends the method.
            try
            {
                // The inner try turns file, argument, memory and other exceptions into a message
                // box instead of letting them reach the caller.
                try
                {
                    // クロス集計アプリを起動不可とする
                    this.MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.WAITING);

                    // バックアップ
                    VenusCommon.Core.Instance.BackUp();

                    // The window title is captured before anything is loaded so the abort path
                    // after the re-path dialog, and the cancel path inside afterAction, can put it
                    // back.
                    string titleText = this.Text;

                    // Attached before PreLoad so setting changes made while the project is read
                    // are reported to AppSetting_PropertyChanged.
                    VenusCommon.Core.Instance.Project.AppSetting.PropertyChanged += AppSetting_PropertyChanged;

                    //■デバック
                    Console.WriteLine(TargetFolderPath);

                    //---------------------
                    // プロジェクトを読み込む

                    // プロジェクトファイルを事前に読み込む
                    VenusCommon.Core.Instance.Project.PreLoad(TargetFolderPath);

                    //---------------------
                    // Waveファイルのチェックを行い
                    // エラーを返す
                    var waveCheckResult = VenusCommon.CommonFunction.GetInstance()
                        .CheckExistsWaveFile(VenusCommon.Core.Instance.Project.ChContexts);
                    // Kept for the abort test after the re-path dialog, where the dialog's
                    // NotFoundFilePaths length is subtracted from it.
                    var waveFileHitCount = VenusCommon.CommonFunction.GetInstance()
                        .CheckWaveFileCount(VenusCommon.Core.Instance.Project.ChContexts);

                    // Starts as OK so a project whose wave files all pass the check goes straight
                    // into the load block below without showing the dialog.
                    DialogResult result = DialogResult.OK;
                    // 異常なファイルが一つでもある場合のみ再設定ダイアログをあげる
                    if (waveCheckResult.Values.Count(x => x != CommonConst.ERROR_CHECK_WAVE_SAME.ERROR_NONE) > 0)
                    {
                        // WAVEファイルのパスを再設定する
                        var repathSetting
                            = new RePathSetting(
                                waveCheckResult.Keys.ToArray());
                        // The flag is raised only while RePathSetting is shown modally and lowered
                        // as soon as ShowDialog returns, so other code that reads
                        // modalDialogVisible sees it only for this window.
                        this.modalDialogVisible = true;
                        // Any result other than OK skips the whole load-and-compare block below,
                        // but reading still continues through ReadAndCalc further down unless the
                        // abort test that follows fires.
                        result = repathSetting.ShowDialog(this);
                        // Loading ends here only when the hit count minus the still-missing paths
                        // is zero and the dialog found no file; for example 3 hits with 3 paths
                        // still missing and FoundFileCount 0 gives 3 - 3 = 0 and aborts.
                        this.modalDialogVisible = false;

                        // 探索によりパス発見したファイルが0かつ補正を行わなかった場合読み込み終了する
                        if (waveFileHitCount - repathSetting.NotFoundFilePaths.Length == 0
                            && repathSetting.FoundFileCount == 0)
                        {
                            // バックアップから戻す
                            VenusCommon.Core.Instance.Restore();
                            // Puts back the title captured before loading began, since the project
                            // was already preloaded.
                            this.Text = titleText;
                            // Re-attached here as on every other abort path, so the handler is
                            // subscribed again once the backup state is back.
                            VenusCommon.Core.Instance.Project.AppSetting.PropertyChanged += AppSetting_PropertyChanged;
                            // Returns false; the finally block still re-enables the menus.
                            return isSuccess;
                        }
                    }

                    // wavパスが正常な場合もしくはOKの再設定および
                    // 探索ですべて解決できた場合は読込処理を純正進行する
                    if (result == DialogResult.OK)
                    {
                        // プロジェクトの読込みを行います
                        if (!CanLoadProject())
                        {
                            // CanLoadProject gates the real load; when it refuses, the user is
                            // told and the backup is restored before anything further is read.
                            VenusCommon.MsgBox.Show("MESSAGETEXT_PROJECT_RESTRICTED"
                                , MessageBoxButtons.OK, MessageBoxIcon.Error);

                            // バックアップから戻す
                            VenusCommon.Core.Instance.Restore();

                            // Same re-attach step as the other abort paths after Restore.
                            VenusCommon.Core.Instance.Project.AppSetting.PropertyChanged += AppSetting_PropertyChanged;

                            // Leaves before Project.Load, so nothing of the refused project is
                            // kept.
                            return isSuccess;
                        }

                        // プロジェクトの読込
                        VenusCommon.Core.Instance.Project.Load();

                        // アプリ設定と違っている設定を取得
                        CommonConst.DIFFER_CHECK_COMP_SETTING differSetting = VenusCommon.CommonFunction.GetInstance()
                            .CompAppSettingAndPrjSetting(VenusCommon.Core.Instance.Project.AppSetting,
                            VenusCommon.Core.Instance.Project.ProjectSetting);

                        // Only a difference other than DIFFER_NONE opens the comparison dialog;
                        // with no difference, none of the time-unit conversions or the pre-error
                        // check below run.
                        if (differSetting != CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_NONE)
                        {
                            // 差異がある場合はダイアログで確認
                            bool isJapanease = VenusSettingData.GetInstance().IsJapanease;

                            // Message text is looked up by key in the language chosen by
                            // IsJapanease, and the same flag is used for the dialog title.
                            var message = m_xml.GetXMLString("MESSAGE_TEXT_DIFFER_CHECK_SETTING", isJapanease);
                            // ToDiffMsg turns the difference value into the lines listed to the
                            // user.
                            var lists = ToDiffMsg(differSetting);
                            // The fetched text is used as a format string whose first placeholder
                            // receives the difference lines joined by Environment.NewLine, one per
                            // line.
                            message = string.Format(message, string.Join(Environment.NewLine, lists.ToArray()));

                            // アプリセッテイング側の設定で上書きしますかというダイアログを起動
                            DialogResult res = MessageBox.Show(this, message,
                                m_xml.GetXMLString("MESSAGE_TITLE_DIFFER_CHECK_SETTING", isJapanease),
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                            #region Patch (20140609)
                            // ＶＥＮＵＳアプリケーション設定の時間表示単位(絶対、相対のコンボボックス)設定と、
                            // 既存プロジェクトの時間表示単位が異なる設定であることを判定します。
                            bool appToAbs = VenusCommon.Core.Instance.Project.AppSetting.OptionParameter.AnalysisDistance == AnalysisDistance.Auto
                                && VenusCommon.Core.Instance.Project.ProjectSetting.OptionParameter.AnalysisDistance == AnalysisDistance.Raw;
                            // True when the application setting's DispFormatTime is 1 and the
                            // project's is 0; appAbs below is the reverse pairing, so at most one
                            // of the two is true and at most one Cancel branch runs.
                            bool appToRel = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 1
                                && VenusCommon.Core.Instance.Project.ProjectSetting.DialogInfo.DispFormatTime == 0;

                            // ＶＥＮＵＳアプリケーション設定と、既存プロジェクトの
                            // 時間表示単位が逆の組み合わせの設定なのか判定します。
                            bool appAbs = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 0
                                && VenusCommon.Core.Instance.Project.ProjectSetting.DialogInfo.DispFormatTime == 1;

                            #endregion

                            // On OK both settings are passed to UpdateAppSettingAndPrjSetting, the
                            // user-marker menu is rebuilt, the application setting is saved and
                            // the thread culture is set again, in that order so the culture is
                            // taken from the saved settings.
                            if (DialogResult.OK == res)
                            {
                                // OKならアプリ設定にプロジェクト設定を保存(例　V2.0.14 → V2.0.16)
                                VenusCommon.CommonFunction.GetInstance()
                                    .UpdateAppSettingAndPrjSetting(VenusCommon.Core.Instance.Project.AppSetting,
                                    VenusCommon.Core.Instance.Project.ProjectSetting);

                                //メニュー編集ドロップダウン内のユーザーマーカー数を更新
                                this.SetToolDropDownAddUserMarkerItem();

                                // アプリ設定を保存
                                VenusCommon.Core.Instance.Project.SaveAppSetting();

                                // 作業フォルダ直下にあるVenusApp.Infoを更新した場合は、
                                // Threadの現在のカルチャー情報もその状態に自分で合わせてあげる必要がある。
                                VenusCommon.Core.Instance.SetCurrentThreadCulture();
                            }
                            else
                            {
                                #region Patch (20140609)
                                // This conversion runs only when the user pressed Cancel and the
                                // application setting's DispFormatTime is 1 while the project's is
                                // 0; only channels with Parameter.IsSync set are changed.
                                if (appToRel)
                                {
                                    // ＶＥＮＵＳアプリ設定の設定が「絶対値」、
                                    // 読み込み対象プロジェクトの設定が「相対値」の
                                    // 組み合わせであると判断された場合、
                                    // キャンセルを押した場合に相対値→絶対値に変換し、
                                    // 読み込みを続行します。

                                    IEnumerable<ChannelContext> lstInfoReadChannelContext
                                        = VenusCommon.Core.Instance.Project.ChContexts
                                         .Where(ctxt => ctxt.Parameter.IsSync);


                                    // 各プロジェクトの開始時刻で一番遅い時間を取得する
                                    IEnumerable<Tuple<long, long>> selectStartEndPositionList
                                             = from s in lstInfoReadChannelContext
                                               let par = new
                                               {
                                                   ctxt = s,
                                                   p = s.Parameter
                                               }
                                               let dbPos = new
                                               {
                                                   asm = par,
                                                   s = par.p.BaseTime.Ticks
                                               }
                                               let edPos = new
                                               {
                                                   asn = dbPos,
                                                   e = dbPos.asm.p.BaseTime.AddTicks(dbPos.asm.p.TotalTicks).Ticks
                                               }
                                               select Tuple.Create(edPos.asn.s, edPos.e)
                                               ;

                                    // The fold starts from (0, long.MaxValue) and keeps the latest
                                    // start and the earliest end, giving the absolute overlap of
                                    // all synced channels. For example, channels covering ticks
                                    // (100,150) and (120,220) yield (120,150); with no synced
                                    // channel the seed is returned unchanged and the loop below
                                    // does nothing.
                                    Tuple<long, long> selectMaxMinPosition
                                        = selectStartEndPositionList.Aggregate(Tuple.Create(0L, long.MaxValue)
                                            , (a, x) => Tuple.Create(Math.Max(a.Item1, x.Item1), Math.Min(a.Item2, x.Item2)));

                                    // A start at or past the end means the synced channels do not
                                    // overlap at all, so there is no range to convert to and
                                    // loading is abandoned.
                                    if (selectMaxMinPosition.Item1 >= selectMaxMinPosition.Item2)
                                    {
                                        //　同期範囲が0となる場合
                                        VenusCommon.MsgBox.Show("MESSAGE_TEXT_DIFFER_ERROR_REL_TO_ABS"
                                            , MessageBoxButtons.OK, MessageBoxIcon.Error);

                                        // バックアップから戻す
                                        VenusCommon.Core.Instance.Restore();

                                        // Same re-attach step as the other abort paths after
                                        // Restore.
                                        VenusCommon.Core.Instance.Project.AppSetting.PropertyChanged += AppSetting_PropertyChanged;

                                        // Returns false before any channel range has been changed.
                                        return isSuccess;

                                    }
                                    else
                                    {
                                        // 絶対値に変換
                                        foreach (ChannelContext info in lstInfoReadChannelContext)
                                        {
                                            // 変換開始時刻取得
                                            var lngBaseTimeTick = info.Parameter.BaseTime.Ticks;

                                            // The shared overlap is shifted by this channel's own
                                            // BaseTime; with overlap (120,150), a channel based at
                                            // 100 gets (20,50) and one based at 120 gets (0,30).
                                            var alngSelectRange = Tuple.Create(
                                           selectMaxMinPosition.Item1 - lngBaseTimeTick
                                            , selectMaxMinPosition.Item2 - lngBaseTimeTick);
                                            // Select and display ranges both take the shifted
                                            // pair.
                                            info.Parameter.MonitorSelectRange
                                                = new VenusCore.Gears.Parameters.SelectRange(
                                                    alngSelectRange.Item1, alngSelectRange.Item2);
                                            // Display range is set to the same shifted pair as the
                                            // select range.
                                            info.Parameter.MonitorDisplayRange
                                                = new VenusCore.Gears.Parameters.SelectRange(
                                                    alngSelectRange.Item1, alngSelectRange.Item2);
                                            // The intersection range keeps the unshifted overlap,
                                            // unlike the two ranges above.
                                            info.Parameter.MonitorIntersectionRange
                                                = new VenusCore.Gears.Parameters.SelectRange(
                                                    selectMaxMinPosition.Item1, selectMaxMinPosition.Item2);
                                            // The time-graph calculation range is reset to a new
                                            // default SelectRange.
                                            info.Parameter.TimeGraphCalcRange = new SelectRange();
                                        }
                                    }


                                }
                                else if (appAbs)
                                {
                                    // ＶＥＮＵＳアプリ設定の設定が「相対値」、
                                    // 読み込み対象プロジェクトの設定が「絶対値」の
                                    // 組み合わせであると判断された場合、
                                    // キャンセルを押した場合に絶対値→相対値に変換し、
                                    // 読み込みを続行します。

                                    // linqにてコードの短縮
                                    IEnumerable<ChannelContext> lstInfoReadChannelContext
                                         = from lstInfo in VenusCommon.Core.Instance.Project.ChContexts
                                           let info = lstInfo
                                           where info.Parameter.IsSync
                                           select info;


                                    // 各プロジェクトの開始時刻で一番遅い時間を取得する
                                    IEnumerable<Tuple<long, long>>  selectStartEndPositionList
                                             = from s in lstInfoReadChannelContext
                                               let par = s.Parameter
                                               let dbPos = new
                                               {
                                                   asm = new
                                                   {
                                                       asp = par,
                                                       s = 0L
                                                   }
                                                   ,
                                                   e = par.TotalTicks
                                               }
                                               select Tuple.Create(dbPos.asm.s, dbPos.e);

                                    // Every tuple starts at 0, so the fold gives (0, shortest
                                    // TotalTicks) among synced channels; totals of 50 and 100
                                    // ticks give (0,50). With no synced channel the seed (0,
                                    // long.MaxValue) comes back, but the loop then has nothing to
                                    // change.
                                    var selectMaxMinPosition
                                        = selectStartEndPositionList.Aggregate(Tuple.Create(0L, long.MaxValue)
                                            , (a, x) => Tuple.Create(Math.Max(a.Item1, x.Item1), Math.Min(a.Item2, x.Item2)));

                                    // 相対値に変換
                                    foreach (ChannelContext lstInfo in lstInfoReadChannelContext)
                                    {
                                        // All synced channels receive the same (0, shortest total)
                                        // range for select, display and intersection, with no
                                        // per-channel BaseTime shift.
                                        lstInfo.Parameter.MonitorSelectRange
                                            = new VenusCore.Gears.Parameters.SelectRange(
                                                selectMaxMinPosition.Item1, selectMaxMinPosition.Item2);
                                        // Display range takes the same pair as the select range.
                                        lstInfo.Parameter.MonitorDisplayRange
                                            = new VenusCore.Gears.Parameters.SelectRange(
                                                selectMaxMinPosition.Item1, selectMaxMinPosition.Item2);
                                        // Intersection range takes the same pair as well.
                                        lstInfo.Parameter.MonitorIntersectionRange
                                            = new VenusCore.Gears.Parameters.SelectRange(
                                                selectMaxMinPosition.Item1, selectMaxMinPosition.Item2);
                                        // As in the other branch, the time-graph calculation range
                                        // is reset to a default SelectRange.
                                        lstInfo.Parameter.TimeGraphCalcRange = new SelectRange();
                                    }


                                }
                                #endregion
                            }

                            // Runs whether the user chose OK or Cancel, whenever the application's
                            // AnalysisDistance is Auto and the project's is Raw.
                            if (appToAbs)
                            {
                                // ＶＥＮＵＳアプリ設定の設定が(絶対値)、
                                // 読み込み対象プロジェクトの設定が(相対値)の
                                // 組み合わせであると判断された場合、
                                //------------------------------------
                                // 各読み込まれているＰａｒａｍｅｔｅｒの
                                // タイムマーカー毎行データタイム差と
                                // データポイント数を比較して結果が出力されない場合を
                                // 判別
                                var preErrorCheck
                                    = VenusCommon.Core.Instance.Project.ChContexts
                                    .Where(a => a.IsLoaded)
                                    .Select(a => new
                                    {
                                        p = a.Parameter
                                        ,
                                        CheckData = MakeData(a.Parameter)
                                    }
                                    );
                                // 各プロジェクト同期開始位置と終了位置に該当するデータ点と
                               // 実際のデータ総数が異なるケースを検索する
                                var error
                                    = preErrorCheck.Select(a => new
                                    {
                                        asq = a
                                        ,
                                        startIndex = TicksConverter.TicksToIndex(a.p.MonitorSelectRange.Start
                                           , ((VenusCore.Gears.Parameters.Template)a.p).SamplingRate / a.CheckData.GetRatio(), true, 0)
                                    }
                                    )
                                    .Select(a => new
                                    {
                                        asr = a
                                        ,
                                        endIndex = TicksConverter.TicksToIndex(a.asq.p.MonitorSelectRange.End
                                       , ((VenusCore.Gears.Parameters.Template)a.asq.p).SamplingRate / a.asq.CheckData.GetRatio(), false, 0)
                                    }
                                    )
                                    .Where(a => Math.Abs(a.endIndex - a.asr.startIndex) == 0 || a.asr.startIndex > a.endIndex)
                                    .Select(a => 0);
                                // The query is lazy, so Any stops at the first loaded channel
                                // whose select range maps to an end index equal to or before its
                                // start index; the index rate used is the template's SamplingRate
                                // divided by the CheckData ratio. A single such channel cancels
                                // the whole load.
                                if (error.Any())
                                {
                                    //　同期範囲が0となる場合
                                    VenusCommon.MsgBox.Show("MESSAGE_TEXT_DIFFER_ERROR_RAW_TO_AUTO"
                                        , MessageBoxButtons.OK, MessageBoxIcon.Error);

                                    // バックアップから戻す
                                    VenusCommon.Core.Instance.Restore();

                                    // Same re-attach step as the other abort paths after Restore.
                                    VenusCommon.Core.Instance.Project.AppSetting.PropertyChanged += AppSetting_PropertyChanged;

                                    // Returns false; the channel ranges changed by the Cancel
                                    // branch above are discarded by the Restore.
                                    return isSuccess;
                                }

                            }

                        }
                    }

                    // Callback handed to ReadAndCalc. isCancel true undoes the load and resets the
                    // screen; false rebuilds tiles, ranges, menus and the title, then deletes the
                    // backup.
                    Action<bool> afterAction = (isCancel) =>
                    {
                        // Cancel
                        // ●Error発生
                        if (isCancel)
                        {
                            // バックアップから戻す
                            VenusCommon.Core.Instance.Restore();

                            // Puts back the title captured before loading.
                            this.Text = titleText;

                            // Re-attached after Restore, matching the abort paths outside the
                            // callback.
                            VenusCommon.Core.Instance.Project.AppSetting.PropertyChanged += AppSetting_PropertyChanged;

                            // 画面系を初期化する
                            this.MainDisplaySetting(VenusInfo.displayPattern.LOAD);

                            // クロス集計、アプリ機能連携アプリを起動可とする
                            this.MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.ON_NOTHING);

                            // バックアップを削除する
                            VenusCommon.Core.Instance.DeleteBackUp();

                            // Leaves the callback without touching tiles; isSuccess is not set
                            // here.
                            return;
                        }

                        // monitor位置表示用カーソル削除
                        this.monitorControl1.DeleteLine();

                        // The monitor control stays disabled from here on in this method; the
                        // cursor line is removed first and redrawn by MakeLine further down.
                        this.monitorControl1.Enabled = false;
                        // Tileを削除
                        this.graphTilePanel.Tiles.Clear();

                        // Tileを作成
                        for (int intCnt = 0; intCnt < VenusCommon.Core.Instance.Project.ChContexts.Length; intCnt++)
                        {
                            // タイルを選択する
                            if (((VenusCore.Gears.Parameters.Template)VenusCommon.Core.Instance.Project.ChContexts[intCnt].Parameter).Analysis.TimeAnalysisType
                                != TimeAnalysisType.Spectrogram)
                            {
                                // Tileを作成
                                CreateTiles(VenusCommon.Core.Instance.Project.ChContexts[intCnt],
                                    VenusInfo.GraphTypeKey.Standard);
                            }
                            else
                            {
                                // Spectrogram channels get the TimeClustering graph type; every
                                // other analysis type gets Standard.
                                CreateTiles(VenusCommon.Core.Instance.Project.ChContexts[intCnt],
                                    VenusInfo.GraphTypeKey.TimeClustering);
                            } 

                            // Tiles are read back by the loop index, so this relies on each
                            // CreateTiles call appending exactly one tile in channel order; the
                            // casts throw InvalidCastException if the tile's first control or its
                            // GraphControl is of another type.
                            var customTile = (TileMainGraph)this.graphTilePanel.Tiles[intCnt].Controls[0];
                            // The graph control is the object that raises the events wired below.
                            var eGGraph = (TileBaseLineBarGraph)customTile.GraphControl;

                            // 読み込みプロジェクトの MakeGraphData 処理開始
                            eGGraph.IsProjectLoading = true;

                            // グラフデータを作成する(読込時なので計算はしない)
                            customTile.MakeGraphData(false, VenusCommon.Core.Instance.Project.ChContexts[intCnt]);

                            // マーカーモード変更イベント設定
                            eGGraph.ChangeMarkerMode += new TileBaseLineBarGraph.ChangeMarkerModeEventHandler(VenusMain_ChangeMarkerMode);

                            // Each handler is attached to a newly created graph, because the tile
                            // list was cleared above.
                            eGGraph.ChangeAnalysisRange += new EventHandler<TileBaseLineBarGraph.ChangeAnalysisRangeEventArgs>(VenusMain_ChangeAnalysisRange);

                            //アクティヴグラフ変更イベント設定
                            eGGraph.ChangeActiveGraph += new TileBaseLineBarGraph.ChangeActiveGraphEventHandler(VenusMain_ChangeActiveGraph);

                            //グラフ編集（タイル最前面）イベント設定
                            eGGraph.menuGraphClick += new TileBaseLineBarGraph.menuGraphClickEventHandler(VenusMain_menuGraphClick);

                            // 複製イベント
                            eGGraph.DuplicateGraph += new Action(VenusMain_DuplicateGraph);

                            //グラフ関連メニュー有効/無効変更イベント設定
                            eGGraph.menuGraphEnableChange += new TileBaseLineBarGraph.menuGraphEnableChangeEventHandler(VenusMain_menuGraphEnableChange);

                            //ポイントオブアタック変更イベント設定
                            eGGraph.ChangePoaRange += new TileBaseLineBarGraph.ChangePoaRangeEventHandler(VenusMain_ChangePoaRange);
                            
                            // Only channels whose data loaded get the load-end event; the others
                            // keep a tile that is disabled and cannot be moved.
                            if (VenusCommon.Core.Instance.Project.ChContexts[intCnt].IsLoaded)
                            {
                                // プロジェクト読込完了イベント設定
                                eGGraph.ProjectLoadEnd += new TileBaseLineBarGraph.ProjectLoadEndEventHandler(VenusMain_ProjectLoadEnd);
                            }
                            else if (!VenusCommon.Core.Instance.Project.ChContexts[intCnt].IsLoaded)
                            {
                                // Tile無効化
                                this.graphTilePanel.Tiles[intCnt].Enabled = false;

                                // Tileの移動が出来ないようにする
                                this.graphTilePanel.Tiles[intCnt].AllowMoving = false;
                            }
                        }

                        // Called once, after every tile has been created and wired.
                        this.graphTilePanel.EndUpdate();

                        // 同期ルーティンで再計算を行った結果が確定されてキャッシュされているので
                        // モニタ画面と帳票画面起動段階で再設定を行わなければならない
                        for (int ict = 0; ict < VenusCommon.Core.Instance.Project.ChContexts.Length; ict++)
                        {
                            // Loaded synced channels have their intersection recomputed through
                            // VenusSynchro; loaded channels that are not synced get the range from
                            // 0 to their TotalTicks; channels that did not load are left
                            // unchanged.
                            if ((VenusCommon.Core.Instance.Project.ChContexts[ict].IsLoaded)
                                && (VenusCommon.Core.Instance.Project.ChContexts[ict].Parameter.IsSync)
                               )
                            {
                                // The intersection comes from VenusSynchro for this channel rather
                                // than from the values stored in the project file.
                                var syncTime = VenusCommon.Controllers.VenusSynchro.Instance
                                    .CalculationIntersectionRange(VenusCommon.Core.Instance.Project.ChContexts[ict]);

                                // Start and end are copied into locals so they can be shifted
                                // below without changing syncTime.
                                long startPosition = syncTime.Start;
                                // End of the intersection, copied so it can be shifted with the
                                // start.
                                long endPosition = syncTime.End;

                                // When the application's DispFormatTime is 1, both ends are made
                                // relative to this channel's BaseTime before conversion.
                                if (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 1)
                                {
                                    // With BaseTime at tick 100 and an intersection of (120,150),
                                    // the pair becomes (20,50).
                                    startPosition -= VenusCommon.Core.Instance.Project.ChContexts[ict].Parameter.BaseTime.Ticks;
                                    // End is shifted by the same BaseTime as the start.
                                    endPosition -= VenusCommon.Core.Instance.Project.ChContexts[ict].Parameter.BaseTime.Ticks;
                                }

                                // GetConversionIRange receives this channel's BaseTime as both of
                                // its first two arguments, followed by the start and end from
                                // above.
                                var tmpPosition =
                                    VenusCommon.Controllers.VenusSynchro.Instance
                                    .GetConversionIRange(
                                        VenusCommon.Core.Instance.Project.ChContexts[ict].Parameter.BaseTime,
                                        VenusCommon.Core.Instance.Project.ChContexts[ict].Parameter.BaseTime,
                                        startPosition,
                                        endPosition);

                                // The converted range is passed through GetIRangeFromTicks with
                                // the same BaseTime to build the intersection range.
                                var mtiTmpPosition
                                   = VenusCommon.Controllers.VenusSynchro.Instance
                                   .GetIRangeFromTicks(
                                       VenusCommon.Core.Instance.Project.ChContexts[ict].Parameter.BaseTime,
                                       tmpPosition.Start,
                                       tmpPosition.End);

                                // Intersection takes the GetIRangeFromTicks result.
                                VenusCommon.Core.Instance.Project.ChContexts[ict].Parameter
                                    .MonitorIntersectionRange
                                    = mtiTmpPosition;
                                // Display range takes the GetConversionIRange result from the
                                // previous step.
                                VenusCommon.Core.Instance.Project.ChContexts[ict].Parameter
                                    .MonitorDisplayRange
                                    = tmpPosition;
                            }
                            else if ((VenusCommon.Core.Instance.Project.ChContexts[ict].IsLoaded))
                            {
                                // Non-synced channels cover their whole data, from offset 0 to
                                // TotalTicks relative to BaseTime.
                                var syncTime = VenusCommon.Controllers.VenusSynchro.Instance
                                    .GetIRangeFromTicks(
                                       VenusCommon.Core.Instance.Project.ChContexts[ict].Parameter.BaseTime,
                                       0,
                                       VenusCommon.Core.Instance.Project.ChContexts[ict].Parameter.TotalTicks);
                               
                                // Only the intersection range is set for non-synced channels;
                                // their display range is kept.
                                VenusCommon.Core.Instance.Project.ChContexts[ict].Parameter
                                   .MonitorIntersectionRange
                                   = syncTime;
                            }
                        }

                        // プロジェクト名をタイトルに表示
                        this.ChangeTitleHeader(VenusCommon.Core.Instance.Project.ChContexts[0]);

                        //モニタ設定
                        //- 同期するの設定
                        this.monitorControl1.SettingData(CommonConst.MONITOR_GRAPH_MODE.NORMAL,
                                                    VenusSettingData.GetInstance().activePanel);

                        //モニタ画面横線表示
                        this.monitorControl1.MakeLine(true);

                        //アクティヴグラフ設定
                        ChangeActiveGraph(this.graphTilePanel.Tiles[0], false, 1, false, false);

                        // GraphSizeを更新する（コントロールサイズメニュー表示のため）

                        switch (VenusCommon.Core.Instance.Project.AppSetting.GraphSize)
                        {
                            // Each size case clears its menu check and then runs the matching size
                            // handler; a GraphSize outside S, M and L changes nothing.
                            case GraphSize.S:
                                this.menuControlSizeSmall.Checked = false;
                                this.GraphSizeSmallClick();
                                break;
                            case GraphSize.M:
                                this.menuControlSizeMiddle.Checked = false;
                                this.GraphSizeMiddleClick();
                                break;
                            case GraphSize.L:
                                this.menuControlSizeLarge.Checked = false;
                                this.GraphSizeLargeClick();
                                break;
                        }

                        // Tileの位置を正常に戻す
                        this.mainTreeGraphList2.ReMakeGraphList();

                        // Tile positions are refreshed after the tree list is rebuilt, then the
                        // first channel's row is made active.
                        RefreshTilePosition();
                        // 先頭行アクティブ設定
                        mainTreeGraphList2.SetActiveRow(VenusCommon.Core.Instance.Project.ChContexts[0]);

                        // Graph deletion and the file-information button are enabled only on a
                        // successful rebuild.
                        btnGraphDelete.Enabled = true;

                        // ファイル情報を活性にします
                        btnFileInfo.Enabled = true;

                        // パラメータ変更イベント設定
                        for (int intLoadCnt = 0; intLoadCnt < VenusCommon.Core.Instance.Project.ChContexts.Length; intLoadCnt++)
                        {
                            // Removing before adding leaves exactly one subscription per
                            // parameter, because removing a handler that is not attached does
                            // nothing.
                            VenusCommon.Core.Instance.Project.ChContexts[intLoadCnt].Parameter.PropertyChanged -= ChContextParameter_PropertyChanged;
                            // Adds the handler once, after the removal above.
                            VenusCommon.Core.Instance.Project.ChContexts[intLoadCnt].Parameter.PropertyChanged += ChContextParameter_PropertyChanged;
                        }
                        // プロジェクトを開く

                        // タイトルバー表示名をアプリケーション_プロジェクト名で設定する
                        string appName = VenusCommon.Core.Instance.Project.Name;

                        // Window title text is fetched in the language chosen by IsJapanease.
                        string titleMain = m_xml.GetXMLString("WindowTitleMain",
                            VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease);

                        // A new ModeManager is created here, and its current mode builds the
                        // title.
                        VenusCore.Gears.ModeManager.ModeManager manager = VenusCore.Gears.ModeManager.ModeManager.New();

                        // The current mode composes the title from the fetched text, the project
                        // name and an empty string.
                        titleMain = manager.CurrentMode.GetTitleMain(titleMain, appName, "");

                        // Replaces the title captured at the start; only the cancel path and the
                        // post-dialog abort put that one back.
                        this.Text = titleMain;

                        // グループをDisplayModeに合わせて変える
                        this.ultraExplorerBar1.SelectedGroup
                            = this.ultraExplorerBar1.Groups["groupAnalysis"];
                        // The setting panel button is checked and the graph-list panel button
                        // unchecked, matching the analysis group selected above.
                        this.toolBtnDisplayGraphListPanel.Checked = false;
                        // Setting panel button is checked to match the selected analysis group.
                        this.toolBtnDisplaySettingPanel.Checked = true;

                        // ファイル保存フラグの初期値をセットする
                        m_bIsSaveFlag = false;
                        // プロジェクト存在フラグの初期値をセットする
                        m_bIsProjectExist = true;

                        // Sets the local captured from the method, marking the rebuild as
                        // complete.
                        isSuccess = true;

                        // バックアップを削除する
                        VenusCommon.Core.Instance.DeleteBackUp();
                    };

                    
                    // Reads and calculates all channels with ReadMask.ALL; the result is delivered
                    // through afterAction with its cancel flag.
                    VenusCore.Gears.Contexts.DataContextController.ReadAndCalc(VenusCommon.Core.Instance.Project.ChContexts.ToArray(), afterAction, VenusCore.Gears.Contexts.ReadMask.ALL, true, false, true);


                    // 読み込まれたプロジェクトのデータ最大位置をセットする
                    VenusCommon.Core.Instance.Project.ChContexts.ForEach(
                        chContext =>
                        {
                            // The maximum range is absolute for every channel, loaded or not:
                            // BaseTime at tick 100 with 50 total ticks gives (100,150).
                            chContext.Parameter.MonitorMaximumRange
                                    = new VenusCore.Gears.Parameters.SelectRange(
                                        chContext.Parameter.BaseTime.Ticks
                                        ,
                                        chContext.Parameter.BaseTime.Ticks
                                        + chContext.Parameter.TotalTicks);

                        });

                    // Reached once ReadAndCalc has returned and the maximum ranges are set.
                    isSuccess = true;
                }
                catch (FileNotFoundException ex)
                {
                    // ファイルが見つからない場合

                    this.TraceLog(ex);

                    // A missing file gets its own message key; the backup is then restored as on
                    // the other failure paths.
                    VenusCommon.MsgBox.Show("MESSAGE_TEXT_FAILURE_PROJECTOPEN_NOTFOUND"
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // バックアップから戻す
                    VenusCommon.Core.Instance.Restore();

                    // Same re-attach step as the other failure paths after Restore.
                    VenusCommon.Core.Instance.Project.AppSetting.PropertyChanged += AppSetting_PropertyChanged;

                }
                catch (ArgumentException ex)
                {
                    // 引数が正しくない場合

                    this.TraceLog(ex);

                    // Argument errors share the generic open-failure message with the last
                    // handler, but restore the backup.
                    VenusCommon.MsgBox.Show("MESSAGE_TEXT_FAILURE_PROJECTOPEN"
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // バックアップから戻す
                    VenusCommon.Core.Instance.Restore();

                    // Same re-attach step as the other failure paths after Restore.
                    VenusCommon.Core.Instance.Project.AppSetting.PropertyChanged += AppSetting_PropertyChanged;

                }
                catch (OutOfMemoryException ex)
                {
                    // 32bit端末でメモリ不足となった場合

                    this.TraceLog(ex);

                    // Out-of-memory gets its own message key before the backup is restored.
                    VenusCommon.MsgBox.Show("MESSAGE_TEXT_OUT_OF_MEMORY_EXCEPTION"
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // バックアップから戻す
                    VenusCommon.Core.Instance.Restore();

                    // Same re-attach step as the other failure paths after Restore.
                    VenusCommon.Core.Instance.Project.AppSetting.PropertyChanged += AppSetting_PropertyChanged;
                }
                catch (Exception ex)
                {
                    // その他の場合
                    this.TraceLog(ex);

                    // Any other exception is logged and reported; unlike the handlers above, this
                    // one does not call Restore or re-attach the handler.
                    VenusCommon.MsgBox.Show("MESSAGE_TEXT_FAILURE_PROJECTOPEN"
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                // クロス集計、アプリ機能連携アプリを起動可とする
                this.MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.ON_NOTHING);
                
                // カーソルを戻す
                this.Cursor = Cursors.Default;
            }

            // True only when execution passed the assignment at the end of the inner try or
            // afterAction set it; each catch leaves it false.
            return isSuccess;
        }
    }
}
