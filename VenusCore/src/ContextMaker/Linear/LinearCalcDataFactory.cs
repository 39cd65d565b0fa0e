/*
 * Computes summary statistics of a time signal over a selected range and returns them as a
 * LinearCalcContext. Make creates LinearData, forwards its progress and calls CalcLinearData,
 * which picks one of three paths from GvIsEnabled and IntegralDifferential. Each path streams the
 * samples once and tracks max, min, sum and sum of squares. The MTVV and GV paths also collect
 * samples into 1024-value blocks for peak, VDV and running-RMS actions, then finish with a flagged
 * last block. A path returns null when it is cancelled or has no usable samples.
 */
using System;
using System.Linq;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.ContextMaker.Linear.Interface;
using VenusCore.Gears.ContextMaker.Main;
using VenusCore.Gears.Data;

namespace VenusCore.Gears.ContextMaker.Linear
{
	/// <summary>
	/// 線図ベースコンテキストファクトリー
	/// </summary>
	public class LinearCalcDataFactory : DataFactory<ILinearCalcContext>
	{
		/// <summary>
		/// バッファサイズ
		/// </summary>
		private const int BUFF_SIZE = 1024;

		/// <summary>
		/// コンテキスト ファクトリーメソッド
		/// </summary>
		/// <returns>線図ベースコンテキスト</returns>
		public override ILinearCalcContext Make(ICalcParameter prm)
		{
			// Cleared so that a cancel left from an earlier run does not end this one; every
			// sample loop polls it.
			isCancel = false;

			// 解析レンジが０なら解析しない
			if (prm.TimeGraphCalcRange.IsZero) return null;

            // 線グラフ解析用データを生成
            cacheData = new LinearData(prm);
            // The MTVV and GV paths detach this handler when they finish.
            cacheData.CalcProgress += CacheData_CalcProgress;

            return this.CalcLinearData(prm, cacheData);
		}

		/// <summary>
		/// 線図ベースのコンテキスト作成
		/// </summary>
		/// <param name="prm">データ生成用パラメータ</param>
		/// <param name="cacheData">データ</param>
		/// <returns>線図ベースコンテキスト</returns>
		private ILinearCalcContext CalcLinearData(ICalcParameter prm, CalcData cacheData)
		{
			ILinearCalcContext retval = null;    // 基準ベースのコンテキスト

			// True only when GV is enabled and IntegralDifferential is either null or the value
			// cast from int.MaxValue; GV without that setting takes the second branch, and
			// everything else takes the third.
			bool isCalcMTVV = prm.GvIsEnabled ? prm.IntegralDifferential == (IntegralDifferential)int.MaxValue || !prm.IntegralDifferential.HasValue : false;

            if (isCalcMTVV)
            {
                retval = CalcLinearDataForMTVV(prm, cacheData);
            }
            else if (prm.GvIsEnabled)
            {
                retval = CalcLinearDataForGV(prm, cacheData);
            }
            else
            {
                retval = CalcLinearDataForAS70(prm, cacheData);
            }

			return retval;
		}

