/*
 * Keeps one channel's analysis state: its Parameter, its Project, and a live, backup and temporary
 * slot for each computed context (monitor, waveform, level, band level, spectrogram, and the
 * cursor and result contexts). Parameter_PropertyChanged receives changes to the Parameter. It
 * clears cached results, resets the calculation range, refreshes average counts or reruns cursor
 * calculations. CreateContext fills the live slots once files are loaded, BackUp and Restore
 * exchange live and backup slots, and Update promotes non-null temporary slots and then empties
 * them. Most branches read GvAnalysis settings when GvAnalysis is enabled and Analysis settings
 * otherwise.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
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
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using static Drameza.CalculationModule.BandFilters;
using Drameza.CalculationModule.FFT;

namespace VenusCore.Gears.Contexts
{
    /// <summary>
    /// データコンテキスト
    /// </summary>
#pragma warning disable CS0618, CS0612
    [ClassInterface(ClassInterfaceType.AutoDual)]
#pragma warning restore CS0618, CS0612
    public class ChannelContext : BaseVM
    {
        /// <summary>
        /// 書き込みバッファサイズ
        /// </summary>
        public const int CACHE_WRITE_BUFF_SIZE = 2097152;

        /// <summary>
        /// FFT 再解析
        /// </summary>
        public bool fftRest;

        /// <summary>
        /// Backing field of IsShowNotTargetLayer; every write in this class goes through the
        /// property, so each one raises IsShowNotTargetLayerChanged.
        /// </summary>
        private bool isShowNotTargetLayer;
        /// <summary>
        /// Starts true and is recomputed only by IsEnableTonalAudibilityConditionsChange, so until
        /// that method runs IsEnableTonalAudibility reports true whatever the current settings are.
        /// </summary>
        private bool isEnableTonalAudibility = true;

        /// <summary>
        /// Creates the channel for project p with channel number no; the live Parameter and its
        /// backup are built from the same number but are two separate instances.
        /// </summary>
        public ChannelContext(Project.Project p, int no)
        {
            // Project is stored here because the change handler passes it to ToCalcParameter every
            // time it builds calculation parameters.
            Project = p;

            Parameter = new Parameter(no);
            ParameterBackUp = new Parameter(no);

            // Only the live Parameter is subscribed, so edits made to ParameterBackUp never reach
            // Parameter_PropertyChanged.
            Parameter.PropertyChanged += new PropertyChangedEventHandler(Parameter_PropertyChanged);
        }

        /// <summary>
        /// Builds a fresh data object for the given time-analysis type from the channel's converted
        /// calculation parameters; in this class it serves only to ask whether a cache exists for a
        /// range. Any type not listed below leaves the result null, and callers then skip the cache
        /// check.
        /// </summary>
        private CalcData GetTimeDatacontext(ChannelContext ctxt, TimeAnalysisType type)
        {
            CalcData dataContext = null;

            //選択範囲の条件はAnalysis設定から更新されるためコピーしない
            //フィルター条件はUpdateで変更されるので、ここではコピーしない

            ICalcParameter calcparams = ctxt.Parameter.ToCalcParameter(ctxt.Project);

            switch (type)
            {
                case TimeAnalysisType.Wave:
                    dataContext = new LinearData(calcparams);
                    break;
                case TimeAnalysisType.Level:
                    dataContext = new LevelData(calcparams);
                    break;
                // BandLevel time analysis uses OctaveData, the same class that OCT frequency
                // analysis uses.
                case TimeAnalysisType.BandLevel:
                    dataContext = new OctaveData(calcparams);
                    break;
                // Spectrogram uses FFTData, the same class as FFT frequency analysis.
                case TimeAnalysisType.Spectrogram:
                    dataContext = new FFTData(calcparams);
                    break;
            }

            return dataContext;
        }

        /// <summary>
        /// Frequency-side counterpart of GetTimeDatacontext: OCT gives OctaveData, FFT gives
        /// FFTData, and None or any unlisted value gives null, which the caller treats as nothing
        /// to check.
        /// </summary>
        private CalcData GetFreqDataContext(ChannelContext ctxt, FreqAnalysisType type)
        {
            CalcData dataContext = null;

            //選択範囲の条件はAnalysis設定から更新されるためコピーしない
            //フィルター条件はUpdateで変更されるので、ここではコピーしない

            ICalcParameter calcparams = ctxt.Parameter.ToCalcParameter(ctxt.Project);

            switch (type)
            {
                case FreqAnalysisType.OCT:
                    dataContext = new OctaveData(calcparams);
                    break;
                case FreqAnalysisType.FFT:
                    dataContext = new FFTData(calcparams);
                    break;
                // None is listed explicitly but ends like any unmatched value, with a null result.
                case FreqAnalysisType.None:
                    break;
            }

            return dataContext;
        }

        /// <summary>
        /// Reacts to one changed Parameter property by name. With a monitor present, it clears the
        /// results of each analysis whose inputs include that property. When the range or an
        /// analysis type changes, it also resets the calculation range if a needed cache is absent.
        /// Apart from the monitor check, a range change updates the frame average count, and a time
        /// cursor change reruns the cursor calculation. A frequency cursor range change reruns it
        /// too and updates the frequency and band cursor positions. Each cursor path blocks the
        /// calling thread until ReadAndCalc calls back.
        /// </summary>
        private void Parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //モニタ用
            if (Monitor != null)
            {
                // Without GvAnalysis the filter and analysis property names come from
                // Parameter.Analysis; the else branch builds the same lists from the GvAnalysis
                // equivalents.
                if (!Parameter.GvAnalysis.IsEnabled)
                {
                    // Filter and integral/differential settings feed every analysis, so this
                    // shared list is the base of each list below. Example: a change to HPFCutOff
                    // matches all four lists and clears waveform, level, band and FFT data in one
                    // call.
                    var RefleactionAnalysisList = new[]
                    {
                        Extensions.GetName(() => Parameter.Analysis.HPFAttenuation),
                        Extensions.GetName(() => Parameter.Analysis.HPFCutOff),
                        Extensions.GetName(() => Parameter.Analysis.LPFAttenuation),
                        Extensions.GetName(() => Parameter.Analysis.LPFCutOff),
                        Extensions.GetName(() => Parameter.Analysis.IntegralDifferential),
                    };

                    // Waveform results depend on the shared inputs plus the time-domain frequency
                    // weighting.
                    var timeAnalysisList = RefleactionAnalysisList.Concat(
                        new[]
                        {
                            Extensions.GetName(() => Parameter.Analysis.TimeFrequencyWeighting)
                        });
                    // Level results add time weighting to the waveform inputs.
                    var levelAnalysisList = RefleactionAnalysisList.Concat(
                        new[]
                        {
                            Extensions.GetName(() => Parameter.Analysis.TimeFrequencyWeighting),
                            Extensions.GetName(() => Parameter.Analysis.TimeWeighting)
                        }
                        );
                    // Band results depend on frequency-domain weighting, time weighting and band
                    // width instead of the time-domain weighting.
                    var octAnalysisList = RefleactionAnalysisList.Concat(
                       new[]
                        {
                            Extensions.GetName(() => Parameter.Analysis.FreqFrequencyWeighting),
                            Extensions.GetName(() => Parameter.Analysis.TimeWeighting),
                            Extensions.GetName(() => Parameter.Analysis.BandWidth),
                        }
                        );
                    // FFT results have the largest set of inputs. It includes frame and overlap
                    // length, the window, the PSD, magnitude and amplitude types, the statistics
                    // settings and the monitor range itself. Moving the range alone therefore
                    // clears the FFT data.
                    var fftAnalysisList = RefleactionAnalysisList.Concat(
                    new[]
                        {
                            Extensions.GetName(() => Parameter.Analysis.FreqFrequencyWeighting),
                            Extensions.GetName(() => Parameter.Analysis.FrameLength),
                            Extensions.GetName(() => Parameter.Analysis.OverlapLength),
                            Extensions.GetName(() => Parameter.StatsFrequencyWeighting),
                            Extensions.GetName(() => Parameter.StatsIntegralDifferential),
                            Extensions.GetName(() => Parameter.Analysis.WindowType),
                            Extensions.GetName(() => Parameter.Analysis.PSDType),
                            Extensions.GetName(() => Parameter.Analysis.MagType),
                            Extensions.GetName(() => Parameter.Analysis.AmplitudeType),
                            Extensions.GetName(() => Parameter.MonitorSelectRange),
                        }
                        );

                    // Each match builds a data object from the current parameters and calls Clear
                    // on it; the object itself is not kept. Several ifs can match one name, for
                    // example FreqFrequencyWeighting clears both the band and the FFT data.
                    if (timeAnalysisList.Contains(e.PropertyName))
                    {
                        LinearData dataContext = new LinearData(Parameter.ToCalcParameter(Project));
                        dataContext.Clear();
                    }

                    if (levelAnalysisList.Contains(e.PropertyName))
                    {
                        LevelData dataContext = new LevelData(Parameter.ToCalcParameter(Project));
                        dataContext.Clear();
                    }

                    if (octAnalysisList.Contains(e.PropertyName))
                    {
                        OctaveData dataContext = new OctaveData(Parameter.ToCalcParameter(Project));
                        dataContext.Clear();
                    }

                    if (fftAnalysisList.Contains(e.PropertyName))
                    {
                        FFTData dataContext = new FFTData(Parameter.ToCalcParameter(Project));
                        dataContext.Clear();
                    }

                    //選択範囲が更新される場合は、キャッシュ存在しなければSetTimeGraphCalcRange()
                    if (Extensions.GetName(() => Parameter.MonitorSelectRange).Equals(e.PropertyName) ||
                        Extensions.GetName(() => Parameter.Analysis.TimeAnalysisType).Equals(e.PropertyName) ||
                        Extensions.GetName(() => Parameter.Analysis.FreqAnalysisType).Equals(e.PropertyName))
                    {
                        #region if文内で使用する宣言
                        // Becomes true when either data object reports that no cache exists for
                        // the current monitor range; only then is the calculation range reset.
                        var useCache = false;
                        CalcData timeDataContext = null;
                        CalcData freqDataContext = null;
                        #endregion
                        // A null result from an unmapped analysis type is skipped rather than
                        // counted as a missing cache.
                        timeDataContext = GetTimeDatacontext(this, Parameter.Analysis.TimeAnalysisType);
                        if (timeDataContext != null)
                        {
                            // Evaluation stops at the first true operand, so once one object lacks
                            // a cache the second ExistsCache call is not made.
                            useCache = useCache ||
                                       !timeDataContext.ExistsCache(Parameter.MonitorSelectRange.Start, Parameter.MonitorSelectRange.End);
                        }
                        freqDataContext = GetFreqDataContext(this, Parameter.Analysis.FreqAnalysisType);
                        if (freqDataContext != null)
                        {
                            useCache = useCache ||
                                       !freqDataContext.ExistsCache(Parameter.MonitorSelectRange.Start, Parameter.MonitorSelectRange.End);
                        }
                        if (useCache)
                        {
                            // The calculation range is set to (0, 0) only when a cache is missing;
                            // with both caches present the existing range is kept.
                            Parameter.SetTimeGraphCalcRange(new SelectRange(0, 0));
                        }
                    }
                }
                else
                {
                    // Same clearing as the Analysis branch but keyed on GvAnalysis names; here
                    // TimeAnalysisType belongs to the shared list, so changing it clears every
                    // kind of data.
                    var RefleactionAnalysisList = new[]
                    {
                        Extensions.GetName(() => Parameter.GvAnalysis.HPFAttenuation),
                        Extensions.GetName(() => Parameter.GvAnalysis.HPF),
                        Extensions.GetName(() => Parameter.GvAnalysis.LPFAttenuation),
                        Extensions.GetName(() => Parameter.GvAnalysis.LPF),
                        Extensions.GetName(() => Parameter.GvAnalysis.IntegralDifferential),
                        Extensions.GetName(() => Parameter.GvAnalysis.TimeAnalysisType)
                    };

                    // With GvAnalysis, waveform results depend on the shared inputs plus the
                    // displayed time-domain weighting.
                    var timeAnalysisList = RefleactionAnalysisList.Concat(
                        new[]
                        {
                            Extensions.GetName(() => Parameter.GvAnalysis.DispTimeFrequencyWeighting)
                        });
                    var levelAnalysisList = RefleactionAnalysisList.Concat(
                        new[]
                        {
                            Extensions.GetName(() => Parameter.GvAnalysis.DispTimeFrequencyWeighting),
                            Extensions.GetName(() => Parameter.GvAnalysis.TimeWeighting)
                        }
                        );
                    // Band results here use FreqTimeWeighting, while the level list uses
                    // TimeWeighting.
                    var octAnalysisList = RefleactionAnalysisList.Concat(
                       new[]
                        {
                            Extensions.GetName(() => Parameter.GvAnalysis.DispFreqFrequencyWeighting),
                            Extensions.GetName(() => Parameter.GvAnalysis.FreqTimeWeighting),
                            Extensions.GetName(() => Parameter.GvAnalysis.BandWidth),
                        }
                        );
                    // FFT inputs mirror the Analysis branch, taken from GvAnalysis except for the
                    // statistics settings and the monitor range, which live on Parameter itself.
                    var fftAnalysisList = RefleactionAnalysisList.Concat(
                    new[]
                        {
                            Extensions.GetName(() => Parameter.GvAnalysis.DispFreqFrequencyWeighting),
                            Extensions.GetName(() => Parameter.GvAnalysis.FrameLength),
                            Extensions.GetName(() => Parameter.GvAnalysis.OverlapLength),
                            Extensions.GetName(() => Parameter.StatsFrequencyWeighting),
                            Extensions.GetName(() => Parameter.StatsIntegralDifferential),
                            Extensions.GetName(() => Parameter.GvAnalysis.WindowType),
                            Extensions.GetName(() => Parameter.GvAnalysis.PSDType),
                            Extensions.GetName(() => Parameter.GvAnalysis.MagType),
                            Extensions.GetName(() => Parameter.GvAnalysis.AmplitudeType),
                            Extensions.GetName(() => Parameter.MonitorSelectRange),
                        }
                        );

                    if (timeAnalysisList.Contains(e.PropertyName))
                    {
                        LinearData dataContext = new LinearData(Parameter.ToCalcParameter(Project));
                        dataContext.Clear();
                    }

                    if (levelAnalysisList.Contains(e.PropertyName))
                    {
                        LevelData dataContext = new LevelData(Parameter.ToCalcParameter(Project));
                        dataContext.Clear();
                    }

                    if (octAnalysisList.Contains(e.PropertyName))
                    {
                        OctaveData dataContext = new OctaveData(Parameter.ToCalcParameter(Project));
                        dataContext.Clear();
                    }

                    if (fftAnalysisList.Contains(e.PropertyName))
                    {
                        FFTData dataContext = new FFTData(Parameter.ToCalcParameter(Project));
                        dataContext.Clear();
                    }

                    //選択範囲が更新される場合は、キャッシュ存在しなければSetTimeGraphCalcRange()
                    if (Extensions.GetName(() => Parameter.MonitorSelectRange).Equals(e.PropertyName) ||
                        Extensions.GetName(() => Parameter.Analysis.TimeAnalysisType).Equals(e.PropertyName) ||
                        Extensions.GetName(() => Parameter.Analysis.FreqAnalysisType).Equals(e.PropertyName))
                    {
                        #region if文内で使用する宣言
                        // Same missing-cache test as the Analysis branch, but the analysis types
                        // used to build the data objects come from GvAnalysis.
                        bool UseCache = false;
                        CalcData timeDataContext = null;
                        CalcData freqDataContext = null;
                        #endregion
                        timeDataContext = GetTimeDatacontext(this, Parameter.GvAnalysis.TimeAnalysisType);
                        if (timeDataContext != null)
                        {
                            UseCache = UseCache ||
                                       !timeDataContext.ExistsCache(Parameter.MonitorSelectRange.Start, Parameter.MonitorSelectRange.End);
                        }
                        // A frequency type of None gives no data object, so only the time side is
                        // checked.
                        freqDataContext = GetFreqDataContext(this, Parameter.GvAnalysis.FreqAnalysisType);
                        if (freqDataContext != null)
                        {
                            UseCache = UseCache ||
                                       !freqDataContext.ExistsCache(Parameter.MonitorSelectRange.Start, Parameter.MonitorSelectRange.End);
                        }
                        if (UseCache)
                        {
                            // Reached only when at least one of the two data objects has no cache
                            // for the range.
                            Parameter.SetTimeGraphCalcRange(new SelectRange(0, 0));
                        }
                    }
                }
            }

            //カーソル解析
            List<string> cursorList = new List<string> {
                Extensions.GetName(() => Parameter.Analysis.PoaRangeFft),
                Extensions.GetName(() => Parameter.Analysis.PoaRangeOct),
                Extensions.GetName(() => Parameter.Analysis.PoaRangeOct3rd),
            };

            // At most one of the following three branches runs per change: monitor range, time
            // cursor, or frequency cursor range. They run whether or not a monitor exists.
            if (e.PropertyName.Equals(Extensions.GetName(() => Parameter.MonitorSelectRange)))
            {
                // The average count is the number of frames GetFrameNum finds in the new monitor
                // range for the active frame length, overlap, sampling rate and window. It is
                // stored on whichever settings set is active.
                if (!Parameter.GvAnalysis.IsEnabled)
                {
                    //平均化回数更新
                    long AnalysisAaveCount = Functions.GetFrameNum(Parameter.Analysis.FrameLength,
                                                    Parameter.Analysis.OverlapLength,
                                                    Parameter.SamplingRate,
                                                    Parameter.Analysis.WindowType,
                                                    Parameter.MonitorSelectRange,  //変数更新中
                                                    -1,
                                                    -1
                                                    );
                    Parameter.Analysis.AverageCount = AnalysisAaveCount;
                }
                else
                {
                    //平均化回数更新
                    long GvAnalysisAaveCount = Functions.GetFrameNum(Parameter.GvAnalysis.FrameLength,
                                                    Parameter.GvAnalysis.OverlapLength,
                                                    Parameter.SamplingRate,
                                                    Parameter.GvAnalysis.WindowType,
                                                    Parameter.MonitorSelectRange,  //変数更新中
                                                    -1,
                                                    -1
                                                    );
                    // Only the GvAnalysis path sets fftRest; nothing in this class resets it to
                    // false.
                    fftRest = true;// 再解析
                    Parameter.GvAnalysis.AverageCount = GvAnalysisAaveCount;
                }
                
            }
            else if (e.PropertyName.Equals(Extensions.GetName(() => Parameter.TimeGraphCursor)))
            {
                // The event starts unset and the ReadAndCalc callback sets it, so WaitOne holds
                // this handler until the cursor calculation has called back. If the callback never
                // runs, the handler does not return.
                ManualResetEvent waitEvent = new ManualResetEvent(false);

                //カーソル変更時
                DataContextController.ReadAndCalc(this, c => waitEvent.Set(), ReadMask.Cursor, true,
                                                  false, false, false);
                // Blocks the thread that raised the property change until the callback above has
                // run.
                waitEvent.WaitOne();
            }
            else if (cursorList.Contains(e.PropertyName))
            {
                // A frequency cursor range change is ignored when it belongs to an analysis that
                // is not selected. PoaRangeFft matters only with FFT frequency analysis, and the
                // two octave ranges only with OCT. These returns come before ReadAndCalc, so
                // nothing is recalculated.
                if (!Parameter.GvAnalysis.IsEnabled)
                {
                    //全体解除のカーソル変更禁止あり
                    if (e.PropertyName.Equals(Extensions.GetName(() => Parameter.Analysis.PoaRangeFft))
                        && Parameter.Analysis.FreqAnalysisType != FreqAnalysisType.FFT)
                    {
                        return;
                    }

                    if (e.PropertyName.Equals(Extensions.GetName(() => Parameter.Analysis.PoaRangeOct))
                        || e.PropertyName.Equals(Extensions.GetName(() => Parameter.Analysis.PoaRangeOct3rd)))
                    {
                        if (Parameter.Analysis.FreqAnalysisType != FreqAnalysisType.OCT)
                        {
                            return;
                        }
                    }

                    ManualResetEvent waitEvent = new ManualResetEvent(false);

                    // ReadAndCalc is started before the UpdatePoa calls, and the wait follows
                    // them. The position updates are therefore issued before the handler waits for
                    // the callback.
                    DataContextController.ReadAndCalc(this, c => waitEvent.Set(), ReadMask.Cursor, true,
                                      false, false, false);

                       // カーソル表示位置更新：周波数グラフ・TB・データラベル
                    if (Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        // A null FFT result context is skipped without updating anything.
                        if (FreqFFTCalcContext != null)
                        {
                            // A new factory is created on each change and serves only this one
                            // UpdatePoa call.
                            FFTCalcDataFactory factory = new FFTCalcDataFactory();
                            ICalcParameter calcparams = Parameter.ToCalcParameter(Project);
                            factory.UpdatePoa(calcparams, FreqFFTCalcContext);
                        }
                    }
                    else if (Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        // With OCT, the octave result context and, when present, the band-level
                        // data of OctContext both receive the new cursor range.
                        if (FreqOctCalcContext != null)
                        {
                            ICalcParameter calcparams = Parameter.ToCalcParameter(Project);
                            OctCalcDataFactory factory = new OctCalcDataFactory();
                            factory.UpdatePoa(calcparams, FreqOctCalcContext);
                        }

                        //バンドレベルグラフ表示
                        if (OctContext != null)
                        {
                            ICalcParameter calcparams = Parameter.ToCalcParameter(Project);
                            OctTimeDataFactory factory = new OctTimeDataFactory();
                            // The band-level update goes through OctContext.BandData rather than
                            // the context object itself.
                            factory.UpdatePoa(calcparams, OctContext.BandData);
                        }
                    }

                    // Released only after the callback of the ReadAndCalc started above.
                    waitEvent.WaitOne();
                }
                else
                {
                    //全体解除のカーソル変更禁止あり
                    if (e.PropertyName.Equals(Extensions.GetName(() => Parameter.GvAnalysis.PoaRangeFft))
                        && Parameter.GvAnalysis.FreqAnalysisType != FreqAnalysisType.FFT)
                    {
                        // Same filtering as the Analysis branch, but the selected frequency
                        // analysis is read from GvAnalysis.
                        return;
                    }

                    if (e.PropertyName.Equals(Extensions.GetName(() => Parameter.GvAnalysis.PoaRangeOct))
                        || e.PropertyName.Equals(Extensions.GetName(() => Parameter.GvAnalysis.PoaRangeOct3rd)))
                    {
                        if (Parameter.GvAnalysis.FreqAnalysisType != FreqAnalysisType.OCT)
                        {
                            return;
                        }
                    }

                    ManualResetEvent waitEvent = new ManualResetEvent(false);

                    // Started before the position updates below and awaited after them, as in the
                    // Analysis branch.
                    DataContextController.ReadAndCalc(this, c => waitEvent.Set(), ReadMask.Cursor, true,
                                      false, false, false);

                    // カーソル表示位置更新：周波数グラフ・TB・データラベル
                    if (Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        // Position updates follow the GvAnalysis frequency type; null result
                        // contexts are skipped.
                        if (FreqFFTCalcContext != null)
                        {
                            FFTCalcDataFactory factory = new FFTCalcDataFactory();
                            ICalcParameter calcparams = Parameter.ToCalcParameter(Project);
                            factory.UpdatePoa(calcparams, FreqFFTCalcContext);
                        }
                    }
                    else if(Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        if (FreqOctCalcContext != null)
                        {
                            ICalcParameter calcparams = Parameter.ToCalcParameter(Project);
                            OctCalcDataFactory factory = new OctCalcDataFactory();
                            factory.UpdatePoa(calcparams, FreqOctCalcContext);
                        }

                        //バンドレベルグラフ表示
                        if (OctContext != null)
                        {
                            ICalcParameter calcparams = Parameter.ToCalcParameter(Project);
                            OctTimeDataFactory factory = new OctTimeDataFactory();
                            factory.UpdatePoa(calcparams, OctContext.BandData);
                        }
                    }

                    // Holds the handler until the cursor calculation has called back.
                    waitEvent.WaitOne();
                }
            }

        }

        #region Method
        /// <summary>
        /// コンテキストを作成
        /// </summary>
        public void CreateContext()
        {
            // The precondition is that Parameter lists at least one file; otherwise
            // FileNotFoundException is thrown before anything is created. Each call replaces every
            // live context slot with a new instance.
            if (!IsLoaded)
                throw new FileNotFoundException("files not loaded");

            //全Channelが同一ChunkSizeか確認
            Parameter.IsSameChunk(Parameter.Files);

            //Monitor Context
            Monitor = new MonitorContext();
            //　波形データ
            LinearContext = new LinearContext();
            //　レベルデータ
            LevelContext = new LevelContext();
            //　バンドレベルデータ
            OctContext = new OctContext();
            //　スペクトログラム
            SpectrogramContext = new SpectrogramContext();
            //　OCT Cursor
            FreqOctCursorContext = new FreqOctCursorContext();
            //　OCT Calc
            FreqOctCalcContext = new FreqOctCalcContext();
            //　FFT
            FreqFFTCursorContext = new FreqFFTCursorContext();
            //　FFT CalcPoint
            FreqFFTCalcContext = new FreqFFTCalcContext();
            //　レベルCursor結果
            LevelCalcContext = new LevelCalcContext();
            //　波形Cursor結果
            LinearCalcContext = new LinearCalcContext();
            //Waveformカーソルデータ
            LinearCursorContext = new LinearCursorContext();
            //Levelカーソルデータ
            LevelCursorContext = new LevelCursorContext();
        }

        /// <summary>
        /// バックアップを作成
        /// </summary>
        public void BackUp()
        {
            //Monitor Context
            MonitorBackUp = Monitor;
            //　波形データ
            LinearContextBackUp = LinearContext;
            //　レベルデータ
            LevelContextBackUp = LevelContext;
            //　バンドレベルデータ
            OctContextBackUp = OctContext;
            //　スペクトログラム
            SpectrogramContextBackUp = SpectrogramContext;
            //　OCT Cursor
            FreqOctCursorContextBackUp = FreqOctCursorContext;
            //　OCT Calc
            FreqOctCalcContextBackUp = FreqOctCalcContext;
            //　FFT
            FreqFFTCursorContextBackUp = FreqFFTCursorContext;
            //　FFT CalcPoint
            FreqFFTCalcContextBackUp = FreqFFTCalcContext;
            //　レベルCursor結果
            LevelCalcContextBackUp = LevelCalcContext;
            //　波形Cursor結果
            LinearCalcContextBackUp = LinearCalcContext;
            //Waveformカーソルデータ
            LinearCursorContextBackUp = LinearCursorContext;
            //Levelカーソルデータ
            LevelCursorContextBackUp = LevelCursorContext;
        }

        /// <summary>
        /// Puts the references captured by BackUp back into the live slots. If BackUp has never
        /// been called, every listed live slot becomes null, because the backup properties start
        /// out null.
        /// </summary>
        public void Restore()
        {
            Monitor = MonitorBackUp;
            LinearContext = LinearContextBackUp;
            LevelContext = LevelContextBackUp;
            OctContext = OctContextBackUp;
            SpectrogramContext = SpectrogramContextBackUp;
            FreqOctCursorContext = FreqOctCursorContextBackUp;
            FreqOctCalcContext = FreqOctCalcContextBackUp;
            FreqFFTCursorContext = FreqFFTCursorContextBackUp;
            FreqFFTCalcContext = FreqFFTCalcContextBackUp;
            LevelCalcContext = LevelCalcContextBackUp;
            LinearCalcContext = LinearCalcContextBackUp;
            LinearCursorContext = LinearCursorContextBackUp;
            LevelCursorContext = LevelCursorContextBackUp;
        }

        /// <summary>
        /// Makes each filled temporary slot live, and a null temporary leaves the current live
        /// context in place. Example: if only LevelContextTemp and LevelCalcContextTemp were set,
        /// only LevelContext and LevelCalcContext change. TempClear runs last, so the same
        /// temporaries are never promoted twice.
        /// </summary>
        public void Update()
        {
            //Monitor Context
            if (MonitorTemp != null)
            {
                Monitor = MonitorTemp;
            }
            //　波形データ
            if (LinearContextTemp != null)
            {
                LinearContext = LinearContextTemp;
            }
            //　波形解析結果
            if (LinearCalcContextTemp != null)
            {
                LinearCalcContext = LinearCalcContextTemp;
            }
            //Waveformカーソルデータ
            if (LinearCursorContextTemp != null)
            {
                LinearCursorContext = LinearCursorContextTemp;
            }
            //　レベルデータ
            if (LevelContextTemp != null)
            {
                LevelContext = LevelContextTemp;
            }
            //　レベル解析結果
            if (LevelCalcContextTemp != null)
            {
                LevelCalcContext = LevelCalcContextTemp;
            }
            //Levelカーソルデータ
            if (LevelCursorContextTemp != null)
            {
                LevelCursorContext = LevelCursorContextTemp;
            }
            //　バンドレベルデータ
            if (OctContextTemp != null)
            {
                OctContext = OctContextTemp;
            }
            //　OCT Cursor
            if (FreqOctCursorContextTemp != null)
            {
                FreqOctCursorContext = FreqOctCursorContextTemp;
            }
            //　OCT Calc
            if (FreqOctCalcContextTemp != null)
            {
                FreqOctCalcContext = FreqOctCalcContextTemp;
            }
            //　スペクトログラム
            if (SpectrogramContextTemp != null)
            {
                SpectrogramContext = SpectrogramContextTemp;
            }
            //　FFT
            if (FreqFFTCursorContextTemp != null)
            {
                FreqFFTCursorContext = FreqFFTCursorContextTemp;
            }
            //　FFT Calc
            if (FreqFFTCalcContextTemp != null)
            {
                FreqFFTCalcContext = FreqFFTCalcContextTemp;
            }

            // After clearing, a later Update without new temporaries changes nothing.
            TempClear();
        }

        /// <summary>
        /// Empties every temporary context slot; ParameterTemp and CalcParameterTemp are left as
        /// they are.
        /// </summary>
        public void TempClear()
        {
            MonitorTemp = null;
            LinearContextTemp = null;
            LinearCalcContextTemp = null;
            LinearCursorContextTemp = null;
            LevelContextTemp = null;
            LevelCalcContextTemp = null;
            LevelCursorContextTemp = null;
            OctContextTemp = null;
            FreqOctCursorContextTemp = null;
            FreqOctCalcContextTemp = null;
            SpectrogramContextTemp = null;
            FreqFFTCursorContextTemp = null;
            FreqFFTCalcContextTemp = null;
        }

        /// <summary>
        /// Disposes each live context that implements IDisposable. Backup and temporary slots are
        /// left as they are. It then may delete the channel's cache folders.
        /// </summary>
        public override void Dispose()
        {
            if (Monitor is IDisposable)
            {
                (Monitor as IDisposable).Dispose();
            }
            if (LinearContext is IDisposable)
            {
                (LinearContext as IDisposable).Dispose();
            }
            if (LevelContext is IDisposable)
            {
                (LevelContext as IDisposable).Dispose();
            }
            // OctContext and SpectrogramContext are typed as classes, so they are disposed
            // directly after a null check instead of through an IDisposable test.
            if (OctContext != null)
            {
                OctContext.Dispose();
            }
            if (SpectrogramContext != null)
            {
                SpectrogramContext.Dispose();
            }
            if (FreqOctCursorContext is IDisposable)
            {
                (FreqOctCursorContext as IDisposable).Dispose();
            }
            if (FreqOctCalcContext is IDisposable)
            {
                (FreqOctCalcContext as IDisposable).Dispose();
            }
            if (FreqFFTCursorContext is IDisposable)
            {
                (FreqFFTCursorContext as IDisposable).Dispose();
            }
            if (FreqFFTCalcContext is IDisposable)
            {
                (FreqFFTCalcContext as IDisposable).Dispose();
            }
            if (LevelCalcContext is IDisposable)
            {
                (LevelCalcContext as IDisposable).Dispose();
            }
            if (LinearCalcContext is IDisposable)
            {
                (LinearCalcContext as IDisposable).Dispose();
            }
            if (LinearCursorContext is IDisposable)
            {
                (LinearCursorContext as IDisposable).Dispose();
            }
            if (LevelCursorContext is IDisposable)
            {
                (LevelCursorContext as IDisposable).Dispose();
            }

            // Cache folders are removed only for a loaded channel and only when the application
            // setting says caches are not kept in the project.
            if (IsLoaded && !Project.AppSetting.IsInProjectCache)
            {
                // Both the cache folder and the temporary cache folder are located from
                // Parameter.HashName, and they are deleted after the contexts have been disposed.
                string directoryPath = Project.GetCacheFolder(Parameter.HashName);
                Project.DeleteDirectory(directoryPath);
                string tempCacheDirectoryPath = Project.GetTempCacheFolder(Parameter.HashName);
                Project.DeleteDirectory(tempCacheDirectoryPath);
            }
        }

        #endregion
        #region Context

        /// <summary>
        /// Set once in the constructor; the private setter keeps outside code from replacing the
        /// instance whose PropertyChanged event this class listens to.
        /// </summary>
        public Parameter Parameter { get; private set; }

        /// <summary>
        /// Live slots; CreateContext, Update and Restore replace these as whole objects.
        /// </summary>
        public IMonitorTimeContext Monitor { get; set; }

        public ILinearTimeContext LinearContext { get; set; }

        public ILevelTimeContext LevelContext { get; set; }

        public OctContext OctContext { get; set; }

        public SpectrogramContext SpectrogramContext { get; set; }

        public IOctCursorContext FreqOctCursorContext { get; set; }
        public IOctCalcContext FreqOctCalcContext { get; set; }

        public IFFTTimeContext FreqFFTTimeContext { get; set; }
        public IFFTCursorContext FreqFFTCursorContext { get; set; }
        public IFFTCalcContext FreqFFTCalcContext { get; set; }

        public ILevelCalcContext LevelCalcContext { get; set; }
        public ILinearCalcContext LinearCalcContext { get; set; }
        public ILinearCursorContext LinearCursorContext { get; set; }
        public ILevelCursorContext LevelCursorContext { get; set; }

        #endregion

        #region ContextBackUp

        public Parameter ParameterBackUp { get; private set; }
        /// <summary>
        /// These backup slots have private setters, so only BackUp fills them, while the
        /// interface-typed backup slots below can also be set from outside.
        /// </summary>
        public IMonitorTimeContext MonitorBackUp { get; private set; }
        public ILinearTimeContext LinearContextBackUp { get; set; }
        public ILevelTimeContext LevelContextBackUp { get; private set; }
        public OctContext OctContextBackUp { get; private set; }
        public SpectrogramContext SpectrogramContextBackUp { get; private set; }

        public IOctCursorContext FreqOctCursorContextBackUp { get; set; }
        public IOctCalcContext FreqOctCalcContextBackUp { get; set; }
        public IFFTCursorContext FreqFFTCursorContextBackUp { get; set; }
        public IFFTCalcContext FreqFFTCalcContextBackUp { get; set; }
        public ILevelCalcContext LevelCalcContextBackUp { get; set; }
        public ILinearCalcContext LinearCalcContextBackUp { get; set; }
        public ILinearCursorContext LinearCursorContextBackUp { get; set; }
        public ILevelCursorContext LevelCursorContextBackUp { get; set; }
        #endregion

        #region ContextTemp

        /// <summary>
        /// Temporary slots are filled from outside this class and moved into the live slots by
        /// Update.
        /// </summary>
        public Parameter ParameterTemp { get; set; }
        public IMonitorTimeContext MonitorTemp { get; set; }
        public ILinearTimeContext LinearContextTemp { get; set; }
        public ILevelTimeContext LevelContextTemp { get; set; }
        public OctContext OctContextTemp { get; set; }
        public SpectrogramContext SpectrogramContextTemp { get; set; }

        public IOctCursorContext FreqOctCursorContextTemp { get; set; }
        public IOctCalcContext FreqOctCalcContextTemp { get; set; }
        public IFFTCursorContext FreqFFTCursorContextTemp { get; set; }
        public IFFTCalcContext FreqFFTCalcContextTemp { get; set; }
        public ILevelCalcContext LevelCalcContextTemp { get; set; }
        public ILinearCalcContext LinearCalcContextTemp { get; set; }
        public ILinearCursorContext LinearCursorContextTemp { get; set; }
        public ILevelCursorContext LevelCursorContextTemp { get; set; }
        #endregion

        #region RevertBackContextBackUp
        public ICalcParameter CalcParameterBackup { get; set; }
        public ICalcParameter CalcParameterTemp { get; set; }

        #endregion

        /// <summary>
        /// True when Parameter lists at least one file; CreateContext and Dispose both depend on
        /// it.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                // Files must be non-null here or the getter throws; an empty array means not
                // loaded.
                return this.Parameter.Files.Length > 0;
            }
        }

        public Project.Project Project { get; private set; }

        /// <summary>
        /// The setter raises the change event on every assignment, even when the value does not
        /// change.
        /// </summary>
        public bool IsShowNotTargetLayer
        {
            get { return isShowNotTargetLayer; }
            set 
            {
                isShowNotTargetLayer = value;
                OnIsShowNotTargetLayerChanged();
            }
        }

        /// <summary>
        /// Read-only; its value changes only when IsEnableTonalAudibilityConditionsChange is
        /// called.
        /// </summary>
        public bool IsEnableTonalAudibility
        {
            get { return isEnableTonalAudibility; }
        }

        /// <summary>
        /// Tonal audibility is enabled only when all seven conditions hold. The frequency analysis
        /// must be FFT, and sampling rate divided by frame length must be at most 3.3. The
        /// calculation range must be non-zero, and the Max FFT statistic must not be set while an
        /// FFT result context exists. The frequency axis must display dB, the window must be
        /// Hanning, and the weighting must be A. Each local below is true when its condition fails.
        /// </summary>
        public void IsEnableTonalAudibilityConditionsChange()
        {
            bool FFT = Parameter.Analysis.FreqAnalysisType != FreqAnalysisType.FFT;
            // The division is done in double, so the ratio is not truncated. Example: 48000 Hz
            // with a 16384-sample frame gives about 2.93, which passes; 8192 samples give about
            // 5.86, which disables the feature.
            bool SampleHz = (double)Parameter.SamplingRate / Parameter.Analysis.FrameLength > 3.3;
            bool Select0sec = Parameter.TimeGraphCalcRange.IsZero;
            // Without an FFT result context, the Max statistic does not block the feature.
            bool PartMax = FreqFFTCalcContext != null && Parameter.StatsTypeFft == CalcTypeFft.Max;
            bool LinearDB = !Parameter.Axis.IsFreqAxisDBDisplay;
            bool HannWindow = Parameter.Analysis.WindowType != WindowType.HANNING;
            bool AWeight = Parameter.Analysis.FreqFrequencyWeighting != FrequencyWeighting.A;

            isEnableTonalAudibility = !FFT && !SampleHz && !Select0sec && !PartMax && !LinearDB && !HannWindow && !AWeight;
        }

        public event EventHandler IsShowNotTargetLayerChanged;

        /// <summary>
        /// Raises IsShowNotTargetLayerChanged with this object as sender; with no subscribers
        /// nothing happens.
        /// </summary>
        private void OnIsShowNotTargetLayerChanged()
        {
            if (this.IsShowNotTargetLayerChanged == null)
            {
                return;
            }
            this.IsShowNotTargetLayerChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 透過レイヤが表示対象か
        /// </summary>
        public void IsShowNotTargetLayerChange()
        {
            // Decides whether the overlay layer's settings differ from this channel's. It starts
            // from false and sets true at the first mismatch found, returning at once. Since the
            // setter always raises its event, a mismatch produces two events in one call.
            IsShowNotTargetLayer = false;
            // A full overwrite dialog sets the flag without comparing any settings.
            if (Project.OverwriteGraphDialogIsFull)
            {
                IsShowNotTargetLayer = true;
                return;
            }
            // Without a LayerParameter the flag stays false.
            if (Project.LayerParameter != null)
            {
                // A layer whose GvAnalysis state differs from this channel's is marked and
                // compared no further.
                if (!IsSelectionValidForOverrideGraph(Project.LayerParameter, Parameter))
                {
                    IsShowNotTargetLayer = true;
                    return;
                }
                // The layer's GvAnalysis state picks the comparison; the check above has already
                // ensured this channel has the same state.
                if (!Project.LayerParameter.GvAnalysis.IsEnabled)
                {
                    // An FFT layer must match this channel in analysis type, sampling rate, frame
                    // length and log frequency axis. An OCT layer must match in analysis type,
                    // sampling rate and band width. Other layer types leave the flag false.
                    // Example: an FFT layer at 44100 Hz against a 48000 Hz channel sets the flag.
                    switch (Project.LayerParameter.Analysis.FreqAnalysisType)
                    {
                        case FreqAnalysisType.FFT:
                            if (Project.LayerParameter.Analysis.FreqAnalysisType != Parameter.Analysis.FreqAnalysisType ||
                                Project.LayerParameter.SamplingRate != Parameter.SamplingRate ||
                                Project.LayerParameter.Analysis.FrameLength != Parameter.Analysis.FrameLength ||
                                Project.LayerParameter.Axis.IsFreqAxisLogDisplay != Parameter.Axis.IsFreqAxisLogDisplay)
                            {
                                IsShowNotTargetLayer = true;
                                return;
                            }
                            break;
                        case FreqAnalysisType.OCT:
                            if (Project.LayerParameter.Analysis.FreqAnalysisType != Parameter.Analysis.FreqAnalysisType ||
                                Project.LayerParameter.SamplingRate != Parameter.SamplingRate ||
                                Project.LayerParameter.Analysis.BandWidth != Parameter.Analysis.BandWidth)
                            {
                                IsShowNotTargetLayer = true;
                                return;
                            }
                            break;
                    }
                }
                else
                {
                    // With GvAnalysis both cases also compare FreqDimensional, and the FFT case
                    // additionally compares the window type.
                    switch (Project.LayerParameter.GvAnalysis.FreqAnalysisType)
                    {
                        case FreqAnalysisType.FFT:
                            if (Project.LayerParameter.GvAnalysis.FreqAnalysisType != Parameter.GvAnalysis.FreqAnalysisType ||
                                Project.LayerParameter.SamplingRate != Parameter.SamplingRate ||
                                Project.LayerParameter.GvAnalysis.FrameLength != Parameter.GvAnalysis.FrameLength ||
                                Project.LayerParameter.Axis.IsFreqAxisLogDisplay != Parameter.Axis.IsFreqAxisLogDisplay ||
                                Project.LayerParameter.GvAnalysis.FreqDimensional != Parameter.GvAnalysis.FreqDimensional ||
                                Project.LayerParameter.GvAnalysis.WindowType != Parameter.GvAnalysis.WindowType)
                            {
                                IsShowNotTargetLayer = true;
                                return;
                            }
                            break;
                        case FreqAnalysisType.OCT:
                            if (Project.LayerParameter.GvAnalysis.FreqAnalysisType != Parameter.GvAnalysis.FreqAnalysisType ||
                                Project.LayerParameter.SamplingRate != Parameter.SamplingRate ||
                                Project.LayerParameter.GvAnalysis.FreqDimensional != Parameter.GvAnalysis.FreqDimensional ||
                                Project.LayerParameter.GvAnalysis.BandWidth != Parameter.GvAnalysis.BandWidth)
                            {
                                IsShowNotTargetLayer = true;
                                return;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// True when both parameters have the same GvAnalysis enabled state; no other setting is
        /// compared.
        /// </summary>
        public bool IsSelectionValidForOverrideGraph(Parameter first, Parameter second)
        {
            return first.GvAnalysis.IsEnabled == second.GvAnalysis.IsEnabled;
        }

        /// <summary>
        /// Returns the time of the first point of the active time-analysis data. Waveform and level
        /// use the X of their first point, band level the X of the first point of the first band,
        /// and spectrogram the ticks of its first date. Return is given 0 for types not listed.
        /// </summary>
        public long GetFirstTimeTicks()
        {
            return Parameter.AnalysisOrGvAnalysis.TimeAnalysisType.ToGuards()
                .When(type => type == TimeAnalysisType.Wave, _ => LinearContext.Data.First().X)
                .When(type => type == TimeAnalysisType.Level, _ => LevelContext.Data.First().X)
                .When(type => type == TimeAnalysisType.BandLevel, _ => OctContext.BandData.First().First().X)
                .When(type => type == TimeAnalysisType.Spectrogram, _ => SpectrogramContext.Dates.First().Ticks)
                .Return(0);
        }

        /// <summary>
        /// Mirror of GetFirstTimeTicks using last points; for band level it still reads only the
        /// first band, taking that band's last point.
        /// </summary>
        public long GetLastTimeTicks()
        {
            return Parameter.AnalysisOrGvAnalysis.TimeAnalysisType.ToGuards()
                .When(type => type == TimeAnalysisType.Wave, _ => LinearContext.Data.Last().X)
                .When(type => type == TimeAnalysisType.Level, _ => LevelContext.Data.Last().X)
                .When(type => type == TimeAnalysisType.BandLevel, _ => OctContext.BandData.First().Last().X)
                .When(type => type == TimeAnalysisType.Spectrogram, _ => SpectrogramContext.Dates.Last().Ticks)
                .Return(0);
        }
    }
}
