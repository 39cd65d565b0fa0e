/*
 * Computes summary statistics for a time-domain waveform between start and end. Calc wraps the
 * parameters in a LinearData source, and CalcLinearData picks one of three paths from the
 * parameter flags. Every path streams TPoint samples from that source and polls the cancellation
 * callback once per sample. Each path builds maximum, minimum, mean, variance and standard
 * deviation. The MTVV and GV paths also feed 1024-sample blocks to processing actions, and each
 * action must get SetFlgLastBlock before its final call. A path returns null when cancelled or
 * when it read no usable samples.
 */
using static Drameza.CalculationModule.IntegralDifferentialFilter;

using System;
using System.Linq;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.Linear.Interface;
using VenusCore.Gears.Data;
using System.Runtime.InteropServices;

namespace VenusCore.Gears.Contexts
{
    /// <summary>
    /// 時間暗波形の計算を行うクラス。
    /// </summary>
    public class CalcLinear : IDisposable
    {
        /// <summary>
        /// MTVV算出、ピーク値、振動加速度実効値の連続処理単位
        /// </summary>
        private const int BUFF_SIZE = 1024;

        /// <summary>
        /// 暗波形計算
        /// </summary>
        public ILinearCalcContext Calc(ICalcParameter prm, long start, long end, Func<bool> func)
        {
            // The LinearData built here is passed down typed as CalcData, and each branch casts it
            // back to LinearData, so any other CalcData would fail that cast.
            var cache = new LinearData(prm);

            return CalcLinearData(prm, cache, start, end, func);
        }

        /// <summary>
        /// Precedence is MTVV when all three conditions hold, otherwise GV when GvIsEnabled,
        /// otherwise AS70; for example GvIsEnabled with TimeGraphCalcRange.Start under one second
        /// goes to the GV path.
        /// </summary>
        private ILinearCalcContext CalcLinearData(ICalcParameter prm, CalcData cacheData, long start, long end, Func<bool> func)
        {
            //MTVVを計算するのは次の2つの条件の条件。
            // 　①　「振動加速度レベル」のチェックが有効で
            //　  　かつその設定が「時間平均振動加速度レベル（演算処理）」になっていないこと。
            // 　②　「時間暗波形解析」の解析時間は1秒を超えること。
            //この条件は、プログラムで保持するデータ領域サイズの増加を緩和するため。
            bool mtvvEnable = (prm.GvIsEnabled &&
                ((prm.IntegralDifferential == (IntegralDifferential)int.MaxValue ||
                (prm.IntegralDifferential == null))) &&
                (prm.TimeGraphCalcRange.Start >= TimeSpan.FromSeconds(1).Ticks));

            ILinearCalcContext result = null;

            if (mtvvEnable)
            {
                result = CalcLinearDataForMTVV(prm, cacheData, start, end, func);
            }
            else if (prm.GvIsEnabled)
            {
                result = CalcLinearDataForGV(prm, cacheData, start, end, func);
            }
            else
            {
                result = CalcLinearDataForAS70(prm, cacheData, start, end, func);
            }
            return result;
        }