		/// <summary>
		/// 線図ベースのコンテキスト作成(MTVV)
		/// </summary>
		/// <param name="prm">データ生成用パラメータ</param>
		/// <param name="cacheData">データ</param>
		/// <returns>線図ベースコンテキスト</returns>
		private ILinearCalcContext CalcLinearDataForMTVV(ICalcParameter prm, CalcData cacheData)
		{
            // 解析レンジの終了が1秒以下のときはnullを返す
            if (prm.TimeGraphCalcRange.End <= 10000000)
            {
                return null;
            }

            // Reading starts one second before the range. Those earlier samples reach only the
            // running-RMS action, because every statistic and the VDV and peak inputs are gated on
            // X >= Start.
            var order = new CalcOrder()
			{
				Start = prm.TimeGraphCalcRange.Start - TimeSpan.FromSeconds(1).Ticks,   // １秒前
				End   = prm.TimeGraphCalcRange.End,
                Files = prm.Files,
                ReadMode = prm.ReadMode,
			};

            var data = ((LinearData)cacheData).GetData(0, order, (x, y) => new TPoint() { X = x, Y = y });

            // The seeds are swapped on purpose: max starts at the lowest point and min at the
            // highest, so the first sample replaces both.
            TPoint max = TPoint.Min;
            TPoint min = TPoint.Max;
            double sum = 0;             // 累積用
            double squared_sum = 0;     // 自乗の累積
            // The seed has Y 0, so the first sample of any magnitude replaces it.
            TPoint maxabs = new TPoint() { X = long.MinValue, Y = 0f };
            double vdv = 0;           // VDV値
            double s_max = 0;           // ゼロ～ピーク
            double pp = 0;              // ピーク～ピーク
            double cf = 0;              // クレストファクター
            double mtvv = 0;            // Max Transient Vibration Value
            double[] buff = new double[BUFF_SIZE];  // 加速度バッファ
            double[] timeArr = new double[BUFF_SIZE];  // 時刻バッファ
            long Count = 0;              // カウント
            long calcCount = 0;          // 指定時間からの計算用カウンタ

            vdv = 0;

            // The three actions are disposed when the block ends. Each one gets InitBuff before
            // its first Func.
            using (PeakProcessAction peak_active_action = new PeakProcessAction(prm.SamplingRate))
            using (VdvProcessAction vdv_active_action = new VdvProcessAction(prm.SamplingRate, BUFF_SIZE))
            using (AccRmsRunningProcessAction acc_active_action = new AccRmsRunningProcessAction(prm.SamplingRate, BUFF_SIZE))
            {
                peak_active_action.InitBuff();
                vdv_active_action.InitBuff();
                acc_active_action.InitBuff();

                // The flag is set when a sample completes a block, and the block is handed over
                // only when the next sample arrives. A full block that ends the data is therefore
                // not fed in the loop and goes through the final call after SetFlgLastBlock
                // instead.
                bool isBlock = false;

                int skipCount = 0;
                foreach (var tp in data)
                {
                    if (isCancel)
                    {
                        return null;
                    }

                    if (tp.X >= prm.TimeGraphCalcRange.Start)
                    {
                        // 最大，最小
                        if (max.Y < tp.Y) max = tp;
                        if (min.Y > tp.Y) min = tp;

                        // 合計
                        sum += tp.Y;
                        squared_sum += Math.Pow(tp.Y, 2);

                        // ピークトゥピーク
                        if (Math.Abs(maxabs.Y) <= Math.Abs(tp.Y)) maxabs = tp;

                        // For a pending block, VDV and peak receive only the tail whose times are
                        // at or after Start.
                        if (isBlock)
                        {
                            double[] timeOutput = timeArr;

                            // SkipWhile counts entries from the first time at or after Start. If
                            // 300 of the 1024 times precede Start, skipCount is 724, and the last
                            // 724 samples are sent.
                            skipCount = timeOutput.SkipWhile(x => x < prm.TimeGraphCalcRange.Start).Count();

                            vdv_active_action.Func(new Output<double[]>()
                            {
                                data = buff.Skip(BUFF_SIZE - skipCount).ToArray(),
                                size = skipCount
                            });

                            peak_active_action.Func(new Output<double[]>()
                            {
                                data   = buff.Skip(BUFF_SIZE - skipCount).ToArray(),
                                size   = skipCount
                            });
                        }

                        calcCount++;
                    }

                    if (isBlock)
                    {
                        // The running-RMS action gets the whole block whether or not it is in
                        // range, including lead-in samples.
                        acc_active_action.Func(new Output<double[]>()
                        {
                            data = buff,
                            size = buff.Count(),
                        });

                        isBlock = false;
                    }



                    // Both buffers wrap at BUFF_SIZE, so entry k always holds the sample and its
                    // time from the same position.
                    buff[Count % BUFF_SIZE] = tp.Y;
                    timeArr[Count % BUFF_SIZE] = tp.X;
                    Count++;

                    if (Count % BUFF_SIZE == 0)
                    {                        
                        isBlock = true;
                    }
                }

                // With no sample at or after Start, null is returned before any division by
                // calcCount.
                if (calcCount == 0) return null;

                // For 2500 samples the last block holds 2500 % 1024 = 452 samples. For 2048, the
                // remainder is 0, but isBlock is still set, so the full 1024 is used.
                int lastBlockCalcCount = (int)(Count % BUFF_SIZE);

                if (isBlock)
                {
                    lastBlockCalcCount = BUFF_SIZE;
                }

                vdv_active_action.SetFlgLastBlock();

                var timeArr2 = timeArr;

                // skip2 counts the leading buffered times before Start.
                int skip2 = timeArr2.TakeWhile(x => x < prm.TimeGraphCalcRange.Start).Count();

                // If 452 samples are buffered and the first 100 precede Start, VDV and peak get
                // 352 samples starting at buff[100].
                skipCount = lastBlockCalcCount - skip2;

                // With the last-block flag set, this call returns the VDV result in data[0].
                vdv = ((Output<double[]>)vdv_active_action.Func(new Output<double[]>() { data = buff.Skip(skip2).ToArray(), size = skipCount })).data[0];

                peak_active_action.SetFlgLastBlock();
                

                var result2 = (Output<double[]>)peak_active_action.Func(new Output<double[]>()
                {
                    data = buff.Skip(skip2).ToArray(),
                    size = skipCount
                });

                // The final peak call returns zero-to-peak, peak-to-peak and crest factor in
                // data[0], data[1] and data[2].
                s_max = result2.data[0];
                pp = result2.data[1];
                cf = result2.data[2];


                acc_active_action.SetFlgLastBlock();

                // The final block goes in whole, up to lastBlockCalcCount samples, and the MTVV
                // value is read afterwards.
                acc_active_action.Func(new Output<double[]>()
                {
                    data = buff,
                    size = lastBlockCalcCount
                });
                mtvv = acc_active_action.GetMtvv();
            }
            cacheData.CalcProgress -= CacheData_CalcProgress;

            // Averages use calcCount, so only samples at or after Start are counted, never the
            // one-second lead-in.
            double ave = sum / calcCount;
            double squaredmean = squared_sum / calcCount;
            // This is the population variance, computed as the mean of squares minus the square of
            // the mean. Rms is its square root, so it measures spread around the mean. For samples
            // 1 and 3: ave is 2, squaredmean is 5, variance is 1 and rms is 1.
            double variance = squaredmean - Math.Pow(ave, 2);
            double rms = Math.Sqrt(variance);

            // The times of the extremes and of the peak value come from the Date of the tracked
            // points.
            return new LinearCalcContext()
            {
                Max = max.Y,
                Min = min.Y,
                TimeOfMax = max.Date,
                TimeOfMin = min.Date,
                Variance = variance,
                Ave = ave,
                Rms = rms,
                Ppv = Math.Abs(maxabs.Y),
                TimeOfPpv = maxabs.Date,
                Vdv = vdv,
                Mtvv = mtvv,
                ZeroToPeak = s_max,
                PeakToPeak = pp,
                CrestFactor = cf
            };
		}
        /// <summary>
        /// 線図ベースのコンテキスト作成(GV)
        /// </summary>
        /// <param name="prm">データ生成用パラメータ</param>
        /// <param name="cacheData">データ</param>
        /// <returns>線図ベースコンテキスト</returns>
        private ILinearCalcContext CalcLinearDataForGV(ICalcParameter prm, CalcData cacheData)
        {
            // This path has no lead-in, so every sample read counts toward the statistics.
            var order = new CalcOrder()
            {
                Start = prm.TimeGraphCalcRange.Start,
                End = prm.TimeGraphCalcRange.End,
                Files = prm.Files,
                ReadMode = prm.ReadMode,
            };

            var data = ((LinearData)cacheData).GetData(0, order, (x, y) => new TPoint() { X = x, Y = y });

            TPoint max = TPoint.Min;
            TPoint min = TPoint.Max;
            double sum = 0;             // 累積用
            double squared_sum = 0;     // 自乗の累積
            TPoint maxabs = new TPoint() { X = long.MinValue, Y = 0f };
            double vdv = 0;           // VDV値
            double s_max = 0;           // ゼロ～ピーク
            double pp = 0;              // ピーク～ピーク
            double cf = 0;              // クレストファクター
            double[] buff = new double[BUFF_SIZE];  // 加速度バッファ    
            long Count = 0;              // カウント

            using (PeakProcessAction peak_active_action = new PeakProcessAction(prm.SamplingRate))
            {
                peak_active_action.InitBuff();


                bool isBlock = false;

                foreach (var tp in data)
                {
                    if (isCancel)
                    {
                        return null;
                    }

                    if (max.Y < tp.Y) max = tp;
                    if (min.Y > tp.Y) min = tp;
                    // Using <= lets a later sample of equal magnitude replace the earlier one, so
                    // TimeOfPpv is the last time the largest magnitude occurs.
                    if (Math.Abs(maxabs.Y) <= Math.Abs(tp.Y)) maxabs = tp;
                    sum += tp.Y;
                    squared_sum += Math.Pow(tp.Y, 2);

                    // The whole deferred block is passed; the final call after the loop handles
                    // the remainder.
                    if (isBlock)
                    {
                        peak_active_action.Func(new Output<double[]>()
                        {
                            data = buff,
                            size = BUFF_SIZE
                        });

                        isBlock = false;
                    }

                    buff[Count % BUFF_SIZE] = tp.Y;
                    Count++;

                    if (Count % BUFF_SIZE == 0)
                    {
                        isBlock = true;
                    }
                }
                // No samples means null is returned before dividing by Count.
                if (Count == 0) return null;

                // For 3000 samples, 3000 % 1024 = 952 go to the final call; an exact multiple of
                // 1024 sends a full block.
                int lastBlockCalcCount = (int)(Count % BUFF_SIZE);


                if (isBlock)
                {
                    lastBlockCalcCount = BUFF_SIZE;
                }


                peak_active_action.SetFlgLastBlock();

                var result2 = (Output<double[]>)peak_active_action.Func(new Output<double[]>()
                {
                    data   = buff,
                    size   = lastBlockCalcCount
                });

                s_max = result2.data[0];
                pp = result2.data[1];
                cf = result2.data[2];
            }
            cacheData.CalcProgress -= CacheData_CalcProgress;
            double ave = sum / Count;
            double squaredmean = squared_sum / Count;
            double variance = squaredmean - Math.Pow(ave, 2);
            double rms = Math.Sqrt(variance);

            // The value fields are multiplied by 1000 and the variance by 1000 squared.
            // CrestFactor is passed on unscaled.
            return new LinearCalcContext()
            {
                Max = max.Y * 1000,
                Min = min.Y * 1000,
                TimeOfMax = max.Date,
                TimeOfMin = min.Date,
                Variance = variance * Math.Pow(1000, 2),
                Ave = ave * 1000,
                Rms = rms * 1000,
                Ppv = Math.Abs(maxabs.Y) * 1000,
                TimeOfPpv = maxabs.Date,
                Vdv = vdv * 1000,
                ZeroToPeak = s_max * 1000,
                PeakToPeak = pp * 1000,
                CrestFactor = cf
            };
        }

