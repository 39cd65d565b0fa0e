/*
 * Prepares the project for loading a set of recordings while a graph template may be applied, then
 * loads the files and fits the template's analysis settings to the new data. PreGenerationGraphs
 * first backs up the project. If a template is loaded, it estimates each channel's data length in
 * ticks from WAV headers and trial-checks each channel's analysis against that length; a failure
 * asks the user whether to drop the template. Average counts are captured before Project.LoadFile
 * and capped afterward, graphed channels share the shortest monitor range, MTVV channels are
 * checked against a one-second lead-in, and time-graph ranges are set last. The ref flag is
 * cleared whenever the template is dropped, so later blocks skip the template steps.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VenusCommon;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;
using VenusCore.Gears.Project.ProductOpen;

namespace Venus.Views
{
    public partial class VenusMain : Form
    {
        #region プロジェクト

        /// <summary>
        /// Returns -1 if the user cancels at the template mismatch prompt. Otherwise it returns the
        /// result of Project.LoadFile, which comes from the reload if a calculation error reset the
        /// template. isTemplateLoaded comes in as whether a template is applied and goes out false
        /// once DefaultLoad has replaced it.
        /// </summary>
        private int PreGenerationGraphs(IOpenFileOrder order, ref bool isTemplateLoaded)
        {
            // プロジェクトのテンポラリのバックアップ
            VenusCommon.Core.Instance.Project.BackUp();

            if (isTemplateLoaded)
            {
                // result starts as the template match. The trial checks below can still turn it
                // false, and any false value leads to the prompt after the checks.
                Boolean result = IsSameTemplate(order);
                if (result == true)
                {
                    int outFileBPS = 0; //日付が違う場合でもbps数は計算が必要なので、計算しておく
                    int outCh = 0;//日付が違う場合でもCh数は計算が必要なので、計算しておく
                    // One slot per channel context, holding the expected data length in 100 ns
                    // ticks (1e7 per second). Slots are filled in order across groups, so channel
                    // numbering follows the file grouping and sort order.
                    long[] expectedExportCount = new long[VenusCommon.Core.Instance.Project.ChContexts.Length];
                    int expectedExportCountIndex = 0;
                    foreach (GroupFileInfo g in Project.GetLoadFileInfo(order.FilePathList().ToArray(), order.FileSort))
                    {
                        // Only headers are read, and each reader is disposed inside the lambda.
                        // ToArray below forces every header to be read at that point.
                        var f = g.GrpFiles.Select(s =>
                        {
                            using (WavFileReader reader = new WavFileReader(s))
                            {
                                reader.ReadHeader();
                                return new
                                {
                                    chNum = reader.FmtChunk.ChannelCount
                                    ,
                                    totalSec = reader.TotalTime
                                    ,
                                    Bps = reader.FmtChunk.BitPerSample
                                };
                            }
                        });
                        var list = f.ToArray();
                        if (list.Length > 0)
                        {
                            // Only the first file of a group is used, and each of its channels
                            // gets that file's duration. For example, a 2-channel 3.5 s file adds
                            // 35,000,000 ticks to the next two slots.
                            for (int i = 0; i < list[0].chNum; i++)
                            {
                                expectedExportCount[expectedExportCountIndex] += (long)(list[0].totalSec * 1e7);
                                expectedExportCountIndex++;
                            }

                            // These are overwritten for each non-empty group, so the bit depth and
                            // channel count that reach the calc parameters below come from the
                            // last group.
                            outCh = list[0].chNum;
                            outFileBPS = list[0].Bps;
                        }
                    }

                    for (int counter = 0; counter < VenusCommon.Core.Instance.Project.ChContexts.Length; counter++)
                    {
                        ChannelContext chContext = VenusCommon.Core.Instance.Project.ChContexts[counter];
                        // The trial works on a fresh Parameter object loaded from the channel's
                        // settings.
                        Parameter parameter = new Parameter(0);
                        parameter.Load(chContext.Parameter);
                        if (parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT ||
                            parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                        {
                            // The trial range spans all the expected data, from 0 to the tick
                            // count found above.
                            parameter.MonitorSelectRange = new SelectRange(0, expectedExportCount[counter]);

                            //演算対象データ数チェック
                            long newtotalCalcFrame = 0;

                            // GvAnalysis settings are used whenever GvAnalysis is enabled;
                            // otherwise the Analysis settings are used. Zero or fewer frames over
                            // the whole data means the template cannot run on these files. That
                            // stops the loop and leads to the prompt.
                            if (!parameter.GvAnalysis.IsEnabled)
                            {
                                newtotalCalcFrame = Functions.GetFrameNum(parameter.Analysis.FrameLength, parameter.Analysis.OverlapLength, parameter.SamplingRate, parameter.Analysis.WindowType, parameter.MonitorSelectRange);
                                if (newtotalCalcFrame <= 0)
                                {
                                    result = false;
                                    break;
                                }
                                // The trial averages every frame that fits in the range.
                                parameter.Analysis.AverageCount = newtotalCalcFrame;
                                parameter.GetFFTFrameRange(parameter.MonitorSelectRange);
                            }
                            else
                            {
                                newtotalCalcFrame = Functions.GetFrameNum(parameter.GvAnalysis.FrameLength, parameter.GvAnalysis.OverlapLength, parameter.SamplingRate, parameter.GvAnalysis.WindowType, parameter.MonitorSelectRange);
                                if (newtotalCalcFrame <= 0)
                                {
                                    result = false;
                                    break;
                                }
                                parameter.GvAnalysis.AverageCount = newtotalCalcFrame;
                                parameter.GetFFTFrameRange(parameter.MonitorSelectRange);
                            }
                        }
                        else
                        {
                            // Non-FFT channels are only checked when they have a non-blank graph
                            // name.
                            Parameter p = parameter;

                            if (!String.IsNullOrWhiteSpace(p.GraphName))
                            {
                                // An independent copy is made through an XML save/load round trip.
                                // The trial settings are loaded into it under the channel's
                                // number, and it is then converted into calculation parameters.
                                Parameter copy = new Parameter(chContext.Parameter.No);
                                Parameter.SetLoadXml(copy, Parameter.GetSaveXml(chContext.Parameter));

                                p.No = chContext.Parameter.No;
                                copy.Load(p, false);
                                ICalcParameter param = copy.ToCalcParameter(chContext.Project);
                                param.Bps = outFileBPS;
                                param.ChNum = outCh;
                                // Converts ticks to samples: 30,000,000 ticks is 3 s, which at
                                // 48,000 Hz gives 144,000 samples. The int cast truncates any
                                // fraction.
                                param.AllSamples = (int)((expectedExportCount[counter] / 1e7) * param.SamplingRate);//1e7は単位の辻褄あわせ

                                //演算結果が単要素かどうか
                                if (!CommonFunction.GetInstance().IsPointInRange(chContext, param, 0, expectedExportCount[counter], false, true, false))
                                {
                                    // A failed range check over 0 to the expected length is
                                    // treated the same as a template mismatch.
                                    result = false;
                                    break;
                                }

                            }
                        }
                    }
                }

                // Reached both when the headers differ from the template and when a trial check
                // failed.
                if (!result)
                {
                    // Cancel returns -1 before any file is loaded. OK keeps loading but replaces
                    // the template with the default layout.
                    var ret = VenusCommon.MsgBox.Show("MESSAGETEXT_DIFF_TEMPLATE", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, "");
                    if (ret == DialogResult.Cancel)
                    {
                        return -1;
                    }
                    else
                    {
                        isTemplateLoaded = false;
                        this.DefaultLoad();

                    }
                }
            }

            // Pairs each channel context with its Analysis average count, skipping entries whose
            // context, Parameter or Analysis is null. ToArray evaluates this before LoadFile runs,
            // so the stored counts are the values from before loading.
            var graphInfo = from ctxt in VenusCommon.Core.Instance.Project.ChContexts
                            let m = from c in ctxt.ToMaybe()
                                    from p in c.Parameter.ToMaybe()
                                    from a in p.Analysis.ToMaybe()
                                    select new { ctxt, AverageCount = ctxt.Parameter.Analysis.AverageCount }
                            where m.IsSomething
                            select m.Return(null);
            var graphs = graphInfo.ToArray();

            // The same capture for GvAnalysis average counts.
            var gvGraphInfo = from ctxt in VenusCommon.Core.Instance.Project.ChContexts
                              let m = from c in ctxt.ToMaybe()
                                      from p in c.Parameter.ToMaybe()
                                      from a in p.GvAnalysis.ToMaybe()
                                      select new { ctxt, AverageCount = ctxt.Parameter.GvAnalysis.AverageCount }
                              where m.IsSomething
                              select m.Return(null);
            var gvGraphs = gvGraphInfo.ToArray();

            // The files are loaded whether or not the template survived. The steps after this only
            // adjust settings when it did.
            var fileLoadResult = VenusCommon.Core.Instance.Project.LoadFile(order);

            if (isTemplateLoaded)
            {
                // FFTのサンプルずれを補正
                foreach (var item in VenusCommon.Core.Instance.Project.ChContexts)
                {
                    if (!string.IsNullOrEmpty(item.Parameter.GraphName))
                    {
                        // Each graphed channel is corrected with the same analysis block used in
                        // the trial: Analysis unless GvAnalysis is enabled.
                        if (!item.Parameter.GvAnalysis.IsEnabled)
                        {
                            // Caps the pre-load average count at the most frames that fit in
                            // 0..TotalTicks. For example, a stored 100 with room for 80 frames
                            // becomes 80. If the channel was not captured or a link in the chain
                            // is null, On sets nothing.
                            var fixedAverage = from find in graphs.FirstOrNothing(f => f.ctxt == item)
                                               from p in find.ctxt.Parameter.ToMaybe()
                                               from a in p.Analysis.ToMaybe()
                                               let range = new SelectRange(0, p.TotalTicks)
                                               let maxAve = Functions.GetFrameNum(a.FrameLength, a.OverlapLength, p.SamplingRate, a.WindowType, range, -1, -1)
                                               let fixedAve = Math.Min(maxAve, find.AverageCount)
                                               select fixedAve;

                            fixedAverage.On(v => item.Parameter.Analysis.AverageCount = v);
                            if (item.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                            {
                                // The monitor range is rebuilt from its start, extended by the
                                // tick span that this many averaged FFT frames need.
                                long calculationRange = Functions.ToFFTSecond(item.Parameter.SamplingRate, item.Parameter.Analysis.FrameLength, item.Parameter.Analysis.WindowType, item.Parameter.Analysis.OverlapLength, item.Parameter.Analysis.AverageCount, false, false);
                                long s = item.Parameter.MonitorSelectRange.Start;
                                // Adding through DateTime gives start plus the span in ticks, with
                                // DateTime's range limits applied.
                                long e = new DateTime(item.Parameter.MonitorSelectRange.Start).AddTicks(calculationRange).Ticks;
                                item.Parameter.MonitorSelectRange = new SelectRange(s, e);
                            }

                        }
                        else
                        {
                            // The GvAnalysis counterpart of the correction above, using the
                            // GvAnalysis captures.
                            var fixedAverage = from find in gvGraphs.FirstOrNothing(f => f.ctxt == item)
                                               from p in find.ctxt.Parameter.ToMaybe()
                                               from a in p.GvAnalysis.ToMaybe()
                                               let range = new SelectRange(0, p.TotalTicks)
                                               let maxAve = Functions.GetFrameNum(a.FrameLength, a.OverlapLength, p.SamplingRate, a.WindowType, range, -1, -1)
                                               let fixedAve = Math.Min(maxAve, find.AverageCount)
                                               select fixedAve;

                            fixedAverage.On(v => item.Parameter.GvAnalysis.AverageCount = v);
                            if (item.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                            {
                                long calculationRange = Functions.ToFFTSecond(item.Parameter.SamplingRate, item.Parameter.GvAnalysis.FrameLength, item.Parameter.GvAnalysis.WindowType, item.Parameter.GvAnalysis.OverlapLength, item.Parameter.GvAnalysis.AverageCount, false, false);
                                long s = item.Parameter.MonitorSelectRange.Start;
                                long e = new DateTime(item.Parameter.MonitorSelectRange.Start).AddTicks(calculationRange).Ticks;
                                item.Parameter.MonitorSelectRange = new SelectRange(s, e);
                            }

                        }
                    }
                }

                if (isTemplateLoaded)
                {
                    // Holds each channel's monitor range, kept only for channels with a non-blank
                    // graph name.
                    var dataRange = from ctxt in VenusCommon.Core.Instance.Project.ChContexts
                                    let range = ctxt.Parameter.ToMaybe()
                                                    .Where(p => !string.IsNullOrWhiteSpace(p.GraphName))
                                                    .Select(p => p.MonitorSelectRange)
                                    select range;

                    // The range with the smallest End is copied to every graphed channel, so all
                    // graphs cover the shortest data. First() needs at least one such channel.
                    var minRange = dataRange.Where(x => x.IsSomething)
                                        .Select(x => x.Return(default(SelectRange)))
                                        .OrderBy(x => x.End).First();
                    VenusCommon.Core.Instance.Project.ChContexts.Where(x => !string.IsNullOrWhiteSpace(x.Parameter.GraphName)).ForEach(x => x.Parameter.MonitorSelectRange = minRange);

                    //演算エラーチェック
                    for (int i = 0; i < m_Parameters.Length; i++)
                    {
                        ChannelContext ctxt = VenusCommon.Core.Instance.Project.ChContexts[i];
                        if (!String.IsNullOrEmpty(ctxt.Parameter.GraphName))
                        {
                            SelectRange cSelectRange = ctxt.Parameter.MonitorSelectRange;
                            // Only MTVV channels are checked. For FFT channels, the range is first
                            // narrowed to what whole FFT frames cover.
                            if (ctxt.Parameter.GvAnalysis.IsMTVVAnalysis)
                            {
                                if (ctxt.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                                {
                                    cSelectRange = Functions.GetFFTCalcRange(ctxt.Parameter.SamplingRate, ctxt.Parameter.GvAnalysis.FrameLength, ctxt.Parameter.GvAnalysis.OverlapLength, ctxt.Parameter.GvAnalysis.WindowType, cSelectRange, cSelectRange);
                                    cSelectRange = Functions.GetFFTFrameRange(ctxt.Parameter, cSelectRange);
                                }

                                // An end at or before 1 s (1e7 ticks) leaves nothing after the
                                // first second. In that case the template is dropped, defaults are
                                // restored, the files are loaded again and the loop stops. The
                                // reload's result is the one the method returns.
                                if (cSelectRange.End <= ((long)1e7))
                                {
                                    #region 演算ファイルの読み込みに失敗しました
                                    //演算ファイルの読み込みに失敗しました
                                    VenusCommon.MsgBox.Show("GvCalculationError", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                                    //Warning! テンプレートを初期化します
                                    isTemplateLoaded = false;
                                    //初期化
                                    this.DefaultLoad();
                                    // 読み込んでいたら、読み込み初期化
                                    fileLoadResult = VenusCommon.Core.Instance.Project.LoadFile(order);
                                    #endregion
                                    break;
                                }

                                // The first second is excluded from the check. For example,
                                // 0..50,000,000 becomes 10,000,000..50,000,000.
                                if (cSelectRange.Start < 10000000)
                                {
                                    cSelectRange.Start = 10000000;
                                }
                                if (ctxt.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                                {
                                    //解析エラーチェック
                                    long calcFrames = Functions.GetFrameNum(ctxt.Parameter.GvAnalysis.FrameLength, ctxt.Parameter.GvAnalysis.OverlapLength, ctxt.Parameter.SamplingRate, ctxt.Parameter.GvAnalysis.WindowType, cSelectRange);
                                    // If no whole FFT frame fits in the trimmed range, the same
                                    // reset and reload as above runs, with a different message.
                                    if (calcFrames <= 0)
                                    {
                                        #region 演算CHで正しく波形が演算できるように解析対象データを選択してください
                                        //演算CHで正しく波形が演算できるように解析対象データを選択してください
                                        VenusCommon.MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                                        //Warning! テンプレートを初期化します
                                        isTemplateLoaded = false;
                                        //初期化
                                        this.DefaultLoad();
                                        // 読み込んでいたら、読み込み初期化
                                        fileLoadResult = VenusCommon.Core.Instance.Project.LoadFile(order);
                                        #endregion
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (isTemplateLoaded)
                {
                    bool isChange = false;
                    foreach (var ctxt in VenusCommon.Core.Instance.Project.ChContexts)
                    {
                        if (!String.IsNullOrEmpty(ctxt.Parameter.GraphName))
                        {
                            // The time-graph range starts at 0 and ends where the monitor range
                            // ends. MTVV channels start at 1 s instead, and the move is recorded
                            // for the warning.
                            SelectRange cSelectRange = new SelectRange(0, ctxt.Parameter.MonitorSelectRange.End);
                            //演算CHか
                            if (ctxt.Parameter.GvAnalysis.IsMTVVAnalysis)
                            {
                                if (cSelectRange.Start < 10000000)
                                {
                                    cSelectRange.Start = 10000000;
                                    isChange = true;
                                }
                            }
                            // The range is given both to the property and to
                            // SetTimeGraphCalcRange.
                            ctxt.Parameter.TimeGraphCalcRange = cSelectRange;
                            ctxt.Parameter.SetTimeGraphCalcRange(cSelectRange);
                        }
                    }
                    // A single warning covers every channel whose start was moved.
                    if (isChange)
                    {
                        VenusCommon.MsgBox.Show("GvCalculationWarning", MessageBoxButtons.OK, MessageBoxIcon.Information, "");
                    }
                }
            }

            // This is the first LoadFile result or, after a reset, the reload's result.
            return fileLoadResult;
        }
        #endregion
    }
}