        /// <summary>
        /// 振動加速度レベル計算モードの演算処理。
        /// </summary>
        private ILinearCalcContext CalcLinearDataForMTVV(ICalcParameter prm, CalcData cacheData, long start, long end, Func<bool> func)
        {
            //暗波形解析機能での解析開始時刻と終了時刻の制約を外す必要がある。
            //具体的には、暗波形解析機能では、
            //・解析開始時刻より　１秒前から処理を行う。
            //・処理対象であるVDVは、解析開始時刻を経過した値を対象とする。
            //
            //→ FileReaderやFileStreamの処理では、処理の開始時刻により処理を行うため、
            //　 この処理には変更は行わず、各VDV、Peak、RMSを取得する処理の中で、
            //　　処理対象とするデータの開始を判定するようとする。

            //解析開始秒の1秒前から開始するデータに対してMTVVを求める 
            var order = new CalcOrder()
            {
                Start = start - TimeSpan.FromSeconds(1).Ticks,
                End = end,
                Files = prm.Files,
                ReadMode = prm.ReadMode
            };

            // The enumeration begins one second (in TimeSpan ticks) before start, and X carries
            // the time in the same units as start, so later code separates the pre-start samples
            // by comparing X with start.
            var item = ((LinearData)cacheData).GetData(0, order,
                ((x, y) =>
                new TPoint()
                {
                    X = x,
                    Y = y
                })
                );

            //最大値、最小値、平均、標準偏差の計算
            var max = TPoint.Min;
            // The strict comparisons mean the earliest sample at an extreme keeps it on ties; only
            // samples at or after start are compared.
            var min = TPoint.Max;
            double amp = 0;
            double dis = 0;
            // The <= comparison lets a later sample of equal magnitude replace an earlier one, so
            // -3 followed by 3 leaves mPpv at the 3.
            var mPpv = new TPoint() { X = long.MinValue, Y = 0 };   //バグ対応242 ピークパルス初期値変更
            double VDV = 0;
            double PK = 0;
            double AP = 0;
            double CrestFactor = 0;
            double MTVV = 0;

            // These ring buffers are indexed by count % BUFF_SIZE and hold the values and times of
            // the latest samples, including those from the pre-start second.
            double[] HistdataY = new double[BUFF_SIZE];
            double[] HistTimeX = new double[BUFF_SIZE];
            
            // count includes every sample read, while outcount includes only samples at or after
            // start and is the divisor for the mean.
            long count = 0;
            long outcount = 0;

            var histflg = false;
            int size = 0;

            // The using blocks dispose all three actions on every exit, including the null return
            // after cancellation.
            using (var Modulus = new PeakProcessAction(prm.SamplingRate))
            using (var Vdv = new VdvProcessAction(prm.SamplingRate, BUFF_SIZE))
            using (var Mtvv = new AccRmsRunningProcessAction(prm.SamplingRate, BUFF_SIZE))
            {
                
                // Each action's buffer is initialised before any Func call on it.
                Modulus.InitBuff();
                Vdv.InitBuff();
                Mtvv.InitBuff();

                foreach (var p in item)
                {
                    // When the callback returns true, the calculation is abandoned and null is
                    // returned.
                    if (func != null && func())
                        return null;

                    if (p.X >= start)
                    {
                        if (max.Y < p.Y)
                            max = p;

                        if (min.Y > p.Y)
                            min = p;

                        amp += p.Y;
                        dis += Math.Pow(p.Y, 2);

                        if (Math.Abs(mPpv.Y) <= Math.Abs(p.Y))
                            mPpv = p;

                        // histflg means the previous sample completed a full block that has not
                        // been processed yet; this must run before the write below overwrites slot
                        // 0.
                        if (histflg)
                        {
                            // A full buffer holds 1024 consecutive samples, so those at or after
                            // start sit at its end, and Skip(BUFF_SIZE - size) passes only them;
                            // for example, 1000 such samples skips the first 24.
                            size = HistTimeX.SkipWhile(x => x < start).Count();

                            Vdv.Func(new Output<double[]>()
                            {
                                data = HistdataY.Skip(BUFF_SIZE - size).ToArray(),
                                size = size
                            });

                            Modulus.Func(new Output<double[]>()
                            {
                                data = HistdataY.Skip(BUFF_SIZE - size).ToArray(),
                                size = size
                            });
                        }
                        outcount++;
                    }
                    //MTVV用の処理
                    if (histflg)
                    {
                        // Mtvv receives every full block, including samples from the second before
                        // start, which Vdv and Modulus never see.
                        Mtvv.Func(new Output<double[]>() { data = HistdataY, size = BUFF_SIZE });
                        histflg = false;
                    }

                    HistdataY[count % BUFF_SIZE] = p.Y;
                    HistTimeX[count % BUFF_SIZE] = p.X;
                    count++;

                    // Processing of a just-filled block is deferred to the next sample or to the
                    // final step below.
                    if ((count % BUFF_SIZE) == 0)
                    {
                        histflg = true;
                    }
                }

                //データが0の場合は終了
                if (outcount == 0)
                    return null;

                /*
                ・サンプリング周波数32kHzの場合
                 1秒間に32000データ計算するが、処理単位の情報量が1024（約31ms）なので31回ループして、残りデータ608が余る
                ・サンプリング周波数50kHzの場合
                 1秒間に50000データ計算するが、処理単位の情報量が1024（約20ms）なので48回ループして、残りデータ848が余る
                */
                int laststatus = (int)(count % BUFF_SIZE);
                // laststatus is the number of valid samples in the last block: count 1500 gives
                // 476, while count 2048 leaves a pending full block and gives 1024.
                if (histflg)
                    laststatus = (BUFF_SIZE);

                //V000F0075_12675 スパイク状パルスにてPK/APと時間暗波形の振動の最大値/最小値と一致しないことがある
                //VDV対応
                Vdv.SetFlgLastBlock();
                // outstart counts leading buffer entries earlier than start, so size is the number
                // of final-block samples at or after start, and those samples are skipped by
                // position.
                var outstart = HistTimeX.TakeWhile(x => x < start).Count();
                
                size = (laststatus - outstart);
                var resultVdv = (Output<double[]>)Vdv.Func(new Output<double[]>()
                {
                    data = HistdataY.Skip(outstart).ToArray(),
                    size = size
                });

                // The first element of the final Vdv result becomes the VDV value.
                VDV = resultVdv.data[0];
                

                //ピーク,RMS対応
                Modulus.SetFlgLastBlock();

                var resultPeak =
                (Output<double[]>)Modulus.Func(new Output<double[]>() {
                    data = HistdataY.Skip(outstart).ToArray(),
                    size = size });

                // The three final peak results map in order to ZeroToPeak, PeakToPeak and
                // CrestFactor.
                PK = resultPeak.data[0];
                AP = resultPeak.data[1];
                CrestFactor = resultPeak.data[2];
                
                //MTVV対応
                Mtvv.SetFlgLastBlock();
                // The final Mtvv call uses the whole buffer, of which the first laststatus entries
                // are valid, and the value is then read through GetMtvv rather than from the
                // call's result.
                Mtvv.Func(new Output<double[]>()
                {
                    data = HistdataY,
                    size = (laststatus)
                });
                MTVV = Mtvv.GetMtvv();
            }

            // outcount is non-zero here because of the earlier return; variance is the mean of
            // squares minus the squared mean, so 1, 2, 3 gives 2, 14/3 and about 0.667, with sdev
            // about 0.816, and Rms is given sdev.
            var ave = amp / outcount;
            var rms = dis / outcount;
            var variance = rms - Math.Pow(ave, 2);
            var sdev = Math.Sqrt(variance);

            return new LinearCalcContext()
            {
                Max = max.Y,
                Min = min.Y,
                TimeOfMax = max.Date,
                TimeOfMin = min.Date,
                Variance = variance,
                Ave = ave,
                Rms = sdev,
                Ppv = Math.Abs(mPpv.Y),
                TimeOfPpv = mPpv.Date,
                Vdv = VDV,
                Mtvv = MTVV,
                ZeroToPeak = PK,
                PeakToPeak = AP,
                CrestFactor = CrestFactor
            };
        }

