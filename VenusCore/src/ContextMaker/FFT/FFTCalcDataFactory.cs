/*
 * Builds a frequency-analysis context from recorded samples. CalcInAveMax reads the samples over
 * an FFT range and feeds them frame by frame to an FFTPostAction, then stores the resulting Inst,
 * Ave and Max spectra. CalcOaPoa overwrites entries 0 and 1 of each spectrum with an overall value
 * and a band value. UpdateLine then converts the entries through Calibrator.ConvertdB into the Bar
 * and Line point sets. Make runs the whole chain between InitBuff and DeleteBuff, while
 * MakeDataOnly and UpdatePoa reuse spectra already held in a context. Cancellation is shared
 * through the isCancel field.
 */
using System;
using System.Linq;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.ContextMaker.FFT.Interface;
using VenusCore.Gears.ContextMaker.Main;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.ContextMaker.FFT
{
    /// <summary>
    /// FFTCalcContextFactoryDescription
    /// </summary>
    public class FFTCalcDataFactory : DataFactory<IFFTCalcContext>
    {
        /// <summary>
        /// ファクトリメソッド
        /// </summary>
        /// <returns>解析データ格納クラス</returns>
        public override IFFTCalcContext Make(ICalcParameter prm)
        {
            // Cleared so that a cancel flag left over from an earlier run does not stop this one;
            // the frame loop in CalcInAveMax polls it.
            isCancel = false;

            // 解析レンジが０なら解析しない
            if (prm.TimeGraphCalcRange.IsZero) return null;

            // MaxLine and FreqArray, used later by CalcOaPoa and UpdateLine, come from this
            // object, so it is built from the same parameter fields in every entry point.
            FFTPostAction  post   = new FFTPostAction( prm.SamplingRate, prm.OverlapLength, prm.FrameLength, 1,
                                                        prm.SpectrumType, prm.AmplitudeType, prm.WindowType, prm.AverageCount, prm.MaxTypeFft,
                                                        prm.FFTLower, prm.FFTUpper, prm.StatsIntegralDifferential, prm.StatsFrequencyWeighting);
            FreqFFTCalcContext context = new FreqFFTCalcContext();

            // Buffers must exist before CalcInAveMax calls post.Func; DeleteBuff releases them
            // once every use is done.
            post.InitBuff();

            // データ処理
            CalcInAveMax(post, prm, context);
            // Inst stays null when data creation fails, the run is cancelled or no full frame was
            // read; the band values and lines are then skipped and Make returns null.
            if (!isCancel && context.Inst != null)
            {
                // False when the range is 0 to 0, in which case Bar and Line are left unset.
                if (CalcOaPoa(post, prm, context))
                {
	                UpdateLine(post.FreqArray, post.MaxLine, prm, context);
	            }
            }

            post.DeleteBuff();

            return context.Inst != null ? context : null;
        }

        /// <summary>
        /// Rebuilds only Bar and Line from the Ave or Max arrays already in the given context,
        /// without reading data or recomputing spectra, and returns that same context.
        /// </summary>
        public virtual IFFTCalcContext MakeDataOnly( ICalcParameter prm, IFFTCalcContext context )
        {
            isCancel = false;

            // 解析レンジが０なら解析しない
            if (prm.TimeGraphCalcRange.IsZero) return null;

            FFTPostAction post = new FFTPostAction(prm.SamplingRate, prm.OverlapLength, prm.FrameLength, 1,
                                                        prm.SpectrumType, prm.AmplitudeType, prm.WindowType, prm.AverageCount, prm.MaxTypeFft,
                                                        prm.FFTLower, prm.FFTUpper, prm.StatsIntegralDifferential, prm.StatsFrequencyWeighting);

            UpdateLine(post.FreqArray, post.MaxLine, prm, context);
        
            return context;                  
        }

        private void UpdateLine( double[] freq, int maxLine, ICalcParameter prm, IFFTCalcContext context )
        {
            // The Lin setting plots the averaged spectrum; any other setting plots the maximum
            // spectrum.
            double[] points = prm.StatsTypeFft == CalcTypeFft.Lin ? context.Ave : context.Max;
            // Bar pairs freq[0] and freq[1] with entries 0 and 1, which CalcOaPoa fills with the
            // overall and band values.
            context.Bar = Enumerable.Range( 0, 2 ).Select( p => new FPoint() { X = freq[p], Y = Calibrator.Calibrator.ConvertdB( prm.MagType, From.FFT, prm.IsdBToFreq, points[p] ) } ).ToArray();
            // Spectral lines start at index 2, so freq and points need at least maxLine + 2
            // entries; for example, maxLine 400 uses indices 2 to 401.
            context.Line = Enumerable.Range(2, maxLine).Select(p => new FPoint() { X = freq[p], Y = Calibrator.Calibrator.ConvertdB(prm.MagType, From.FFT, prm.IsdBToFreq, points[p]) }).ToArray();
        }

        /// <summary>
        /// Recomputes the overall and band values from the spectra already in the context, using
        /// the current PoaLowerFFT and PoaUpperFFT, then redraws the points.
        /// </summary>
        public void UpdatePoa( ICalcParameter prm, IFFTCalcContext context )
        {
            FFTPostAction post = new FFTPostAction(prm.SamplingRate, prm.OverlapLength, prm.FrameLength, 1,
                                                        prm.SpectrumType, prm.AmplitudeType, prm.WindowType, prm.AverageCount, prm.MaxTypeFft, 
                                                        prm.FFTLower, prm.FFTUpper, prm.StatsIntegralDifferential, prm.StatsFrequencyWeighting );
             
            if ( CalcOaPoa( post, prm, context ))
            {
                UpdateLine( post.FreqArray, post.MaxLine, prm, context );
            }
        }


        /// <summary>
        /// 総合値、ピーク値を取得
        /// </summary>
        /// <param name="post">FFTPostAction</param>
        /// <param name="prm">ICalcParameter</param>
        /// <param name="context">FreqFFTCalcContext</param>
        private bool CalcOaPoa( FFTPostAction post, ICalcParameter prm, IFFTCalcContext context )
        {
            // 表示時間範囲が0:00:00のときFFT解析レンジで計算しても各値は0が返ってくるので何もしない
            if (prm.TimeGraphCalcRange.Start == 0 && prm.TimeGraphCalcRange.End == 0)
            {
                return false;
            }

            int skipCount = 2;  // 総合値、ピーク値の値を取得するとき0,1の値を除くためにIEnumerableを2つシフトする量である2を保持しておく

            double[] instSkip = context.Inst.Skip(skipCount).ToArray();
            double[] aveSkip = context.Ave.Skip(skipCount).ToArray();
            double[] maxSkip = context.Max.Skip(skipCount).ToArray();

            Func<double[], int, int, double> GetOa_Poa = (values, lower, upper) =>
            {
                return Functions.GetPoa(values, lower, upper, prm.FFTLower, prm.FFTUpper, prm.SpectrumType, prm.AmplitudeType, prm.WindowType, prm.AverageCount,
                                                    prm.MaxTypeFft, prm.SamplingRate, prm.FrameLength, prm.OverlapLength);
            };

            // Bounds 0 to MaxLine - 1 span every copied line; with MaxLine 400, this covers source
            // indices 2 to 401.
            context.Inst[0] = GetOa_Poa(instSkip, 0, post.MaxLine - 1);
            // The band bounds use the same shifted indexing as the overall value.
            context.Inst[1] = GetOa_Poa(instSkip, prm.PoaLowerFFT, prm.PoaUpperFFT);

            context.Ave[0] = GetOa_Poa(aveSkip, 0, post.MaxLine - 1);
            context.Ave[1] = GetOa_Poa(aveSkip, prm.PoaLowerFFT, prm.PoaUpperFFT);

            context.Max[0] = GetOa_Poa(maxSkip, 0, post.MaxLine - 1);
            context.Max[1] = GetOa_Poa(maxSkip, prm.PoaLowerFFT, prm.PoaUpperFFT);

            return true;
        }

        /// <summary>
        /// 周波数分析コンテキスト作成
        /// </summary>
        /// <param name="post">FFTPostAction</param>
        /// <param name="prm">ICalcParameter</param>
        /// <param name="context">FreqFFTCalcContext</param>
        private void CalcInAveMax( FFTPostAction post, ICalcParameter prm, IFFTCalcContext context )
        {
             // 周波数分析用データを生成
            cacheData = new FFTComplexData(prm);
            // Progress from data creation is forwarded to this factory's calculation progress.
            cacheData.CalcProgress += (s, e) =>
            {
                this.SetCalcProgress(e.Progress);
            };

            // The first read uses the display range; the order is narrowed below before the
            // samples are fetched.
            var order = new CalcOrder()
            {
                Start = prm.TimeGraphCalcRange.Start,
                End = prm.TimeGraphCalcRange.End,
                Files = prm.Files,
                ReadMode = prm.ReadMode,
            };

            // データの作成に失敗したら終了
            if (!cacheData.MakeData(order))
            {
                return;
            }

            // 計算レンジを求める
            SelectRange dispRange = prm.TimeGraphCalcRange;
            // The frame parameters and the monitor selection widen or shift the display range into
            // the range actually fed to the FFT.
            SelectRange calcRange = Functions.GetFFTCalcRange(prm.SamplingRate, prm.FrameLength, prm.OverlapLength, prm.WindowType, prm.MonitorSelectRange, dispRange);

            order.Start = calcRange.Start;
            order.End = calcRange.End;

            // The selector keeps only its third argument as the sample value.
            var data = ((FFTComplexData)this.cacheData).GetData(0, order, (x, y, z) => z );

            int sample = prm.FrameLength;
            double[] buff = new double[prm.FrameLength];
            long Count = 0;
            Output<double[]>[][] output = null;
            // outputs wraps buff itself, so post.Func reads each frame in place and the next frame
            // then overwrites it.
            var outputs = new Output<double[]>[] { new Output<double[]>() { data = buff, size = buff.Length } };
            foreach (var tp in data)
            {
                double value = tp;
                if (isCancel) return;
                buff[Count % sample] = value;
                Count++;

                // With FrameLength 1024 and 3000 samples, frames complete at samples 1024 and
                // 2048, and the last 952 samples are never processed.
                if (Count % sample == 0)
                {
                    // Only the value returned for the last completed frame is kept.
                    output = (Output<double[]>[][])post.Func( outputs );
                }
            }

            // If no full frame was read, output stays null and the spectra are left unset.
            if (output == null) return;
            Enumerable.Range( 0, post.MaxLine + 2 ).ForEach( i =>
            {
                // When IntegralDifferential casts from 4 or 5, all three values of every line are
                // scaled by 1000. Inner indices 0, 1 and 2 feed Inst, Ave and Max below.
                if (prm.IntegralDifferential == (IntegralDifferential)4 || prm.IntegralDifferential == (IntegralDifferential)5)
                {
                    output[i][0].data[0] = output[i][0].data[0] * 1000;
                    output[i][1].data[0] = output[i][1].data[0] * 1000;
                    output[i][2].data[0] = output[i][2].data[0] * 1000;
                }
            } );


            // Each array has MaxLine + 2 entries, which is the layout CalcOaPoa and UpdateLine
            // index into.
            context.Inst = Enumerable.Range(0, post.MaxLine + 2).Select(f => output[f][0].data[0]).ToArray();
            context.Ave = Enumerable.Range(0, post.MaxLine + 2).Select(f => output[f][1].data[0]).ToArray();
            context.Max = Enumerable.Range(0, post.MaxLine + 2).Select(f => output[f][2].data[0]).ToArray();
            context.Freq = ((FFTComplexData)this.cacheData).Freq;
        }

        /// <summary>
        /// 各進捗度割合を設定する
        /// </summary>
        protected override void SetProgressRatio()
        {
            // Only the calculation stage carries a nonzero weight; the analysis and image stages
            // get zero.
            analyzeProgressRatio = 0.000; calcProgressRatio = 36.186; makeImageProgressRatio = 0.000;
        }
    }
}
