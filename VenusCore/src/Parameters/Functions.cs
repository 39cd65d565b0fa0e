using Drameza.CalculationModule;
using Drameza.CalculationModule.FFT;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using VenusCore.FileReader;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// Gears関数群
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// GetFFTFrameRangeメソッド
        /// </summary>
        /// <param name="p"></param>
        /// <param name="selectRange"></param>
        /// <returns></returns>
        public static SelectRange GetFFTFrameRange(this Parameter p, SelectRange selectRange)
        {
            p.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(p);
            long fftSamples = p.GetFFTSamples(p.AnalysisOrGvAnalysis.AverageCount);

            long startSamples = default(long);
            long sampleEndIndex = default(long);
            long ticksEnd = default(long);

            //// サンプル数を算出する （Start）
            startSamples = GetSamples(p.SamplingRate, selectRange.Start); //1. 左端のサンプル数を算出
            sampleEndIndex = startSamples + fftSamples; //2. 右端のサンプル数を算出
            //// サンプル数を算出する （End）

            //// Ticksに戻す（End）
            ticksEnd = TicksConverter.IndexToTicks(sampleEndIndex, p.SamplingRate, false); //1. 右端インデックスのサンプル数を算出
            //// Ticksに戻す（End）

            //// 補正後のスペクトログラム解析対象範囲のticks
            SelectRange monitorSelectRange = new SelectRange(selectRange.Start, ticksEnd);

            return monitorSelectRange;
        }

        /// <summary>
        /// 時間重み付きレベル計算タイミング共通処理
        /// </summary>
        /// <param name="samplingRate">サンプリングレート</param>
        /// <param name="weight">時間重み付き</param>
        /// <returns>出力可能か</returns>
        public static bool CanTimeWeighting(int samplingRate, TimeWeighting weight)
        {
            if (weight == TimeWeighting.Ms10)
                return true;

            double criteria = Math.Floor((double)samplingRate * (int)(weight) / 1000 / 20.0) / samplingRate * 1000;

            return criteria != 0;
        }

        /// <summary>
        /// 周波数重み付きレベル計算タイミング共通処理
        /// </summary>
        /// <param name="samplingRate">サンプリングレート</param>
        /// <param name="weight">時間重み付き</param>        
        /// <returns>出力可能か</returns>
        public static bool CanFreqWeighting(int samplingRate, FrequencyWeighting weight)
        {
            if (samplingRate >= 12000)
                return true;            

					FrequencyWeighting[] fws = { FrequencyWeighting.A, FrequencyWeighting.C, FrequencyWeighting.CtoA };

					return !fws.Contains(weight);
        }

        /// <summary>
        /// FrequencyResolution取得メソッド
        /// </summary>
        /// <param name="rate">サンプリング</param>
        /// <param name="frameSize">フレームサイズ</param>
        /// <param name="type">窓関数種類</param>
        /// <param name="overlap">オーバーラップ</param>
        /// <returns>FrequencyResolution数</returns>
        public static double GetFrequencyResolution(int rate, int frameSize, WindowType type, int overlap)
        {
            var calc = new FFTComplexSpectrum();
            calc.SetParam(rate, frameSize, type, (int)(overlap) * 10);

            double frequencyResolution = 0;

            calc.GetFrequencyResolution(ref frequencyResolution);

            return frequencyResolution;
        }

        /// <summary>
        /// トータル分析時間（sec）からフレーム数の取得
        /// ※メインモニタではオーバーラップのスパンを加算しないため、addcountの判定を行う
        /// </summary>
        /// <param name="selectRange"></param>
        /// <param name="frameSize"></param>
        /// <param name="overlapRate"></param>
        /// <returns></returns>
        public static long ToFFTFrame(int samplingRate, int frameSize, WindowType type, int overlapRate, double rangeSec, bool addcount = false)
        {
            var calc = new FFTComplexSpectrum();
            calc.SetParam(samplingRate, frameSize, type, overlapRate * 10);

            long frameCount = 0;

            int overlapCount = 0;
            if (addcount)
            {
                overlapCount = (int)Math.Round(frameSize * (overlapRate / 100.0), MidpointRounding.AwayFromZero);
            }

            int startSamples = (int)Math.Round(samplingRate * rangeSec, MidpointRounding.AwayFromZero) + overlapCount;

            calc.GetTotalNumOfFramesInAnalyzingRange(startSamples, ref frameCount);

            frameCount = frameCount < 0 ? frameCount = 0 : frameCount;

            return frameCount;
        }

        /// <summary>
        /// 分析開始点までのサンプル数からTickの取得
        /// </summary>
        /// <param name="samplingRate"></param>
        /// <param name="frameSize"></param>
        /// <param name="type"></param>
        /// <param name="overlapRate"></param>
        /// <param name="frameCount"></param>
        /// <param name="isHead"></param>
        /// <param name="isStart"></param>
        /// <returns></returns>
        public static long ToFFTSecond(int samplingRate, int frameSize, WindowType type, int overlapRate, long frameCount, bool isHead, bool isStart = false)
        {
            long sec = 0;
            var calc = new FFTComplexSpectrum();
            calc.SetParam(samplingRate, frameSize, type, overlapRate * 10);
            calc.GetTotalNumOfSamplesInFFTCalcRange(frameCount, ref sec);

            //Head時の時はフレームの開始時、末尾段のフレームの終端がクリックしたTicksからスタートするため、フレームのサンプリング点数を引く。
            if (isHead)
            {
                sec -= (int)((frameSize * (overlapRate / 100.0)));
            }

            return TicksConverter.IndexToTicks(sec, samplingRate, !isStart);
        }

        /// <summary>
        /// 分析点数数取得
        /// </summary>
        /// <param name="p">分析パラメータ</param>
        /// <param name="frames">分析窓数</param>
        /// <returns>分析点数</returns>
        public static long GetFFTSamples(this Parameter p, long frames)
        {
            long numOfSamples = 0;
            var calc = new FFTComplexSpectrum();
            if (!p.GvAnalysis.IsEnabled)
            {
                calc.SetParam(p.SamplingRate, p.Analysis.FrameLength, p.Analysis.WindowType, p.Analysis.OverlapLength * 10);
            }
            else
            {
                calc.SetParam(p.SamplingRate, p.GvAnalysis.FrameLength, p.GvAnalysis.WindowType, p.GvAnalysis.OverlapLength * 10);
            }

            calc.GetTotalNumOfSamplesInFFTCalcRange(frames, ref numOfSamples);
            return numOfSamples;
        }

        /// <summary>
        /// 分析パラメータの上限を取得
        /// </summary>
        /// <param name="prm">パラメータ情報</param>
        /// <returns>上限値</returns>
        public static int GetFFTUpper(this Parameter prm)
        {
            if (!prm.GvAnalysis.IsEnabled)
            {
                var rate = GetPoaRateFFT(prm.SamplingRate, prm.Analysis.FrameLength, prm.Analysis.WindowType, prm.Analysis.OverlapLength);

                var upper = rate.Max();

                return GetIndexFft(upper, prm.SamplingRate, prm.Analysis.FrameLength, prm.Analysis.WindowType, prm.Analysis.OverlapLength);
            }
            else
            {
                var rate = GetPoaRateFFT(prm.SamplingRate, prm.GvAnalysis.FrameLength, prm.GvAnalysis.WindowType, prm.GvAnalysis.OverlapLength);

                var upper = rate.Max();

                return GetIndexFft(upper, prm.SamplingRate, prm.GvAnalysis.FrameLength, prm.GvAnalysis.WindowType, prm.GvAnalysis.OverlapLength);
            }
        }

        /// <summary>
        /// 分析パラメータの下限を取得
        /// </summary>
        /// <param name="prm">パラメータ情報</param>
        /// <returns>下限値</returns>
        public static int GetFFTLower(this Parameter prm)
        {
            if (!prm.GvAnalysis.IsEnabled)
            {
                var rate = GetPoaRateFFT(prm.SamplingRate, prm.Analysis.FrameLength, prm.Analysis.WindowType, prm.Analysis.OverlapLength);

                var lower = rate.Min();

                return GetIndexFft(lower, prm.SamplingRate, prm.Analysis.FrameLength, prm.Analysis.WindowType, prm.Analysis.OverlapLength);
            }
            else
            {
                var rate = GetPoaRateFFT(prm.SamplingRate, prm.GvAnalysis.FrameLength, prm.GvAnalysis.WindowType, prm.GvAnalysis.OverlapLength);

                var lower = rate.Min();

                return GetIndexFft(lower, prm.SamplingRate, prm.GvAnalysis.FrameLength, prm.GvAnalysis.WindowType, prm.GvAnalysis.OverlapLength);
            }
        }

        /// <summary>
        /// FFT分析対象の周波数の配列を取得
        /// </summary>
        /// <param name="rate">サンプリングレート</param>
        /// <param name="frameSize">フレームサイズ</param>
        /// <param name="type">窓関数</param>
        /// <param name="overlapRate">オーバーラップ</param>
        /// <returns>周波数の配列</returns>
        public static double[] GetPoaRateFFT(int samplingRate, int frameSize, WindowType type, int overlapRate)
        {
            var calc = new FFTComplexSpectrum();
            calc.SetParam(samplingRate, frameSize, WindowType.HANNING, overlapRate * 10);

            double frequencyResolution = 0;
            calc.GetFrequencyResolution(ref frequencyResolution);

            double[] resolutionArray = Enumerable.Range(0, frameSize / 2 + 1).Select(x => x * frequencyResolution).ToArray();

            int maxLine = GetMaxLine(samplingRate, frameSize, frequencyResolution);

            double[] array = resolutionArray.Take(maxLine).ToArray();

            return array.Where(x => x <= 20000).ToArray();
        }

        /// <summary>
        /// 最大線数を取得する。
        /// </summary>
        /// <param name="samplingRate">サンプリングレート</param>
        /// <param name="frameSize">分析フレーム長</param>
        /// <param name="windowType">窓関数種類</param>
        /// <param name="overlapSize">オーバーラップ率</param>
        /// <returns>choice of results</returns>
        public static int GetMaxLine(int samplingRate, int frameSize, WindowType windowType, int overlapSize)
        {
            double frequencyResolution = GetFrequencyResolution(samplingRate, frameSize, windowType, overlapSize);

            return GetMaxLine(samplingRate, frameSize, frequencyResolution);
        }

        /// <summary>
        /// 最大線数を取得する。
        /// </summary>
        /// <param name="rate">サンプリング</param>
        /// <param name="frameLength">分析フレーム長</param>
        /// <param name="frequencyResolution">周波数分解能</param>
        /// <returns>最大線数</returns>
        public static int GetMaxLine(int rate, int frameLength, double frequencyResolution)
        {
            double ratio = FrequencyRatio.GetRatio(rate);

            double effFrequecy = rate / ratio;

            double effFrequecy_resolution = rate / (double)frameLength;

            int num_of_fft = (int)Math.Floor(effFrequecy / effFrequecy_resolution);

            double fftNum = (20000 / frequencyResolution);

            if (num_of_fft > fftNum)
            {
                num_of_fft = (int)fftNum; //多い時は20Kまで
            }

            return num_of_fft + 1;
        }

        /// <summary>
        /// FFT分析対象の周波数配列から指定値のインデックスを取得
        /// </summary>
        /// <param name="rate">インデックスを取得したい値</param>
        /// <param name="samplingRate">サンプリングレート</param>
        /// <param name="frameSize">フレームサイズ</param>
        /// <param name="type">窓関数</param>
        /// <param name="overlapRate">オーバーラップ</param>
        /// <returns>インデックス</returns>
        public static int GetIndexFft(double rate, int samplingRate, int frameSize, WindowType type, int overlapRate)
        {
            var result = GetPoaRateFFT(samplingRate, frameSize, type, overlapRate);

            var index = Array.IndexOf(result, rate);

            return index;
        }

        /// <summary>
        /// POAレベルの総和を計算
        /// </summary>
        /// <param name="band">POAレベル列配列</param>
        /// <param name="lower">下限</param>
        /// <param name="upper">上限</param>
        /// <returns>総和</returns>
        public static double GetPoa(this double[] band, int lower, int upper)
        {
            double calcvalue = 0;
            for (int i = lower; i <= upper; i++)
            {
                calcvalue += Math.Pow(10, (double)(band[i] / 10));
            }

            if (calcvalue == 0)
            {
                calcvalue = double.Epsilon;
            }

            return (10 * Math.Log10(calcvalue));
        }

        /// <summary>
        /// 分析パラメータの上限を取得
        /// </summary>
        /// <param name="prm">パラメータ情報</param>
        /// <returns>上限値</returns>
        public static int GetBandUpper(this Parameter prm)
        {
            if (prm.Analysis.BandWidth == 0)
            {
                var rateOct = GetPoaRateOct(prm.SamplingRate);
                var upperOct = rateOct.Max();
                return GetIndexOct(upperOct);
            }
            else
            {
                var rateOneThirdOct = GetPoaRateOneThirdOct(prm.SamplingRate);
                var upperOneThirdOct = rateOneThirdOct.Max();
                return GetIndexOneThirdOct(upperOneThirdOct);
            }
        }

        /// <summary>
        /// 分析パラメータの下限を取得
        /// </summary>
        /// <param name="prm">パラメータ情報</param>
        /// <returns>下限値</returns>
        public static int GetBandLower(this Parameter prm)
        {
#if DEBUG
            if (prm.Analysis is AnalysisParameter == false)
            {
                throw new ArgumentException();
            }
#endif

            if (prm.Analysis.BandWidth == 0)
            {
                var rateOct = GetPoaRateOct(prm.SamplingRate);
                var lowerOct = rateOct.Min();
                return GetIndexOct(lowerOct);
            }
            else
            {
                var rateOneThirdOct = GetPoaRateOneThirdOct(prm.SamplingRate);
                var lowerOneThirdOct = rateOneThirdOct.Min();
                return GetIndexOneThirdOct(lowerOneThirdOct);
            }
        }

        /// <summary>
        /// 分析パラメータの上限を取得
        /// </summary>
        /// <param name="prm">パラメータ情報</param>
        /// <returns>上限値</returns>
        public static int GetGvBandUpper(this Parameter prm)
        {
            if (prm.GvAnalysis.BandWidth == 0)
            {
                var rateOct = GetPoaRateOctGv(prm.SamplingRate);
                var upperOct = rateOct.Max();
                return GetIndexOct(upperOct);
            }
            else
            {
                var rateOneThirdOct = GetPoaRateOneThirdOctGv(prm.SamplingRate);
                var upperOneThirdOct = rateOneThirdOct.Max();
                return GetIndexOneThirdOct(upperOneThirdOct);
            }
        }

        /// <summary>
        /// 分析パラメータの下限を取得
        /// </summary>
        /// <param name="prm">パラメータ情報</param>
        /// <returns>下限値</returns>
        public static int GetGvBandLower(this Parameter prm)
        {
#if DEBUG
            if (prm.GvAnalysis is AnalysisParameter == false)
            {
                throw new ArgumentException();
            }
#endif

            if (prm.GvAnalysis.BandWidth == 0)
            {
                var rateOct = GetPoaRateOctGv(prm.SamplingRate);
                var lowerOct = rateOct.Min();
                return GetIndexOct(lowerOct);
            }
            else
            {
                var rateOneThirdOct = GetPoaRateOneThirdOctGv(prm.SamplingRate);
                var lowerOneThirdOct = rateOneThirdOct.Min();
                return GetIndexOneThirdOct(lowerOneThirdOct);
            }
        }

        /// <summary>
        /// オクターブ分析の周波数の配列を取得
        /// </summary>
        /// <param name="lower">周波数の下限</param>
        /// <param name="upper">周波数の上限</param>
        /// <returns>周波数配列</returns>
        public static double[] GetFreqsOct(int lower, int upper)
        {
            // 取得範囲の開始（min）値までのオフセット値
            int skipIndex = lower - octFreqMapOffset;
            // 取得範囲の個数を算出
            int takeNum = upper - octFreqMapOffset - skipIndex + 1;

            // 対象値の配列から指定された範囲の周波数の配列を取得
            return octFreqMap.Skip(skipIndex).Take(takeNum).ToArray();
        }

        /// <summary>
        /// 1/3オクターブ分析の周波数の配列を取得
        /// </summary>
        /// <param name="lower">周波数の下限</param>
        /// <param name="upper">周波数の上限</param>
        /// <returns>周波数配列</returns>
        public static double[] GetFreqsOneThirdOct(int lower, int upper)
        {
            // 取得範囲の開始（min）値までのオフセット値
            int skipIndex = lower - oneThirdFreqMapOffset;
            // 取得範囲の個数を算出
            int takeNum = upper - oneThirdFreqMapOffset - skipIndex + 1;

            // 対象値の配列から指定された範囲の周波数の配列を取得
            return oneThirdFreqMap.Skip(skipIndex).Take(takeNum).ToArray();
        }

        private static double[][] octMaxFreqMap = new double[][] {
            new double[]{ 64000, 16000 },
            new double[]{ 51200, 16000 },
            new double[]{ 32000, 8000 },
            new double[]{ 25600, 4000 },
            new double[]{ 16000, 4000 },
            new double[]{ 12800, 4000 },
            new double[]{ 5120, 1000 },
            new double[]{ 2560, 500 },
            new double[]{ 1280, 250 },
            new double[]{ 512, 125 },
            new double[]{ 256, 63 },
            new double[]{ 48000, 16000 },
            new double[]{ 24000, 4000 },
            new double[]{ 12000, 4000 },
            new double[]{ 2400, 500 },
            new double[]{ 2000, 250 },
            new double[]{ 1200, 250 },
            new double[]{ 1000, 125 },
            new double[]{ 240, 63 },
            new double[]{ 10, 10 }
        };

        public static double[] octFreqMap = new[] { 0.5, 1, 2, 4, 8, 16, 31.5, 63, 125, 250, 500, 1000, 2000, 4000, 8000, 16000 };

        private static double[][] oneThirdMaxFreqMap = new double[][] {
            new double[]{ 64000, 20000 },
            new double[]{ 51200, 20000 },
            new double[]{ 32000, 10000 },
            new double[]{ 25600, 10000 },
            new double[]{ 16000, 5000 },
            new double[]{ 12800, 4000 },
            new double[]{ 5120, 2000 },
            new double[]{ 2560, 1000 },
            new double[]{ 1280, 400 },
            new double[]{ 512, 200 },
            new double[]{ 256, 100 },
            new double[]{ 48000, 20000 },
            new double[]{ 24000, 10000 },
            new double[]{ 12000, 4000 },
            new double[]{ 2400, 800 },
            new double[]{ 2000, 315 },
            new double[]{ 1200, 400 },
            new double[]{ 1000, 160 },
            new double[]{ 240, 80 },
            new double[]{ 10, 10 }
        };

        private static double[] oneThirdFreqMap = new[] { 0.4, 0.5, 0.63, 0.8, 1, 1.25, 1.6, 2, 2.5, 3.15, 4, 5, 6.3, 8, 10, 12.5, 16, 20, 25, 31.5, 40, 50, 63, 80, 100, 125, 160, 200, 250, 315, 400, 500, 630, 800, 1000, 1250, 1600, 2000, 2500, 3150, 4000, 5000, 6300, 8000, 10000, 12500, 16000, 20000 };

        private static int octFreqMapOffset = -11;
        private static int octFreqMapGvOffset = -1;

        private static int oneThirdFreqMapOffset = -34;
        private static int oneThirdFreqMapGvOffset = -4;
        public static double[] GetPoaRateOct(int samplingRate)
        {
            var max = octMaxFreqMap.FirstOrDefault(x => x[0] == samplingRate);

            if (max == null)
            {
                throw new ArgumentOutOfRangeException(string.Format("samplingRate is not supported {0}", samplingRate));
            }

            var poaRateOct = octFreqMap.Where(x => x <= max[1]).ToArray();

            return poaRateOct;
        }

        public static double[] GetPoaRateOneThirdOct(int samplingRate)
        {
            var max = oneThirdMaxFreqMap.FirstOrDefault(x => x[0] == samplingRate);

            if (max == null)
            {
                throw new ArgumentOutOfRangeException(string.Format("samplingRate is not supported {0}", samplingRate));
            }

            var poaRateOneThirdOct = oneThirdFreqMap.Where(x => x <= max[1]).ToArray();

            return poaRateOneThirdOct;
        }

        public static double[] GetPoaRateOctGv(int samplingRate)
        {
            var max = octMaxFreqMap.FirstOrDefault(x => x[0] == samplingRate);

            if (max == null)
            {
                throw new ArgumentOutOfRangeException(string.Format("samplingRate is not supported {0}", samplingRate));
            }

            var poaRateOct = octFreqMap.Where(x => 1 <= x && x <= max[1]).ToArray(); // 規格値が表示するので特別実装

            return poaRateOct;
        }

        public static double[] GetPoaRateOneThirdOctGv(int samplingRate)
        {
            var max = oneThirdMaxFreqMap.FirstOrDefault(x => x[0] == samplingRate);

            if (max == null)
            {
                throw new ArgumentOutOfRangeException(string.Format("samplingRate is not supported {0}", samplingRate));
            }

            var poaRateOneThirdOct = oneThirdFreqMap.Where(x => 1 <= x && x <= max[1]).ToArray(); // 規格値が表示するので特別実装

            return poaRateOneThirdOct;
        }

        public static int GetIndexOct(double rate)
        {
            var index = Array.IndexOf(octFreqMap, rate) + octFreqMapOffset;
            return index;
        }

        public static int GetIndexOneThirdOct(double rate)
        {
            var index = Array.IndexOf(oneThirdFreqMap, rate) + oneThirdFreqMapOffset;
            return index;
        }

        public static int GetPoaUpper(this Template prm)
        {
            if (!prm.GvAnalysis.IsEnabled)
            {
                if (prm.Analysis.BandWidth != 0)
                {
                    var oct3 = prm.Analysis.PoaRangeOct3rd;
                    var upper = GetIndexOneThirdOct(oct3.Max);
                    return upper - Functions.oneThirdFreqMapOffset;
                }
                else
                {
                    var oct = prm.Analysis.PoaRangeOct;
                    var upper = GetIndexOct(oct.Max);
                    return upper - Functions.octFreqMapOffset;
                }
            }
            else
            {
                if (prm.GvAnalysis.BandWidth != 0)
                {
                    var oct3 = prm.GvAnalysis.PoaRangeOct3rd;
                    var upper = GetIndexOneThirdOct(oct3.Max);
                    return upper - Functions.oneThirdFreqMapOffset + Functions.oneThirdFreqMapGvOffset;
                }
                else
                {
                    var upper = GetIndexOct(prm.GvAnalysis.PoaRangeOct.Max);
                    return upper - Functions.octFreqMapOffset + Functions.octFreqMapGvOffset;
                }
            }
        }

        public static int GetPoaLower(this Template prm)
        {
            if (!prm.GvAnalysis.IsEnabled)
            {
                if (prm.Analysis.BandWidth != 0)
                {
                    var oct3 = prm.Analysis.PoaRangeOct3rd;
                    var lower = GetIndexOneThirdOct(oct3.Min);
                    return lower - Functions.oneThirdFreqMapOffset;
                }
                else
                {
                    var oct = prm.Analysis.PoaRangeOct;
                    var lower = GetIndexOct(oct.Min);
                    return lower - Functions.octFreqMapOffset;
                }
            }
            else
            {
                if (prm.GvAnalysis.BandWidth != 0)
                {
                    var oct3 = prm.GvAnalysis.PoaRangeOct3rd;
                    var lower = GetIndexOneThirdOct(oct3.Min);
                    return lower - Functions.oneThirdFreqMapOffset + Functions.oneThirdFreqMapGvOffset;
                }
                else
                {
                    var lower = GetIndexOct(prm.GvAnalysis.PoaRangeOct.Min);
                    return lower - Functions.octFreqMapOffset + Functions.octFreqMapGvOffset;
                }
            }
        }

        public static int GetPoaUpperFFT(this Parameter prm)
        {
            if (!prm.GvAnalysis.IsEnabled)
            {
                var fft = prm.Analysis.PoaRangeFft;
                var upper = GetIndexFft(fft.Max, prm.SamplingRate, prm.Analysis.FrameLength, prm.Analysis.WindowType, prm.Analysis.OverlapLength);
                return upper;
            }
            else
            {
                var upper = GetIndexFft(prm.GvAnalysis.PoaRangeFft.Max, prm.SamplingRate, prm.GvAnalysis.FrameLength, prm.GvAnalysis.WindowType, prm.GvAnalysis.OverlapLength);
                return upper;
            }
        }

        public static int GetPoaLowerFFT(this Parameter prm)
        {
            if (!prm.GvAnalysis.IsEnabled)
            {
                var fft = prm.Analysis.PoaRangeFft;
                var lower = GetIndexFft(fft.Min, prm.SamplingRate, prm.Analysis.FrameLength, prm.Analysis.WindowType, prm.Analysis.OverlapLength);
                return lower;
            }
            else
            {
                var lower = GetIndexFft(prm.GvAnalysis.PoaRangeFft.Min, prm.SamplingRate, prm.GvAnalysis.FrameLength, prm.GvAnalysis.WindowType, prm.GvAnalysis.OverlapLength);
                return lower;
            }
        }

        static DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        public static long GetUnixTime(this DateTime targetTime)
        {
            return (long)(targetTime - UNIX_EPOCH).TotalSeconds;
        }

        /// <summary>
        /// POAレベルの総和を計算
        /// </summary>
        /// <param name="poadata">POAレベル列</param>
        /// <param name="lower">下限</param>
        /// <param name="upper">上限</param>
        /// <param name="fftLower">fftLower</param>
        /// <param name="fftUpper">fftUpper</param>
        /// <param name="spectrumType">スペクトラムタイプ</param>
        /// <param name="amplitudeType">アンプリチュードタイプ</param>
        /// <param name="windowType">窓関数タイプSamplingRate</param>
        /// <param name="averageCount">averageCount</param>
        /// <param name="samplingRate">samplingRate</param>
        /// <param name="frameSize">frameSize</param>
        /// <param name="overlapSize">overlapSize</param>
        /// <returns></returns>
        public static double GetPoa(double[] poadata, int lower, int upper, int fftLower, int fftUpper, SpectrumType spectrumType, AmplitudeType amplitudeType, WindowType windowType, long averageCount, MaxType maxTypeFft, int samplingRate, int frameSize, int overlapSize)
        {
            if (lower == upper && lower == 0)
            {
                return 0;
            }

            if (lower == 0)
            {
                lower += 1;           //!< 11_0.4-20k 対応
            }

            int tmp;
            if (lower > upper)
            {
                tmp = lower;
                lower = upper;
                upper = tmp;
            }

            int tmpFftUpper = fftUpper;
            int tmpFftLower = fftLower;
            if (tmpFftLower > tmpFftUpper)
            {
                var swap = tmpFftLower;
                tmpFftLower = tmpFftUpper;
                tmpFftUpper = swap;
            }

            var calc = new FFTPostProcess();
            calc.SetParam(spectrumType, amplitudeType, windowType, AveType.NORMAL, averageCount, maxTypeFft, tmpFftUpper, tmpFftLower, GetFrequencyResolution(samplingRate, frameSize, windowType, overlapSize));
            double spectrumPower = 0;
            calc.GetPOA(poadata, poadata.Length, spectrumType, amplitudeType, upper, lower, ref spectrumPower);

            return spectrumPower;
        }

        /// <summary>
        /// 分析フレーム総数
        /// </summary>
        /// <param name="nFrameSize">フレームサイズ</param>
        /// <param name="nOverrapSize">オーバーラップサイズ</param>
        /// <param name="nSamplingRate">サンプリングレート</param>
        /// <param name="range">解析範囲</param>
        /// <returns></returns>
        public static long GetFrameNum(int nFrameSize, int nOverrapSize, int nSamplingRate, WindowType windowType, SelectRange range, long startTicks = -1, long endTicks = -1)
        {

#if DEBUG
            if (nFrameSize < 0)       { throw new ArgumentException("nFrameSizeの値が不正です。[0 or 負の値]"); }
            if (nOverrapSize < 0)     { throw new ArgumentException("nOverrapSizeの値が不正です。[0 or 負の値]"); }
            if (nSamplingRate <= 0)   { throw new ArgumentException("nSamplingRateの値が不正です。[0 or 負の値]"); }
#endif

            //// 指定がなければ解析範囲を適用
            if (startTicks < 0)
            {
                startTicks = range.Start;
            }
            if (endTicks < 0)
            {
                endTicks = range.End;
            }

            //// サンプリングレートが変わる位置がTicksに存在するので補正
            startTicks = FixedSamplingRateTicks(nSamplingRate, startTicks);

            //// サンプル数を算出する （Start）
            long startIndex = TicksConverter.TicksToIndex(startTicks, nSamplingRate);    //3. 左端のサンプル数を算出
            long endIndex = TicksConverter.TicksToIndex(endTicks, nSamplingRate, false);    //4. 右端のサンプル数を算出
            //// サンプル数を算出する （End）

            long frames = default(long);

            var calc = new FFTComplexSpectrum();
            calc.SetParam(nSamplingRate, nFrameSize, windowType, nOverrapSize * 10);
            calc.GetTotalNumOfFramesInAnalyzingRange(endIndex - startIndex, ref frames);  //9.解析窓の総数を算出する

            return frames;
        }

        /// <summary>
        /// スペクトログラムの左右端に-20秒プラスした解析範囲りを取得する
        /// サンプリングレート48k以上は再計算なし
        /// </summary>
        /// <param name="nSamplingRate">サンプリングレート</param>
        /// <param name="nFrameSize">フレームサイズ</param>
        /// <param name="nOverlapSize">オーバーラップサイズ</param>
        /// <param name="windowType">窓関数</param>
        /// <param name="range">対象区間</param>
        /// <param name="calcRange">計算区間</param>
        /// <returns></returns>
        public static SelectRange GetFFTCalcRange(int samplingRate, int frameSize, int overlapSize, WindowType windowType, SelectRange monitorSelectRange, SelectRange calcRange)
        {
#if DEBUG
            if (samplingRate <= 0) { throw new ArgumentException("nSamplingRateの値が不正です。[0 or 負の値]"); }
            if (frameSize < 0) { throw new ArgumentException("nFrameSizeの値が不正です。[0 or 負の値]"); }
            if (overlapSize < 0) { throw new ArgumentException("nOverlapSizeの値が不正です。[0 or 負の値]"); }
#endif

            var range = AdjustAnalyzeRange(samplingRate, frameSize, overlapSize, windowType, monitorSelectRange, monitorSelectRange);
            var allFrame = GetFrameNum(frameSize, overlapSize, samplingRate, windowType, monitorSelectRange);

            GetFrameIndex(samplingRate, frameSize, overlapSize, calcRange.Start - range.Start);

            var rightFrame = GetFrameIndex(samplingRate, frameSize, overlapSize, range.End - calcRange.End);

            long end = (long)Math.Ceiling(Math.Round((allFrame - rightFrame) * GetFrameHead(samplingRate, frameSize, overlapSize), 2));
            var result = new SelectRange(calcRange.Start, range.Start + end);

            return result;
        }

        /// <summary>
        /// 任意の時間からフレーム数を取得する。
        /// </summary>
        /// <param name="ticks"></param>
        /// <returns></returns>
        public static int GetFrameIndex(int samplingRate, int frameSize, int overlapSize, long ticks, bool isFixedLeft = true, bool isRound = true)
        {
            int headSamples = GetHeadSamples(frameSize, overlapSize);
            double headFrequency = (double)samplingRate / headSamples;
            return (int)TicksConverter.TicksToIndex(ticks, headFrequency, !isFixedLeft);
        }

        /// <summary>
        /// スペクトログラムの左右端に-20秒プラスした解析範囲を取得する
        /// </summary>
        /// <param name="nSamplingRate"></param>
        /// <param name="nFrameSize"></param>
        /// <param name="nOverlapSize"></param>
        /// <param name="windowType"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public static SelectRange AdjustAnalyzeRange(int samplingRate, int frameSize, int overlapSize, WindowType windowType, SelectRange monitorSelectRange, SelectRange analyzeRange)
        {
            // スペクトログラム解析範囲の左端を補正
            analyzeRange.Start = FixedSamplingRateTicks(samplingRate, analyzeRange.Start);
            /// スペクトログラム解析範囲の右端に20秒プラスした範囲のFrame数を取得（左右端に20秒プラスした解析範囲を取得するための処理）
            long frames = GetFrameNum(frameSize, overlapSize, samplingRate, windowType, monitorSelectRange, startTicks: analyzeRange.Start, endTicks: analyzeRange.End);
            /// FFT終了地点ticksを取得ための処理
            long return_End_ticks = Gears.Parameters.Functions.ToFFTSecond(samplingRate, frameSize, windowType, overlapSize, frames, false);

            /// FFT分析 実効解析範囲を作る
            //// 解析範囲内の最後に含まれているサンプル点のティック
            analyzeRange.End = analyzeRange.Start + return_End_ticks;

            return analyzeRange;
        }

        /// <summary>
        /// フレーム譜のヘッド間隔（サンプリングレート依存タイム精度）
        /// </summary>
        /// <param name="nSamplingRate"></param>
        /// <param name="nFrameSize"></param>
        /// <param name="nOverlapSize"></param>
        /// <returns>cc</returns>
        public static double GetFrameHead(int samplingRate, int frameSize, int overlapSize)
        {
            int headSamples = GetHeadSamples(frameSize, overlapSize);
            double frameHead = ((double)headSamples / samplingRate) * 10000000;
            return frameHead;
        }

        /// <summary>
        /// フレーム譜のテール間隔（サンプリングレート依存タイム精度）
        /// </summary>
        /// <param name="nSamplingRate"></param>
        /// <param name="nFrameSize"></param>
        /// <param name="nOverlapSize"></param>
        /// <returns>cc</returns>
        public static double GetFrameTail(int samplingRate, int frameSize, int overlapSize)
        {
            int headSamples = GetHeadSamples(frameSize, overlapSize);
            double frameTail = ((double)(frameSize - headSamples) / samplingRate) * 10000000;
            return frameTail;
        }


        /// <summary>
        /// 頭出し間隔サンプル数取得
        /// </summary>
        /// <param name="frameLength"></param>
        /// <param name="overlapLength"></param>
        /// <returns></returns>
        public static int GetHeadSamples(int frameLength, int overlapLength)
        {
            if (overlapLength == 0) { return frameLength; }

            //通常計算（N - (N * (overlapRate / 100)))
            //オーバーラップ率は100.00→10000としているため100で割って計算する
            double overlapRate = (double)overlapLength / 100.0;
            int headSamples = (int)Math.Round(frameLength * overlapRate, 0, MidpointRounding.AwayFromZero);
            if (headSamples < 1)                             { headSamples = 1; }
            else if (headSamples > (frameLength - 1))        { headSamples = frameLength - 1; }

            headSamples = frameLength - headSamples;

            return headSamples;
        }

        public static long FixedSamplingRateTicks(double samplingRate, long ticks)
        {
            long sample = Gears.Parameters.Functions.GetSamples(samplingRate, ticks);
            long recalcTick = (long)Math.Round((double)sample / samplingRate * 10000000, 0, MidpointRounding.AwayFromZero);
            return recalcTick;
        }

        public static long GetSamples(double samplingRate, long ticks)
        {
            // 現在のサンプリングレートのサンプル数を取得
            long sample = TicksConverter.TicksToIndex(ticks, samplingRate);
            return sample;
        }

        public static string GetFormattedValue(this double v, bool isdB)
        {
            if (!isdB)
            {
                return Extends.ConvertExponentialForm(v, CONVERT_TYPE.TYPE_DETAIL);
            }

            return v.ToString("0.00");
        }

        /// <summary>
        /// スペクトログラム用の色分け元情報を作成する
        /// </summary>
        /// <param name="bmpColorBar"></param>
        /// <param name="colorCnt"></param>
        /// <param name="colorList"></param>
        /// <returns></returns>
        public static void GetSpectrogramColor(Bitmap bmpColorBar, int colorCnt, ref Dictionary<int, Color> colorList)
        {
            // 一つ当たりの幅作成
            int width = bmpColorBar.Width - 2 - 2;
            double pitch = (double)width / (colorCnt - 1);
            // 色のピクセル数をとるためのY軸
            int colorMapY = (int)Math.Round((double)(bmpColorBar.Height / 2), MidpointRounding.AwayFromZero);

            // 100色に分割する際の色配列作成
            colorList = new Dictionary<int, Color>();

            int k_2 = 0;
            for (int i = 0; i < colorCnt; i++)
            {
                Color color = Color.Empty;
                if (i == colorCnt - 1)
                {
                    // 最小値色
                    color = bmpColorBar.GetPixel(bmpColorBar.Width - 3, colorMapY);
                }
                else
                {
                    // その他の値色
                    k_2 = (int)Math.Round(i * pitch, MidpointRounding.AwayFromZero) + 2;
                    color = bmpColorBar.GetPixel(k_2, colorMapY);
                }
                colorList.Add(i, color);


            }


        }

        /// <summary>
        /// オクターブの色取得
        /// </summary>
        /// <param name="freq"></param>
        /// <returns></returns>
        public static Color GetOCTColor(Parameter prm, double freq, bool isSelect = false)
        {
            Color ocToctColor;
            if (prm.AnalysisOrGvAnalysis.BandWidth == 0)
            {
                ocToctColor = (isSelect) ? Color.LimeGreen : Color.MediumSpringGreen;
            }
            else
            {
                if (Functions.octFreqMap.Contains(freq))
                {
                    ocToctColor = (isSelect) ? Color.Green : Color.LightSeaGreen;
                }
                else
                {
                    ocToctColor = (isSelect) ? Color.LimeGreen : Color.MediumSpringGreen;
                }
            }
            return ocToctColor;
        }

        public static bool SearchApproximateValue(double[] pointValues, double searchValue, ref double result)
        {
            int index = 0;
            return SearchApproximateValue(pointValues, searchValue, ref result, ref index);
        }

        public static bool SearchApproximateValue(double[] pointValues, double searchValue, ref int resultIndex)
        {
            double result = 0;
            return SearchApproximateValue(pointValues, searchValue, ref result, ref resultIndex);
        }

        /// <summary>
        /// ポイントの検索
        /// </summary>
        /// <param name="pointValues">検索リスト</param>
        /// <param name="searchValue">検索する値</param>
        /// <param name="result">結果</param>
        /// <param name="result">結果のインデックス</param>
        public static bool SearchApproximateValue(double[] pointValues, double searchValue, ref double result, ref int resultIndex)
        {
            // 不正値チェック
            if (pointValues == null || pointValues.Length <= 0)
            {
                result = 0.0;
                resultIndex = -1;
                return false;
            }

            // BinarySearchの一致しなかったときの返却値の穴埋め方
            // ListのIndex = 0が値：2、Index = 1が値：4、Index = 2が値：6、Index = 3が値：8だったとして
            // 値：3を検索したときに返却される値は、「-3（((3を処理するときの Index:1）の逆ビット 1の 1の補数 0x0010 => -3）」
            // 値：0なら範囲の先頭だったときの場合より前の列に値を追加するにはこのIndexをそのまま使用するが
            // 値：1を検索し見つからないと、内部的に負のビットを反転させ、1の補数をとり、
            // その値から1を引く→　値「2」が入るはずのIndexが返却される

            // BinarySearchの検索対象リストは昇降が前提
            resultIndex = System.Array.BinarySearch(pointValues, searchValue);
            if (resultIndex < 0)
            {
                resultIndex = Math.Abs(resultIndex) - 1;

                if (resultIndex < pointValues.Length && resultIndex > 0)
                {
                    double left = Math.Abs(searchValue - pointValues[resultIndex - 1]);
                    double right = Math.Abs(searchValue - pointValues[resultIndex]);
                    if (left <= right)
                    {
                        resultIndex = resultIndex - 1; 
                    }
                }
                else if (resultIndex >= pointValues.Length)
                {
                    resultIndex = pointValues.Length - 1;
                }
            }
            result = pointValues[resultIndex];
            return true;
        }

        public static bool SearchApproximateValue(long[] values, long searchValue, ref long result)
        {
            int index = 0;
            return SearchApproximateValue(values, searchValue, ref result, ref index);
        }

        public static bool SearchApproximateValue(long[] values, long searchValue, ref int resultIndex)
        {
            long result = 0;
            return SearchApproximateValue(values, searchValue, ref result, ref resultIndex);
        }

        /// <summary>
        /// ポイントの検索
        /// </summary>
        /// <param name="pointValues">検索リスト</param>
        /// <param name="searchValue">検索する値</param>
        /// <param name="result">結果</param>
        /// <param name="result">結果のインデックス</param>
        public static bool SearchApproximateValue(long[] values, long searchValue, ref long result, ref int resultIndex)
        {
            // 不正値チェック
            if (values == null || values.Length <= 0)
            {
                result = 0;
                resultIndex = -1;
                return false;
            }

            // BinarySearchの一致しなかったときの返却値の穴埋め方
            // ListのIndex = 0が値：2、Index = 1が値：4、Index = 2が値：6、Index = 3が値：8だったとして
            // 値：3を検索したときに返却される値は、「-3（((3を処理するときのIndex:1の算術演算の逆の補数 0x0010 => -3）」
            // 値：0なら範囲の先頭だったときの場合より前の列に値を追加するにはこのIndexをそのまま使用するが
            // 値：1を検索し見つからないと、内部的に負のビットを反転させ、1の補数をとり、
            // その値から1を引く→　値2が入るはずのIndexが返却される

            // BinarySearchの検索対象リストは昇降が前提
            resultIndex = Array.BinarySearch(values, searchValue);
            if (resultIndex < 0)
            {
                resultIndex = Math.Abs(resultIndex) - 1;

                if (resultIndex < values.Length && resultIndex > 0)
                {
                    long left = Math.Abs(searchValue - values[resultIndex - 1]);
                    long right = Math.Abs(searchValue - values[resultIndex]);
                    if (left <= right)
                    {
                        resultIndex = resultIndex - 1;
                    }
                }
                else if (resultIndex >= values.Length)
                {
                    resultIndex = values.Length - 1;
                }
            }
            result = values[resultIndex];
            return true;
        }

        /// <summary>
        /// パターンを返却
        /// </summary>
        /// <param name="colorBarPattern">番号</param>
        /// <returns></returns>
        public static Bitmap GetColorBarPatternBmp(int colorBarPattern)
        {
            var xmlRead = new XMLFileRead();
            Bitmap bmp = null;

            switch (colorBarPattern)
            {
                case (int)(ColorBarPatreen.PATTERN1):
                    {
                        bmp = xmlRead.GetIconImage("Colorbar1");
                        break;
                    }
                case (int)(ColorBarPatreen.PATTERN2):
                    {
                        bmp = xmlRead.GetIconImage("Colorbar2");
                        break;
                    }
                case (int)(ColorBarPatreen.PATTERN3):
                    {
                        bmp = xmlRead.GetIconImage("Colorbar3");
                        break;
                    }
                case (int)(ColorBarPatreen.PATTERN4):
                    {
                        bmp = xmlRead.GetIconImage("Colorbar4");
                        break;
                    }
            }      
            return bmp;       
        }
    }
}