        /// <summary>
        /// 振動加速度レベル計算モードでない演算処理。
        /// </summary>
        private ILinearCalcContext CalcLinearDataForGV(ICalcParameter prm, CalcData cacheData, long start, long end, Func<bool> func)
        {
            //解析開始秒目以降のデータを対象とする
            var order = new CalcOrder()
            {
                Start = start,
                End = end,
                Files = prm.Files,
                ReadMode = prm.ReadMode
            };

            // There is no pre-start second on this path, so every sample read counts toward the
            // results.
            var item = ((LinearData)cacheData).GetData(0, order,
                ((x, y) => new TPoint() { X = x, Y = y }));

            //最大値、最小値、平均、標準偏差の計算
            var max = TPoint.Min;
            var min = TPoint.Max;
            double amp = 0;
            double dis = 0;
            var mPpv = new TPoint() { X = long.MinValue, Y = 0 };   //バグ対応242 ピークパルス初期値変更
            double FV = 0;
            double PK = 0;
            double AP = 0;
            double crestFactor = 0;

            // chunkY is a single ring buffer indexed by count % BUFF_SIZE, consumed only by the
            // peak action.
            double[] chunkY = new double[BUFF_SIZE];
            long count = 0;

            using (var peak = new PeakProcessAction(prm.SamplingRate))
            {
                peak.InitBuff();

                var processBuffFlg = false;
                foreach (var p in item)
                {
                    if (func != null && func.Invoke())
                        return null;

                    if (max.Y < p.Y)
                        max = p;

                    if (min.Y > p.Y)
                        min = p;

                    if (Math.Abs(mPpv.Y) <= Math.Abs(p.Y))
                        mPpv = p;

                    amp += p.Y;
                    dis += Math.Pow(p.Y, 2);

                    // A filled block is processed before slot 0 is overwritten; its result is
                    // discarded, and only the final call's result is read.
                    if (processBuffFlg)
                    {
                        _ = (Output<double[]>)peak.Func(new Output<double[]>() { data = chunkY, size = BUFF_SIZE });
                        processBuffFlg = false;
                    }

                    chunkY[count % BUFF_SIZE] = p.Y;
                    count++;

                    if ((count % BUFF_SIZE) == 0)
                    {
                        processBuffFlg = true;
                    }
                }

                //データが0の場合は終了
                if (count == 0)
                    return null;

                /*
                ・サンプリング周波数32kHzの場合
                 1秒間に32000データ計算するが、処理単位の情報量が1024（約31ms）なので31回ループして、残りデータ608が余る
                ・サンプリング周波数50kHzの場合
                 1秒間に50000データ計算するが、処理単位の情報量が1024（約20ms）なので48回ループして、残りデータ848が余る
                */
                int lastStatus = (int)(count % BUFF_SIZE);
                // lastStatus is count % 1024, or 1024 when the last full block is still pending;
                // the valid final samples occupy chunkY[0..lastStatus-1].
                if (processBuffFlg)
                    lastStatus = BUFF_SIZE;

                //V000F0075_12675 スパイク状パルスにてPK/APと時間暗波形の振動の最大値/最小値と一致しないことがある
                peak.SetFlgLastBlock();

                var result = (Output<double[]>)peak.Func(new Output<double[]>()
                {
                    data = chunkY,
                    size = lastStatus
                });

                // The three final peak values map in order to ZeroToPeak, PeakToPeak and
                // CrestFactor.
                PK = result.data[0];
                AP = result.data[1];
                crestFactor = result.data[2];
            }

            // count is non-zero here because of the earlier return.
            var ave = amp / count;
            var rms = dis / count;
            var variance = rms - Math.Pow(ave, 2);
            var sdev = Math.Sqrt(variance);

            // Level values are multiplied by 1000 and the variance by 1000², which keeps them
            // consistent with each other; CrestFactor is left unscaled.
            return new LinearCalcContext()
            {
                Max = max.Y * 1000,
                Min = min.Y * 1000,
                TimeOfMax = max.Date,
                TimeOfMin = min.Date,
                Variance = variance * Math.Pow(1000, 2),
                Ave = ave * 1000,
                Rms = sdev * 1000,
                Ppv = Math.Abs(mPpv.Y) * 1000,
                TimeOfPpv = mPpv.Date,
                Vdv = FV * 1000,
                ZeroToPeak = PK * 1000,
                PeakToPeak = AP * 1000,
                CrestFactor = crestFactor
            };
        }

