/*
 * Builds and runs the background work that turns a loaded channel into linear, ACC-RMS, octave,
 * FFT and monitor-level results, then commits or rolls back what that work produced. ReadAndCalc
 * turns the channel's analysis settings into ReadType flags and snapshots one ICalcParameter. It
 * then asks one helper per flag to queue factory jobs into a ProgressNodeCollection, and those
 * jobs write into the channel's *Temp properties. A job is queued only when the matching change
 * context reports a change and the ReadMask holds that stage. All four change contexts share one
 * parameter history, written when a run ends without cancel. The array overload waits for every
 * channel, then calls UpdateContext, which merges each cache folder's "_Temp" directory, or
 * DeleteTempCache, which rolls back history, deletes "_Temp" and renames "_Back" files back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VenusCore.Gears.ContextMaker.FFT;
using VenusCore.Gears.ContextMaker.FFT.Interface;
using VenusCore.Gears.ContextMaker.Level;
using VenusCore.Gears.ContextMaker.Level.Interface;
using VenusCore.Gears.ContextMaker.Linear;
using VenusCore.Gears.ContextMaker.Linear.Interface;
using VenusCore.Gears.ContextMaker.Monitor;
using VenusCore.Gears.ContextMaker.Monitor.Interface;
using VenusCore.Gears.ContextMaker.Oct;
using VenusCore.Gears.ContextMaker.Oct.Interface;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calc;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;
using VenusCore.Gears.Calc.Interface;

namespace VenusCore.Gears.Contexts
{
    /// <summary>
    /// データコンテクストを操作するためのクラスです。とくに解析と計算。
    /// 時間解析、FFT解析、OCT解析のコンテクスト生成の同期・非同期や、
    /// 生成の際のキャンセルなど。
    /// </summary>
    public static class DataContextController
    {
        /// <summary>
        /// ファイルコピー処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_FILE_COPY = 10.00;
        /// <summary>
        /// 線形解析処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_WAVE_ANALYZE = 1.10;
        /// <summary>
        /// 線形計算処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_WAVE_CALC = 6.328;
        /// <summary>
        /// 線形カーソル処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_WAVE_CURSOR = 0.002;
        /// <summary>
        /// ACC-RMS解析処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_LVL_ANALYZE = 0.395;
        /// <summary>
        /// ACC-RMS計算処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_LVL_CALC = 0.89;
        /// <summary>
        /// ACC-RMSカーソル処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_LVL_CURSOR = 0.002;
        /// <summary>
        /// OCT解析処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_OCT_ANALYZE = 4.251;
        /// <summary>
        /// OCT計算処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_OCT_CALC = 21.751;
        /// <summary>
        /// OCTカーソル処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_OCT_CURSOR = 0.040;
        /// <summary>
        /// FFT解析処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_FFT_ANALYZE = 26.497;
        /// <summary>
        /// FFT計算処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_FFT_CALC = 36.186;
        /// <summary>
        /// FFTカーソル処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_FFT_CURSOR = 1.285;
        /// <summary>
        /// FFTイメージ作成処理のプログレスバーの初期値
        /// </summary>
        public const double RATIO_FFT_MAKEIMAGE = 3.000;

        /// <summary>
        /// AsyncOperationManager.CreateOperation captures the SynchronizationContext current when
        /// this static class is first initialized, so every Post below runs its callback on that
        /// context; if none is current, a default context that queues work to the thread pool is
        /// used instead.
        /// </summary>
        private static AsyncOperation async = AsyncOperationManager.CreateOperation(null);
        /// <summary>
        /// One history instance is passed to all four change-tracking contexts declared below, so
        /// Clear, SetLastParameter and RemoveLastParameter on it are seen through the linear,
        /// ACC-RMS, octave and FFT contexts together.
        /// </summary>
        private static IParameterHistoryContext parameterHistoryContext = new ParameterHistoryContext();

        #region ParameterChanges
        /// <summary>
        /// 線形解析時のパラメータの変更を監視するコンテクスト
        /// </summary>
        private static IParameterChangedContext parameterChangedContextLinear = new DelegateParameterChangedContext(parameterHistoryContext, new ParameterHistoryContextLinear());
        /// <summary>
        /// ACC-RMS解析時のパラメータの変更を監視するコンテクスト
        /// </summary>
        private static IParameterChangedContext parameterChangedContextLevel = new DelegateParameterChangedContext(parameterHistoryContext, new ParameterHistoryContextLevel());
        /// <summary>
        /// オクターブ解析時のパラメータの変更を監視するコンテクスト
        /// </summary>
        private static IParameterChangedContext parameterChangedContextOct = new DelegateParameterChangedContext(parameterHistoryContext, new ParameterHistoryContextOct());
        /// <summary>
        /// FFT解析時のパラメータの変更を監視するコンテクスト
        /// </summary>
        private static IParameterChangedContext parameterChangedContextFft = new DelegateParameterChangedContext(parameterHistoryContext, new ParameterHistoryContextFft());
        #endregion

        /// <summary>
        /// 解析に使われるパラメータを格納する履歴情報コンテクストインスタンスを削除します。
        /// 線形解析、ACC-RMS解析、オクターブ解析、FFT解析のそれぞれの解析に使われるパラメータを格納します。
        /// </summary>
        public static void Clear()
        {
            // Because the four change contexts share this one history, this single call resets the
            // recorded parameters for all four analysis kinds at once.
            parameterHistoryContext.Clear();
        }

        /// <summary>
        /// 指定したチャンネルデータコンテクストをもとに、時間データ解析・計算、周波数データの解析・計算・カーソルを行います。
        /// 引数に指定されたマスク値によって、ファイルの解析、計算、カーソルのなかのどれを行うかを制御できます。
        /// </summary>
        /// <param name="chContext">対象となるチャンネルデータコンテクスト</param>
        /// <param name="callback">解析・計算終了後のコールバック</param>
        /// <param name="mask">どの解析を行うかを制御するマスク値</param>
        /// <param name="isVisibleCancel">キャンセル機能の表示有無</param>
        /// <param name="isCancel">この処理がキャンセルを受け付けるか</param>
        /// <param name="isAsync">解析・計算を非同期で行うか</param>
        /// <param name="isWithMonitor">監視レベル解析を行うか</param>
        public static void ReadAndCalc(ChannelContext chContext, Action<bool> callback, ReadMask mask = ReadMask.ALL, bool isVisibleCancel = true, bool isCancel = false, bool isAsync = true, bool isWithMonitor = false, IEnumerable<IAdditionalReadAndCalc> additionalReadAndCalc = null)
        {
            // An unloaded channel ends at once: the callback gets false, no parameter is
            // snapshotted and no history is written. In the array overload this sets that
            // channel's wait handle before the loop even finishes.
            if (!chContext.IsLoaded)
            {
                callback(false);
                return;
            }

            // type is a flag set built from both the time and the frequency setting; for example a
            // Level time analysis with FFT frequency analysis gives Level | FFT, so both
            // ReadAndCalcLevel and ReadAndCalcFFT queue jobs below, while BandLevel with OCT sets
            // Oct only once.
            ReadType type = 0;
            // When GvAnalysis is enabled its settings replace the ordinary Analysis settings. The
            // two branches differ only in that the GV branch has an AccRms case; an enum value
            // without a case adds no flag.
            if (!chContext.Parameter.GvAnalysis.IsEnabled)
            {
                switch (chContext.Parameter.Analysis.TimeAnalysisType)
                {
                    case TimeAnalysisType.Wave:
                        type |= ReadType.Wave; break;
                    case TimeAnalysisType.Level:
                        type |= ReadType.Level; break;
                    case TimeAnalysisType.BandLevel:
                        type |= ReadType.Oct; break;
                    case TimeAnalysisType.Spectrogram:
                        type |= ReadType.FFT; break;
                }

                // FreqAnalysisType.None adds nothing, so a Wave time analysis with no frequency
                // analysis leaves type as Wave and only linear jobs are considered.
                switch (chContext.Parameter.Analysis.FreqAnalysisType)
                {
                    case FreqAnalysisType.None: break;
                    case FreqAnalysisType.OCT: type |= ReadType.Oct; break;
                    case FreqAnalysisType.FFT: type |= ReadType.FFT; break;
                }
            }
            else
            {
                switch (chContext.Parameter.GvAnalysis.TimeAnalysisType)
                {
                    case TimeAnalysisType.Wave:
                        type |= ReadType.Wave; break;
                    case TimeAnalysisType.Level:
                        type |= ReadType.Level; break;
                    // AccRms is routed to the linear pipeline here, not to the Level one.
                    case TimeAnalysisType.AccRms:
                        type |= ReadType.Wave; break;
                    case TimeAnalysisType.BandLevel:
                        type |= ReadType.Oct; break;
                    case TimeAnalysisType.Spectrogram:
                        type |= ReadType.FFT; break;
                }

                switch (chContext.Parameter.GvAnalysis.FreqAnalysisType)
                {
                    case FreqAnalysisType.OCT: type |= ReadType.Oct; break;
                    case FreqAnalysisType.FFT: type |= ReadType.FFT; break;
                    case FreqAnalysisType.None: break;
                }
            }

            // A zero calculation range strips the Calc bit, so no calc job is queued and no Calc
            // history is recorded for this run; DeleteTempCache repeats the same test so its
            // rollback uses the same bits.
            if (chContext.Parameter.TimeGraphCalcRange.IsZero)
            {
                mask &= ~ReadMask.Calc;
            }

            // 計算に使用するバッククグラウンドスレッド用パラメータをDIします。
            ICalcParameter prm = chContext.Parameter.ToCalcParameter(chContext.Project);
            // The snapshot is kept on the channel so UpdateContext can move it to
            // CalcParameterBackup after success and DeleteTempCache can use it to remove history
            // entries after a cancel. Every job queued below receives this same prm instance.
            chContext.CalcParameterTemp = prm;

            //計算するプロセスを格納するオブジェクトのインスタンスを作ります。
            ProgressNodeCollection collection = new ProgressNodeCollection();

            // Extra stages are handed the collection and the derived type flags before anything
            // else is added here, so their nodes come ahead of the monitor and analysis nodes.
            additionalReadAndCalc.ToMaybe().On(x =>
                x.ForEach(y => y.Add(collection, chContext, type, isVisibleCancel)));

            // 監視レベル解析を行なう場合
            if (isWithMonitor)
            {
                //監視レベル取得のプロセスを追加してもらう
                MonitorTimeDataFactory factory = new MonitorTimeDataFactory();

                // The monitor job builds its result from the same prm and stores it in
                // MonitorTemp, not Monitor. It uses the RATIO_WAVE_ANALYZE ratio and the analysis
                // message whatever isCancel is.
                collection.Add(
                    () =>
                    {
                        // Analyze and calc progress are reset to 0 before Make and set to 1 after
                        // it; every job in this class brackets its Make call this way.
                        factory.SetAnalyzeProgress(0);
                        factory.SetCalcProgress(0);
                        IMonitorTimeContext data = factory.Make(prm);
                        factory.SetAnalyzeProgress(1);
                        factory.SetCalcProgress(1);
                        chContext.MonitorTemp = data;
                        return false;
                    },
                    () => factory.Progress,
                    () => factory.Cancel(),
                    RATIO_WAVE_ANALYZE,
                    "MESSAGE_TEXT_UNDER_ANALYSIS",
                    isVisibleCancel
                );
            }

            // リニアグラフを使用する表示
            if ((type & ReadType.Wave) > 0)
            {
                // The helpers are called in a fixed order, linear, ACC-RMS, octave, FFT, so their
                // nodes are appended in that order after any monitor node.
                ReadAndCalcWave(chContext, prm, mask, collection, isVisibleCancel, isCancel);
            }

            // ACC-RMSグラフを使用する表示
            if ((type & ReadType.Level) > 0)
            {
                ReadAndCalcLevel(chContext, prm, mask, collection, isVisibleCancel, isCancel);
            }

            // OCTグラフを使用する表示
            if ((type & ReadType.Oct) > 0)
            {
                ReadAndCalcOct(chContext, prm, mask, collection, isVisibleCancel, isCancel);
            }

            // FFTグラフを使用する表示
            if ((type & ReadType.FFT) > 0)
            {
                ReadAndCalcFFT(chContext, prm, mask, collection, isVisibleCancel, isCancel);
            }

            // Only a non-empty collection goes to the wait manager. An empty one, when nothing
            // changed or the mask excluded every stage, takes the synchronous branch, which still
            // records history, updates the context and reports false.
            if (isAsync && collection.Any())
            {
                // StartAdd receives the collection and a completion delegate; its argument c is
                // forwarded as the Post state and read back as the canceled flag, so history and
                // callback run on the captured context.
                WaitEventManager.Cluster.StartAdd(
                    collection,
                    c =>
                    async.SynchronizationContext.Post(o =>
                        {
                            // History is written only when the run was not canceled, so a canceled
                            // run leaves the recorded parameters as they were and the callback
                            // receives true.
                            bool isCacnel = (bool)o;
                            if (!isCacnel)
                            {
                                // パラメータ変更処理待機
                                if ((mask & ReadMask.Analyze) > 0)
                                {
                                    // One SetLastParameter call per stage bit present in mask, all
                                    // with the same prm; with a mask of Analyze | Cursor only
                                    // those two entries are written.
                                    parameterHistoryContext.SetLastParameter(prm, ReadMask.Analyze);
                                }
                                if ((mask & ReadMask.Calc) > 0)
                                {
                                    parameterHistoryContext.SetLastParameter(prm, ReadMask.Calc);
                                }
                                if ((mask & ReadMask.Cursor) > 0)
                                {
                                    parameterHistoryContext.SetLastParameter(prm, ReadMask.Cursor);
                                }
                            }
                            // This branch does not call UpdateContext; the array overload does
                            // that once every channel has called back, and the results stay in the
                            // *Temp properties until then.
                            callback(isCacnel);
                        }, c),
                    null);
            }
            else
            {
                // Here history is recorded straight after Start returns, and the context update
                // follows it in the same call.
                collection.Start();
                // パラメータ変更処理待機
                if ((mask & ReadMask.Analyze) > 0)
                {
                    parameterHistoryContext.SetLastParameter(prm, ReadMask.Analyze);
                }
                if ((mask & ReadMask.Calc) > 0)
                {
                    parameterHistoryContext.SetLastParameter(prm, ReadMask.Calc);
                }
                if ((mask & ReadMask.Cursor) > 0)
                {
                    parameterHistoryContext.SetLastParameter(prm, ReadMask.Cursor);
                }
                // isRestoreCache false means CalcParameterTemp is moved to CalcParameterBackup but
                // no "_Temp" folder is merged and no "_Back" file is deleted.
                UpdateContext(new ChannelContext[] { chContext }, false);
                // The synchronous path reports not-canceled in every case.
                callback(false);
            }
        }

        /// <summary>
        /// 監視レベル計算を行う
        /// </summary>
        /// <param name="chContext">読み込みと器となるＣＨコンテキスト</param>
        /// <param name="prm">解析設定のパラメータ</param>
        /// <param name="callback">計算終了のハンドラ</param>
        /// <param name="isForceUpdate">評価指標によらず強制的に再計算を行うのか</param>
        public static void ReadAndCalcMonitor(ChannelContext chContext, ICalcParameter prm, Action<bool> callback, bool isForceUpdate)
        {
            // With isForceUpdate the job is queued without any change test and writes Monitor
            // directly; without it the call goes to the overload that writes MonitorTemp and
            // updates the context.
            if (isForceUpdate)
            {
                if (!chContext.IsLoaded)
                {
                    // An unloaded channel reports false and no job is started.
                    callback(false);
                }
                else
                {
                    MonitorTimeDataFactory timeFactory = new MonitorTimeDataFactory();
                    var collection = new ProgressNodeCollection();
                    // The cancel control is hidden for this node (last argument false), and it
                    // uses RATIO_WAVE_ANALYZE like the monitor step of ReadAndCalc.
                    collection.Add(
                        () =>
                        {
                            timeFactory.SetAnalyzeProgress(0);
                            timeFactory.SetCalcProgress(0);
                            var data = timeFactory.Make(prm);
                            timeFactory.SetAnalyzeProgress(1);
                            timeFactory.SetCalcProgress(1);
                            // Writing Monitor rather than MonitorTemp means this path calls no
                            // UpdateContext afterward, and none is made.
                            chContext.Monitor = data;
                            return false;
                        },
                        () => timeFactory.Progress,
                        () => timeFactory.Cancel(),
                        RATIO_WAVE_ANALYZE,
                        "MESSAGE_TEXT_UNDER_ANALYSIS",
                        false);

                    // The completion value is posted to the captured context and passed to the
                    // callback unchanged as the canceled flag.
                    WaitEventManager.Cluster.StartAdd(
                       collection,
                       c =>
                       async.SynchronizationContext.Post(o =>
                       {
                           callback((bool)o);
                       }, c),
                       null);
                }
            }
            else
            {
                // The non-forced request goes to the three-argument overload with the same prm and
                // callback.
                ReadAndCalcMonitor(chContext, prm, callback);
            }
        }

        /// <summary>
        /// 監視レベル計算を行う
        /// </summary>
        /// <param name="chContext">読み込みと器となるＣＨコンテキスト</param>
        /// <param name="prm">解析設定のパラメータ</param>
        /// <param name="callback">計算終了のハンドラ</param>
        public static void ReadAndCalcMonitor(ChannelContext chContext, ICalcParameter prm, Action<bool> callback)
        {
            // Unloaded channels report false straight away and queue nothing.
            if (!chContext.IsLoaded)
            {
                callback(false);
                return;
            }
            MonitorTimeDataFactory timeFactory = new MonitorTimeDataFactory();
            var collection = new ProgressNodeCollection();
            collection.Add(
                () =>
                {
                    timeFactory.SetAnalyzeProgress(0);
                    timeFactory.SetCalcProgress(0);
                    var data = timeFactory.Make(prm);
                    timeFactory.SetAnalyzeProgress(1);
                    timeFactory.SetCalcProgress(1);
                    // The result is left in MonitorTemp; UpdateContext below runs only when the
                    // run was not canceled.
                    chContext.MonitorTemp = data;
                    return false;
                },
                () => timeFactory.Progress,
                () => timeFactory.Cancel(),
                RATIO_WAVE_ANALYZE,
                "MESSAGE_TEXT_UNDER_ANALYSIS",
                false);

            WaitEventManager.Cluster.StartAdd(
               collection,
               c =>
               async.SynchronizationContext.Post(o =>
               {
                   bool isCancel = (bool)o;
                   if (!isCancel)
                   {
                       // Called with isRestoreCache true, so besides updating the channel and
                       // moving CalcParameterTemp to CalcParameterBackup it deletes "_Back" files
                       // and merges the channel's "_Temp" cache folder.
                       DataContextController.UpdateContext(new ChannelContext[] { chContext }, true);
                   }
                   callback(isCancel);
               }, c),
               null);
        }

        /// <summary>
        /// 監視レベル計算を行う(Sync)
        /// </summary>
        /// <param name="chContext">読み込みと器となるＣＨコンテキスト</param>
        public static void ReadAndCalcMonitorSync(ChannelContext chContext)
        {
            // Returns silently for an unloaded channel; nothing reports completion to the caller.
            if (!chContext.IsLoaded){
                return;
            }
            // Unlike the async overloads, this builds its own parameter, runs Make on the calling
            // thread with no progress node, writes Monitor directly and records no history.
            var prm = chContext.Parameter.ToCalcParameter(chContext.Project);
            MonitorTimeDataFactory timeFactory = new MonitorTimeDataFactory();
            chContext.Monitor = timeFactory.Make(prm);
        }

        /// <summary>
        /// Queues up to three FFT jobs, for spectrogram time data, frequency calc and cursor. Each
        /// is added only when the FFT change context reports a non-zero result for prm and mask
        /// holds the matching bit. The change tests run even when the mask excludes that stage.
        /// </summary>
        private static void ReadAndCalcFFT(ChannelContext chContext, ICalcParameter prm, ReadMask mask, ProgressNodeCollection nodes, bool isVisibleCancel, bool isCancel)
        {
            // With isCancel all three message keys become the cancel text; otherwise calc and
            // cursor share the calculation text.
            string analyzeMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_ANALYSIS";
            string calcMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_CALCULATION";
            string cursorMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_CALCULATION";

            MakeType analyzeType = MakeType.None;

            // The change test returns MakeType flags rather than a bool: any non-zero value queues
            // the stage, and the flags choose between a full Make and MakeDataOnly.
            if ((analyzeType = parameterChangedContextFft.IsChangeParameterAnalyze(prm)) > 0)
            {
                // ファイル形式を指定
                FFTTimeDataFactory.ColorBarPattern = chContext.Project.AppSetting.DialogInfo.ColorBarPattern;
                // ColorBarPattern is assigned on the factory type, not on this instance, so the
                // project's pattern is in place for this factory and any FFT time factory made
                // after it.
                FFTTimeDataFactory timeFactory = new FFTTimeDataFactory();
                // Data-only mode needs the DataOnly bit set and a value other than ALL; DataOnly
                // alone gives true, ALL gives false whatever bits it holds, and None never reaches
                // this line.
                bool isDataOnly = (analyzeType & MakeType.DataOnly) > 0 && analyzeType != MakeType.ALL;
                if ((mask & ReadMask.Analyze) > 0)
                {
                    // A data-only rebuild is given the ratio RATIO_FFT_MAKEIMAGE (3.000) instead
                    // of RATIO_FFT_ANALYZE (26.497), a much smaller share than a full analysis.
                    nodes.Add(
                    () =>
                    {
                        timeFactory.SetAnalyzeProgress(0);
                        timeFactory.SetCalcProgress(0);
                        timeFactory.SetMakeImageProgress(0);
                        // Data-only mode passes the channel's current SpectrogramContext to
                        // MakeDataOnly. The cast to SpectrogramContext throws InvalidCastException
                        // if the factory returns another IFFTTimeContext implementation.
                        IFFTTimeContext data = isDataOnly ? timeFactory.MakeDataOnly(prm, chContext.SpectrogramContext) : timeFactory.Make(prm);
                        timeFactory.SetAnalyzeProgress(1);
                        timeFactory.SetCalcProgress(1);
                        timeFactory.SetMakeImageProgress(1);
                        chContext.SpectrogramContextTemp = (SpectrogramContext)data;
                        return false;
                    },
                    () => timeFactory.Progress,
                    () => timeFactory.Cancel(),
                    isDataOnly ? RATIO_FFT_MAKEIMAGE : RATIO_FFT_ANALYZE,
                    analyzeMessage,
                    isVisibleCancel);
                }
            }

            MakeType calcType = MakeType.None;
            if ((calcType = parameterChangedContextFft.IsChangeParameterCalc(prm)) > 0)
            {
                FFTCalcDataFactory calcFactory = new FFTCalcDataFactory();
                // Same rule as for the time data: DataOnly set and not ALL; MakeDataOnly then
                // receives the channel's current FreqFFTCalcContext.
                bool isDataOnly = (calcType & MakeType.DataOnly) > 0 && calcType != MakeType.ALL;
                if ((mask & ReadMask.Calc) > 0)
                {
                    // A data-only calc node gets the literal ratio 0.00151864042358426 instead of
                    // RATIO_FFT_CALC. A full FFT run with all three stages adds 26.497 + 36.186 +
                    // 1.285 = 63.968.
                    nodes.Add(
                    () =>
                    {
                        calcFactory.SetAnalyzeProgress(0);
                        calcFactory.SetCalcProgress(0);
                        IFFTCalcContext data = isDataOnly ? calcFactory.MakeDataOnly(prm, chContext.FreqFFTCalcContext) : calcFactory.Make(prm);
                        calcFactory.SetAnalyzeProgress(1);
                        calcFactory.SetCalcProgress(1);
                        chContext.FreqFFTCalcContextTemp = data;
                        return false;
                    },
                    () => calcFactory.Progress,
                    () => calcFactory.Cancel(),
                    isDataOnly ? 0.00151864042358426 : RATIO_FFT_CALC,
                    calcMessage,
                    isVisibleCancel);
                }
            }

            // The cursor stage has no data-only mode; any non-zero change result queues a full
            // Make into FreqFFTCursorContextTemp.
            if (parameterChangedContextFft.IsChangeParameterCursor(prm) > 0)
            {
                FFTCursorDataFactory cursorFactory = new FFTCursorDataFactory();
                if ((mask & ReadMask.Cursor) > 0)
                {
                    nodes.Add(
                    () =>
                    {
                        cursorFactory.SetAnalyzeProgress(0);
                        cursorFactory.SetCalcProgress(0);
                        IFFTCursorContext data = cursorFactory.Make(prm);
                        cursorFactory.SetAnalyzeProgress(1);
                        cursorFactory.SetCalcProgress(1);
                        chContext.FreqFFTCursorContextTemp = data;
                        return false;
                    },
                    () => cursorFactory.Progress,
                    () => cursorFactory.Cancel(),
                    RATIO_FFT_CURSOR,
                    cursorMessage,
                    isVisibleCancel);
                }
            }
        }

        /// <summary>
        /// Follows the FFT helper without data-only modes: analyze, calc and cursor are each queued
        /// when the octave change context reports a change and the mask holds the bit, writing
        /// OctContextTemp, FreqOctCalcContextTemp and FreqOctCursorContextTemp.
        /// </summary>
        private static void ReadAndCalcOct(ChannelContext chContext, ICalcParameter prm, ReadMask mask, ProgressNodeCollection nodes, bool isVisibleCancel, bool isCancel)
        {
            string analyzeMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_ANALYSIS";
            string calcMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_CALCULATION";
            string cursorMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_CALCULATION";

            // Only a non-zero result matters here; the individual MakeType flags are not
            // inspected.
            if (parameterChangedContextOct.IsChangeParameterAnalyze(prm) > 0)
            {
                //時間データオブジェクトを作るインスタンス
                OctTimeDataFactory timeFactory = new OctTimeDataFactory();
                if ((mask & ReadMask.Analyze) > 0)
                {
                    // The time job's result is cast to OctContext before it is stored, which
                    // throws if Make returns another IOctTimeContext implementation.
                    nodes.Add(
                        () =>
                        {
                            timeFactory.SetAnalyzeProgress(0);
                            timeFactory.SetCalcProgress(0);
                            // 時間データの作成
                            IOctTimeContext data = timeFactory.Make(prm);
                            timeFactory.SetAnalyzeProgress(1);
                            timeFactory.SetCalcProgress(1);
                            // 保つ
                            chContext.OctContextTemp = (OctContext)data;
                            return false;
                        },
                        () => timeFactory.Progress,
                        () => timeFactory.Cancel(),
                        RATIO_OCT_ANALYZE,
                        analyzeMessage,
                        isVisibleCancel);
                }
            }

            // Calc is tested on its own, so it can be queued without the analyze job when only the
            // calc test reports a change.
            if (parameterChangedContextOct.IsChangeParameterCalc(prm) > 0)
            {
                OctCalcDataFactory calcFactory = new OctCalcDataFactory();
                if ((mask & ReadMask.Calc) > 0)
                {
                    nodes.Add(
                    () =>
                    {
                        calcFactory.SetAnalyzeProgress(0);
                        calcFactory.SetCalcProgress(0);
                        IOctCalcContext data = calcFactory.Make(prm);
                        calcFactory.SetAnalyzeProgress(1);
                        calcFactory.SetCalcProgress(1);
                        chContext.FreqOctCalcContextTemp = data;
                        return false;
                    },
                    () => calcFactory.Progress,
                    () => calcFactory.Cancel(),
                    RATIO_OCT_CALC,
                    calcMessage,
                    isVisibleCancel);
                }
            }

            // The octave cursor job carries the small RATIO_OCT_CURSOR ratio of 0.040.
            if (parameterChangedContextOct.IsChangeParameterCursor(prm) > 0)
            {
                OctCursorDataFactory cursorFactory = new OctCursorDataFactory();
                if ((mask & ReadMask.Cursor) > 0)
                {
                    nodes.Add(
                    () =>
                    {
                        cursorFactory.SetAnalyzeProgress(0);
                        cursorFactory.SetCalcProgress(0);
                        IOctCursorContext data = cursorFactory.Make(prm);
                        cursorFactory.SetAnalyzeProgress(1);
                        cursorFactory.SetCalcProgress(1);
                        chContext.FreqOctCursorContextTemp = data;
                        return false;
                    },
                    () => cursorFactory.Progress,
                    () => cursorFactory.Cancel(),
                    RATIO_OCT_CURSOR,
                    cursorMessage,
                    isVisibleCancel);
                }
            }
        }

        /// <summary>
        /// ACC-RMS解析、計算、カーソルを行います。
        /// </summary>
        private static void ReadAndCalcLevel(ChannelContext chContext, ICalcParameter prm, ReadMask mask, ProgressNodeCollection nodes, bool isVisibleCancel, bool isCancel)
        {
            string analyzeMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_ANALYSIS";
            string calcMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_CALCULATION";
            string cursorMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_CALCULATION";

            // ACC-RMS results go to LevelContextTemp, LevelCalcContextTemp and
            // LevelCursorContextTemp. As in the octave helper, only a non-zero change result is
            // checked and there is no data-only path.
            if (parameterChangedContextLevel.IsChangeParameterAnalyze(prm) > 0)
            {
                LevelTimeDataFactory timeFactory = new LevelTimeDataFactory();
                if ((mask & ReadMask.Analyze) > 0)
                {
                    nodes.Add(
                        () =>
                        {
                            timeFactory.SetAnalyzeProgress(0);
                            timeFactory.SetCalcProgress(0);
                            ILevelTimeContext data = timeFactory.Make(prm);
                            timeFactory.SetAnalyzeProgress(1);
                            timeFactory.SetCalcProgress(1);
                            chContext.LevelContextTemp = data;
                            return false;
                        },
                        () => timeFactory.Progress,
                        () => timeFactory.Cancel(),
                        RATIO_LVL_ANALYZE,
                        analyzeMessage,
                        isVisibleCancel);
                }
            }

            // A calc change with a zero calculation range never reaches a node, because
            // ReadAndCalc has already removed Calc from mask.
            if (parameterChangedContextLevel.IsChangeParameterCalc(prm) > 0)
            {
                LevelCalcDataFactory calcFactory = new LevelCalcDataFactory();
                if ((mask & ReadMask.Calc) > 0)
                {
                    nodes.Add(
                    () =>
                    {
                        calcFactory.SetAnalyzeProgress(0);
                        calcFactory.SetCalcProgress(0);
                        ILevelCalcContext data = calcFactory.Make(prm);
                        calcFactory.SetAnalyzeProgress(1);
                        calcFactory.SetCalcProgress(1);
                        chContext.LevelCalcContextTemp = data;
                        return false;
                    },
                    () => calcFactory.Progress,
                    () => calcFactory.Cancel(),
                    RATIO_LVL_CALC,
                    calcMessage,
                    isVisibleCancel
                    );
                }
            }

            // The cursor job is queued only with the Cursor bit, and it carries the ratio
            // RATIO_LVL_CURSOR of 0.002.
            if (parameterChangedContextLevel.IsChangeParameterCursor(prm) > 0)
            {
                LevelCursorDataFactory cursorFactory = new LevelCursorDataFactory();
                if ((mask & ReadMask.Cursor) > 0)
                {
                    nodes.Add(
                    () =>
                    {
                        cursorFactory.SetAnalyzeProgress(0);
                        cursorFactory.SetCalcProgress(0);
                        ILevelCursorContext data = cursorFactory.Make(prm);
                        cursorFactory.SetAnalyzeProgress(1);
                        cursorFactory.SetCalcProgress(1);
                        chContext.LevelCursorContextTemp = data;
                        return false;
                    },
                    () => cursorFactory.Progress,
                    () => cursorFactory.Cancel(),
                    RATIO_LVL_CURSOR,
                    cursorMessage,
                    isVisibleCancel);
                }
            }
        }

        /// <summary>
        /// 線形解析、計算、カーソルを行います。
        /// </summary>
        private static void ReadAndCalcWave(ChannelContext chContext, ICalcParameter prm, ReadMask mask, ProgressNodeCollection nodes, bool isVisibleCancel, bool isCancel)
        {
            string analyzeMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_ANALYSIS";
            string calcMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_CALCULATION";
            string cursorMessage = isCancel ? "MESSAGE_TEXT_UNDER_CANCEL" : "MESSAGE_TEXT_UNDER_CALCULATION";

            // The linear analyze job uses RATIO_WAVE_ANALYZE, the same ratio the monitor job uses,
            // and stores its result in LinearContextTemp.
            if (parameterChangedContextLinear.IsChangeParameterAnalyze(prm) > 0)
            {
                LinearTimeDataFactory timeFactory = new LinearTimeDataFactory();

                if ((mask & ReadMask.Analyze) > 0)
                {
                    nodes.Add(
                        () =>
                        {
                            timeFactory.SetAnalyzeProgress(0);
                            timeFactory.SetCalcProgress(0);
                            ILinearTimeContext data = timeFactory.Make(prm);
                            timeFactory.SetAnalyzeProgress(1);
                            timeFactory.SetCalcProgress(1);
                            chContext.LinearContextTemp = data;
                            return false;
                        },
                        () => timeFactory.Progress,
                        () => timeFactory.Cancel(),
                        RATIO_WAVE_ANALYZE,
                        analyzeMessage,
                        isVisibleCancel);
                }
            }

            // The linear calc job is weighted RATIO_WAVE_CALC (6.328) and writes
            // LinearCalcContextTemp.
            if (parameterChangedContextLinear.IsChangeParameterCalc(prm) > 0)
            {
                LinearCalcDataFactory calcFactory = new LinearCalcDataFactory();
                if ((mask & ReadMask.Calc) > 0)
                {
                    nodes.Add(
                    () =>
                    {
                        calcFactory.SetAnalyzeProgress(0);
                        calcFactory.SetCalcProgress(0);
                        ILinearCalcContext data = calcFactory.Make(prm);
                        calcFactory.SetAnalyzeProgress(1);
                        calcFactory.SetCalcProgress(1);
                        chContext.LinearCalcContextTemp = data;
                        return false;
                    },
                    () => calcFactory.Progress,
                    () => calcFactory.Cancel(),
                    RATIO_WAVE_CALC,
                    calcMessage,
                    isVisibleCancel);
                }
            }

            // The linear cursor job has the smallest ratio in this class, RATIO_WAVE_CURSOR at
            // 0.002, and writes LinearCursorContextTemp.
            if (parameterChangedContextLinear.IsChangeParameterCursor(prm) > 0)
            {
                LinearCursorDataFactory cursorFactory = new LinearCursorDataFactory();
                if ((mask & ReadMask.Cursor) > 0)
                {
                    nodes.Add(
                    () =>
                    {
                        cursorFactory.SetAnalyzeProgress(0);
                        cursorFactory.SetCalcProgress(0);
                        ILinearCursorContext data = cursorFactory.Make(prm);
                        cursorFactory.SetAnalyzeProgress(1);
                        cursorFactory.SetCalcProgress(1);
                        chContext.LinearCursorContextTemp = data;
                        return false;
                    },
                    () => cursorFactory.Progress,
                    () => cursorFactory.Cancel(),
                    RATIO_WAVE_CURSOR,
                    cursorMessage,
                    isVisibleCancel);
                }
            }
        }




        /// <summary>
        /// 指定したチャンネルデータコンテクストをもとに、時間データ解析・計算、周波数データの解析・計算・カーソルを行います。
        /// 引数に指定されたマスク値によって、ファイルの解析、計算、カーソルのなかのどれを行うかを制御できます。
        /// </summary>
        /// <param name="chContexts">対象となるチャンネルデータコンテクスト</param>
        /// <param name="callback">解析・計算終了後のコールバック</param>
        /// <param name="mask">どの解析を行うかを制御するマスク値</param>
        /// <param name="isVisibleCancel">キャンセル機能の表示有無</param>
        /// <param name="isCancel">この処理がキャンセルを受け付けるか</param>
        public static void ReadAndCalc(ChannelContext[] chContexts, Action<bool> callback, ReadMask mask, bool isVisibleCancel = true, bool isCancel = false, bool isWithMonitor = false, IEnumerable<IAdditionalReadAndCalc> additionalReadAndCalc = null)
        {
            // One unsignaled ManualResetEvent and one result slot per channel. An empty array
            // gives empty arrays, so the wait below ends at once and UpdateContext runs on nothing
            // before the callback.
            ManualResetEvent[] handlers = chContexts.Select(x => new ManualResetEvent(false)).ToArray();
            bool[] results = chContexts.Select(x => false).ToArray();
            // 非同期で解析を行う。
            for (int i = 0; i < chContexts.Length; i++)
            {
                // count copies i because a for-loop variable is shared by all iterations; a
                // callback capturing i would see the value left when the loop ended.
                int count = i;
                // Each channel goes through the single-channel overload with isAsync forced to
                // true; an unloaded channel or a run with no nodes calls back synchronously, so
                // its handle is set during this loop.
                ReadAndCalc(chContexts[i], canceled =>
                {
                    handlers[count].Set();
                    results[count] = canceled;
                }, mask, isVisibleCancel, isCancel, true, isWithMonitor, additionalReadAndCalc);
            }
            // Waiting happens on a task so the calling thread is not blocked; WaitOne on each
            // handle in turn returns only after every channel has called back.
            Task.Factory.StartNew(() =>
            {
                //解析が終わるまで待機
                Array.ForEach(handlers, h => h.WaitOne());
                async.SynchronizationContext.Post(o =>
                {
                    // The commit-or-rollback decision reads WaitEventManager.Cluster.IsCanceled,
                    // and the flag is reset to false before the callback, so the next batch starts
                    // with it cleared.
                    bool isCanceled = WaitEventManager.Cluster.IsCanceled;
                    if (!isCanceled)
                    {
                        // Success path: UpdateContext with cache restore on, merging each distinct
                        // cache folder's "_Temp" directory into it.
                        DataContextController.UpdateContext(chContexts);
                    }
                    else
                    {
                        // Cancel path: removes the history entries, clears each channel's temp
                        // results and restores "_Back" files, using the same mask the run was
                        // started with.
                        DataContextController.DeleteTempCache(chContexts, mask);
                    }
                    WaitEventManager.Cluster.IsCanceled = false;
                    callback(isCanceled);
                }, results.Any(x => x));//一つでもキャンセルがあったらキャンセル
            });
        }

        /// <summary>
        /// チャンネルデータコクテクストの各プロパティ（イメージ等）を更新します。
        /// </summary>
        /// <param name="chContexts">更新対象のチャンネルデータコンテクスト</param>
        private static void UpdateContext(ChannelContext[] chContexts, bool isRestoreCache = true)
        {
            // Only loaded channels are updated. Update runs before CalcParameterTemp is moved to
            // CalcParameterBackup and cleared, so a later DeleteTempCache finds no temp parameter
            // to roll back for that channel.
            Array.ForEach(chContexts, context =>
            {
                if (context.IsLoaded)
                {
                    context.Update();
                    context.CalcParameterBackup = context.CalcParameterTemp;
                    context.CalcParameterTemp = null;
                }
            });
            // コンテキストのキャッシュフォルダのリストを作る
            List<string> list = new List<string>();
            // Channels whose GetCacheFolder results are equal give one entry, since List.Contains
            // filters duplicates; three loaded channels sharing two hash names yield two folders,
            // each handled once.
            for (int i = 0; i < chContexts.Length; i++)
            {
                if (chContexts[i].IsLoaded)
                {
                    string cacheFolder = chContexts[i].Project.GetCacheFolder(chContexts[i].Parameter.HashName);
                    if (!list.Contains(cacheFolder))
                    {
                        list.Add(cacheFolder);
                    }
                }
            }
            // 解析が完了、キャッシュが生成されたらTempをもとにもどす。
            if (isRestoreCache)
            {
                // With isRestoreCache false, as on the synchronous ReadAndCalc path, the folders
                // are collected but left untouched.
                DataContextController.MoveTempCache(list);
            }
        }

        /// <summary>
        /// Tempの中身を本来のキャッシュに移動する
        /// </summary>
        /// <param name="list"></param>
        private static void MoveTempCache(List<string> list)
        {
            //Tempフォルダに中身を移動するので、Tempだけを残し元のキャッシュフォルダを消して、Tempを戻す。
            //バックアップの確認
            foreach (var path in list)
            {
                // "_Back" files are deleted from every listed folder, even when that folder has no
                // "_Temp" sibling. DirectoryInfo.GetFiles inside it throws
                // DirectoryNotFoundException if the cache folder itself is missing.
                DeleteBackupCache(path);

                // For a cache folder X the temp copy is the sibling X_Temp, built by plain string
                // concatenation.
                string tempPath = path + "_Temp";
                // プロジェクトファイルの場所にコピー。
                string projectPath = path;
                // The move happens only when both X_Temp and X exist; otherwise X is left as it
                // is.
                if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(tempPath)
                    && Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(projectPath))
                {
                    // With overwrite true, the Visual Basic MoveDirectory merges X_Temp into the
                    // existing X, replacing files of the same name, and X_Temp is gone once the
                    // move succeeds.
                    Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(tempPath, projectPath, true);
                }
            }
        }

        /// <summary>
        /// Tempの中身を削除する
        /// </summary>
        /// <param name="chContexts"></param>
        /// <param name="mask">解析・計算・カーソルのマスク値</param>
        private static void DeleteTempCache(ChannelContext[] chContexts, ReadMask mask)
        {
            // Rolls back each loaded channel: history entries for this run's temp parameter are
            // removed, its temp results cleared and the temp parameter dropped.
            Array.ForEach(chContexts, context =>
            {
                if (context.IsLoaded)
                {
                    // A null CalcParameterTemp, for example after UpdateContext already moved it,
                    // removes no history, but TempClear below still runs.
                    if (context.CalcParameterTemp != null)
                    {
                        // realMask repeats the zero-range rule of ReadAndCalc so only bits that
                        // run could have recorded are removed; a mask of Analyze | Calc | Cursor
                        // with a zero range removes the Analyze and Cursor entries only.
                        ReadMask realMask = mask;
                        if (context.Parameter.TimeGraphCalcRange.IsZero)
                        {
                            realMask &= ~ReadMask.Calc;
                        }

                        // パラメータ変更処理待機
                        if ((realMask & ReadMask.Analyze) > 0)
                        {
                            // RemoveLastParameter receives the same parameter object that
                            // ReadAndCalc passed to SetLastParameter, since CalcParameterTemp
                            // holds that snapshot.
                            parameterHistoryContext.RemoveLastParameter(context.CalcParameterTemp, ReadMask.Analyze);
                        }
                        if ((realMask & ReadMask.Calc) > 0)
                        {
                            parameterHistoryContext.RemoveLastParameter(context.CalcParameterTemp, ReadMask.Calc);
                        }
                        if ((realMask & ReadMask.Cursor) > 0)
                        {
                            parameterHistoryContext.RemoveLastParameter(context.CalcParameterTemp, ReadMask.Cursor);
                        }
                    }
                    // TempClear runs for every loaded channel, with or without a temp parameter.
                    context.TempClear();
                    context.CalcParameterTemp = null;
                }
            });
            // コンテキストのキャッシュフォルダのリストを作る
            List<string> list = new List<string>();
            // The same distinct-folder rule as in UpdateContext: equal cache folders are listed
            // once.
            for (int i = 0; i < chContexts.Length; i++)
            {
                if (chContexts[i].IsLoaded)
                {
                    string cacheFolder = chContexts[i].Project.GetCacheFolder(chContexts[i].Parameter.HashName);
                    if (!list.Contains(cacheFolder))
                    {
                        list.Add(cacheFolder);
                    }
                }
            }

            // Tempを削除し、バックアップからキャッシュを戻す。
            foreach (var cacheFolder in list)
            {
                // Each folder's X_Temp is deleted if present, and then its "_Back" files are
                // renamed back, undoing the backup.
                string tempPath = cacheFolder + "_Temp";
                if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(tempPath))
                {
                    FileUtils.DeleteDirectory(tempPath);
                }

                // RestoreBackupCache runs even when no X_Temp existed.
                DataContextController.RestoreBackupCache(cacheFolder);
            }
        }

        /// <summary>
        /// バックアップされたキャッシュを指定されたパスに帰還します。
        /// </summary>
        /// <param name="path"></param>
        public static void RestoreBackupCache(string path)
        {
            // Only files directly in the folder are scanned, because GetFiles is called without a
            // search option; subfolders and their "_Back" files are not touched. A missing folder
            // makes GetFiles throw DirectoryNotFoundException.
            DirectoryInfo tempDir = new DirectoryInfo(path);
            foreach (FileInfo file in tempDir.GetFiles())
            {
                if (file.Name.Contains("_Back"))
                {
                    // The last "_Back" in the full path is cut out; it has no separator, so that
                    // occurrence lies in the file name. wave_Back.dat becomes wave.dat and
                    // x_Backup.bin becomes xup.bin. MoveTo throws IOException if the target
                    // already exists.
                    file.MoveTo(file.FullName.Remove(file.FullName.LastIndexOf("_Back"), "_Back".Length));
                }
            }
        }

        /// <summary>
        /// チャンネルデータのキャッシュをバックアップされたチャンネルデータ中身に戻します。
        /// </summary>
        /// <param name="context">処理対象のチャンネルデータ</param>
        public static void RestoreBackupCache(ChannelContext context)
        {
            // Resolves the cache folder the same way UpdateContext does and renames its "_Back"
            // files in place, without touching history or temp results.
            string path = context.Project.GetCacheFolder(context.Parameter.HashName);
            RestoreBackupCache(path);
        }

        /// <summary>
        /// バックアップファイルを削除します。
        /// </summary>
        /// <param name="path"></param>
        private static void DeleteBackupCache(string path)
        {
            // Deletes every top-level file whose name contains "_Back" anywhere, not only before
            // the extension; both wave_Back.dat and x_Backup.bin match.
            DirectoryInfo tempDir = new DirectoryInfo(path);
            foreach (FileInfo file in tempDir.GetFiles())
            {
                if (file.Name.Contains("_Back"))
                {
                    file.Delete();
                }
            }
        }
    }

}