        /// <summary>
        /// 線図ベースのコンテキスト作成(AS70)
        /// </summary>
        /// <param name="prm">データ生成用パラメータ</param>
        /// <param name="cahceData">データ</param>
        /// <returns>線図ベースコンテキスト</returns>
        private ILinearCalcContext CalcLinearDataForAS70(ICalcParameter prm, CalcData cahceData)
        {
            // This path computes only max, min, mean, variance and Rms, with no block actions and
            // no lead-in.
            var order = new CalcOrder()
            {
                Start = prm.TimeGraphCalcRange.Start,
                End = prm.TimeGraphCalcRange.End,
                Files = prm.Files,
                ReadMode = prm.ReadMode,
            };

            var data = ((LinearData)cacheData).GetData(0, order, (x, y) => new TPoint() { X = x, Y = y });

            TPoint max = TPoint.Min;
            TPoint min = TPoint.Max;
            double sum = 0;             // 累積用
            double squared_sum = 0;     // 自乗の累積
            long Count = 0;              // カウント

            // 特徴量計算を行う
            foreach (TPoint tp in data)
            {
                // 処理をキャンセルしている場合は終了、キャンセルされていない場合は走査を行う
                if (isCancel) return null;
                // The swapped seeds make the first sample become both the max and the min.
                if (max.Y < tp.Y) max = tp;
                if (min.Y > tp.Y) min = tp;
                sum += tp.Y;
                squared_sum += Math.Pow(tp.Y, 2);

                Count++;
            }

            // Returning here also keeps the divisions below from running with zero.
            if (Count == 0) return null;    // カウントがないときはnull

            double ave = sum / Count;
            double squaredmean = squared_sum / Count;
            double variance = squaredmean - Math.Pow(ave, 2);
            double rms = Math.Sqrt(variance);

            // Only the seven fields set here carry values; the peak, VDV and MTVV fields keep
            // their defaults.
            return new LinearCalcContext()
            {
                Max = max.Y,
                Min = min.Y,
                TimeOfMax = max.Date,
                TimeOfMin = min.Date,
                Variance = variance,
                Ave = ave,
                Rms = rms,
            };
        }

		/// <summary>
		/// データ計算の進捗状況を通知する
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベント データ</param>
		private void CacheData_CalcProgress(object sender, ProgressEventArgs e)
		{
			// Registered in Make on the LinearData instance, so its progress shows up as this
			// factory's calculation progress.
			this.SetCalcProgress(e.Progress);
		}

		/// <summary>
		/// 各進捗度割合を設定する
		/// </summary>
		protected override void SetProgressRatio()
		{
			// Only the calculation stage gets a nonzero weight; the analysis and image stages get
			// zero.
			analyzeProgressRatio = 0.000;
			calcProgressRatio	 = 6.328;
			makeImageProgressRatio  = 0.000;
		}
	}
}