        /// <summary>
        /// 旧暗波形解析の演算処理。
        /// </summary>
        private ILinearCalcContext CalcLinearDataForAS70(ICalcParameter prm, CalcData cacheData, long start, long end, Func<bool> func)
        {
            //解析開始秒目以降のデータを対象とする
            var order = new CalcOrder()
            {
                Start = start,
                End = end,
                Files = prm.Files,
                ReadMode = prm.ReadMode
            };

            // This path is a single pass with no block processing, and only the basic statistics
            // are filled in its result.
            var item = ((LinearData)cacheData).GetData(0, order, ((x, y) => new TPoint() { X = x, Y = y }));

            //最大値、最小値、平均、標準偏差の計算
            var max = TPoint.Min;
            var min = TPoint.Max;
            double amp = 0;
            double dis = 0;
            long count = 0;
            foreach (var point in item)
            {
                if (func != null && func()) return null;

                if (max.Y < point.Y)
                    max = point;

                if (min.Y > point.Y)
                    min = point;

                amp += point.Y;
                dis += Math.Pow(point.Y, 2);
                count++;
            }

            // A read with no samples returns null before the divisions by count.
            if (count == 0) return null;

            var ave = amp / count;
            var rms = dis / count;
            var variance = rms - Math.Pow(ave, 2);
            var sdev = Math.Sqrt(variance);

            return new LinearCalcContext()
            {
                Max = max.Y,
                Min = min.Y,
                TimeOfMax = max.Date,
                TimeOfMin = min.Date,
                Variance = variance,
                Ave = ave,
                Rms = sdev
            };
        }

        /// <summary>
        /// Dispose has nothing to release, because the processing actions are created and disposed
        /// inside each calculation.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
